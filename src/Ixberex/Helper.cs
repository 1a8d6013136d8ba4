using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Conversions of table and config strings. Numbers are read with the invariant culture;
    /// empty entries between separators are skipped.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// "RRGGBBAA" (eight hex digits) to a Color.
        /// </summary>
        public static Color String2ColorHex(string hex)
        {
            uint value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f,
                ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
        }

        /// <summary>
        /// 0 for null, empty or malformed text.
        /// </summary>
        public static float String2Float(string s)
        {
            float value;
            if (string.IsNullOrEmpty(s) ||
                !float.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return 0;
            }
            return value;
        }

        /// <summary>
        /// "3#5" with "#" gives [3, 5]. A malformed number throws FormatException.
        /// </summary>
        public static int[] String2IntArray(string s, string sep)
        {
            return String2ListInt(s, sep).ToArray();
        }

        /// <summary>
        /// "1/2/5" with "/" gives [1, 2, 5]; null or empty text gives an empty list. A malformed
        /// number throws FormatException.
        /// </summary>
        public static List<int> String2ListInt(string s, string sep)
        {
            var result = new List<int>();
            foreach (string item in String2ListString(s, sep))
            {
                result.Add(int.Parse(item, NumberStyles.Integer, CultureInfo.InvariantCulture));
            }
            return result;
        }

        /// <summary>
        /// Splits on sep and trims each part; null or empty text gives an empty list.
        /// </summary>
        public static List<string> String2ListString(string s, string sep)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(s))
            {
                return result;
            }
            foreach (string item in s.Split(new[] { sep }, StringSplitOptions.RemoveEmptyEntries))
            {
                string trimmed = item.Trim();
                if (trimmed.Length > 0)
                {
                    result.Add(trimmed);
                }
            }
            return result;
        }

        /// <summary>
        /// "1|0|2.5" with '|' gives (1, 0, 2.5). Missing or malformed parts are 0, so null gives
        /// Vector3.zero.
        /// </summary>
        public static Vector3 String2Vector3(string s, char sep = ',')
        {
            float[] xyz = new float[3];
            if (!string.IsNullOrEmpty(s))
            {
                string[] parts = s.Split(sep);
                for (int i = 0; i < parts.Length && i < 3; i++)
                {
                    xyz[i] = String2Float(parts[i]);
                }
            }
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
    }
}
