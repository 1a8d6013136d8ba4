namespace Ixberex
{
    /// <summary>
    /// The application's entry singleton: on Awake it sets up third-party libraries, then the
    /// app environment, then starts the game.
    /// </summary>
    public abstract class AbstractApplicationMgr<T> : TMonoSingleton<T> where T : AbstractApplicationMgr<T>
    {
        protected virtual void Awake()
        {
            InitThirdLibConfig();
            InitAppEnvironment();
            StartGame();
        }

        protected virtual void InitThirdLibConfig()
        {
        }

        protected virtual void InitAppEnvironment()
        {
        }

        protected virtual void StartGame()
        {
        }
    }
}
