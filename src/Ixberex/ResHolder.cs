namespace Ixberex
{
    /// <summary>
    /// Shared loader for resources every part of the app uses.
    /// </summary>
    public class ResHolder : TSingleton<ResHolder>
    {
        private readonly ResLoader m_Loader = ResLoader.Allocate("ResHolder");

        public ResLoader loader
        {
            get
            {
                return m_Loader;
            }
        }

        public void AddRes(string name)
        {
            m_Loader.Add2Load(name);
        }
    }
}
