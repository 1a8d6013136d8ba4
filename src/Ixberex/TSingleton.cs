namespace Ixberex
{
    /// <summary>
    /// Plain global instance, created on the first read of S.
    /// </summary>
    public class TSingleton<T> where T : class, new()
    {
        private static T m_Instance;

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new T();
                }
                return m_Instance;
            }
        }
    }
}
