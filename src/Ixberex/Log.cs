using System;

namespace Ixberex
{
    /// <summary>
    /// Writes one line per call to standard output, tagged [I], [W] or [E].
    /// </summary>
    public static class Log
    {
        public static void i(string msg, params object[] args)
        {
            Write("[I] ", msg, args);
        }

        public static void w(string msg, params object[] args)
        {
            Write("[W] ", msg, args);
        }

        public static void e(string msg, params object[] args)
        {
            Write("[E] ", msg, args);
        }

        /// <summary>
        /// The message is formatted only when args are given, so braces in a plain message print
        /// as they are.
        /// </summary>
        private static void Write(string tag, string msg, object[] args)
        {
            string text = msg ?? string.Empty;
            if (args != null && args.Length > 0)
            {
                text = string.Format(text, args);
            }
            Console.WriteLine(tag + text);
        }
    }
}
