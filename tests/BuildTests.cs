using Xunit;

namespace Tests
{
    public class BuildTests
    {
        [Fact]
        public void GameAssemblyLoads()
        {
            Assert.NotNull(System.Reflection.Assembly.Load("Game"));
        }
    }
}
