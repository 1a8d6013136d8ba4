// Stand-in for Unity's engine: Time, Application, Debug, settings, attributes, blank assets and AnimationCurve.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Simulated time: every frame is Engine.FrameStep long.</summary>
    public static class Time
    {
        internal static double s_Time;
        static float s_DeltaTime;
        static int s_FrameCount;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        /// <summary>
        /// Always equal to deltaTime here, because this stub has no timeScale; in Unity the two
        /// differ whenever Time.timeScale is not 1.
        /// </summary>
        public static float unscaledDeltaTime { get { return s_DeltaTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        internal static void Advance(float step)
        {
            s_FrameCount++;
            s_DeltaTime = step;
            s_Time += step;
        }

        internal static void ResetClock()
        {
            s_Time = 0;
            s_DeltaTime = 0;
            s_FrameCount = 0;
        }
    }

    public static class Application
    {
        /// <summary>Raised once when the application quits (Engine.Quit).</summary>
        public static event Action quitting;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The folder named by PERSISTENT_DATA_PATH, else `save` beside the program; created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppContext.BaseDirectory, "save");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        internal static void RaiseQuitting()
        {
            Action q = quitting;
            if (q == null)
            {
                return;
            }
            foreach (Action a in q.GetInvocationList())
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e);
                }
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.ReportException(exception);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both the min/max and the header text are dropped in this stub, unlike Unity, where
        /// RangeAttribute keeps min and max and HeaderAttribute keeps header as fields that can be
        /// read back.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>A blank sprite carrying its name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank audio clip carrying its name.</summary>
    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; }
    }

    /// <summary>A text file under Resources.</summary>
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    /// <summary>A curve with no keys (nothing here can give it any), flat at 0 as in Unity.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public float Evaluate(float time)
        {
            return 0;
        }
    }
}
