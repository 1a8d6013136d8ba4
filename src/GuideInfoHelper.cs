using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Hint lines by level prefab name, kept in Resources/Config/guide_info.txt: one line a level,
    /// "prefabName TAB x,y,z TAB x,y,z".
    /// </summary>
    public static class GuideInfoHelper
    {
        private const string FILE_NAME = "Config/guide_info";

        private static Dictionary<string, GuideInfo> m_DicGuideInfo;

        public static GuideInfo GetGuideInfo(string levelPrefabName)
        {
            GuideInfo info;
            return GetDic().TryGetValue(levelPrefabName, out info) ? info : null;
        }

        /// <summary>
        /// Stores the line under the prefab name and writes the whole file again.
        /// </summary>
        public static void SaveGuideInfo(string levelPrefabName, GuideInfo info)
        {
            GetDic()[levelPrefabName] = info;

            var sb = new StringBuilder();
            foreach (var pair in m_DicGuideInfo)
            {
                sb.Append(pair.Key).Append('\t').Append(pair.Value.Position1).Append('\t').Append(pair.Value.Position2).Append('\n');
            }
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", FILE_NAME + ".txt"), sb.ToString());
        }

        private static Dictionary<string, GuideInfo> GetDic()
        {
            if (m_DicGuideInfo != null)
            {
                return m_DicGuideInfo;
            }
            // Names are matched without case, as resource names are.
            m_DicGuideInfo = new Dictionary<string, GuideInfo>(StringComparer.OrdinalIgnoreCase);

            string[] lines = Resources.Load<TextAsset>(FILE_NAME).text.Split('\n');
            for (int i = 0; i < lines.Length; ++i)
            {
                string[] cells = lines[i].Trim('\r').Split('\t');
                if (cells.Length < 3)
                {
                    continue;
                }
                m_DicGuideInfo[cells[0]] = new GuideInfo { Position1 = cells[1], Position2 = cells[2] };
            }
            return m_DicGuideInfo;
        }
    }
}
