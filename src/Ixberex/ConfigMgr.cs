/*
 * Reads the bundled settings text asset once, in the singleton's constructor, and keeps only the
 * isAppOnline flag. When the asset, the key or a valid bool is missing, the flag stays true.
 */
using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// App settings shipped as "key=value" lines in Resources/Config/app_settings.
    /// </summary>
    public class ConfigMgr : TSingleton<ConfigMgr>
    {
        private const string SETTINGS_PATH = "Config/app_settings";

        private bool m_IsAppOnline = true;

        public ConfigMgr()
        {
            TextAsset asset = Resources.Load<TextAsset>(SETTINGS_PATH);
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                return;
            }

            // Splitting on both '\r' and '\n' and dropping empty entries handles LF and CRLF files
            // and skips blank lines.
            string[] lines = asset.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                int sep = lines[i].IndexOf('=');
                // Lines without '=' are ignored, and so are lines that start with it, which would
                // give an empty key.
                if (sep <= 0)
                {
                    continue;
                }

                string key = lines[i].Substring(0, sep).Trim();
                string value = lines[i].Substring(sep + 1).Trim();
                bool isOnline;
                // Only this key is read. bool.TryParse ignores case, so "False" works. An
                // unparsable value leaves the flag as it was, and a later valid line overrides an
                // earlier one.
                if (key == "isAppOnline" && bool.TryParse(value, out isOnline))
                {
                    m_IsAppOnline = isOnline;
                }
            }
        }

        /// <summary>
        /// The app is the released, online build (default true).
        /// </summary>
        public bool isAppOnline
        {
            get
            {
                return m_IsAppOnline;
            }
        }
    }
}
