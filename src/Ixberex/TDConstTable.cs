/*
 * Loads the const table from raw bytes into a key-to-value string cache and answers lookups by
 * ConstType member name. Parse is the callback handed to TDTableMetaData with the table name, and
 * each call clears and rebuilds the cache. QueryString reads only that cache, so a lookup made
 * before any Parse finds nothing and returns an empty string.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Named constants from const.txt (columns Id, Key, Value), looked up by ConstType name.
    /// </summary>
    public static class TDConstTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "const");
        private static Dictionary<string, string> m_DataCache = new Dictionary<string, string>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int nRow = dataR.GetRowCount();
            // Column ids by header. filedIndex maps each field number on a row to these ids, so in
            // the switch below 1 is Key and 2 is Value.
            var fieldHead = new Dictionary<string, int>(3);
            fieldHead.Add("Id", 0);
            fieldHead.Add("Key", 1);
            fieldHead.Add("Value", 2);
            int[] filedIndex = dataR.GetFieldIndex(fieldHead);

            for (int i = 0; i < nRow; ++i)
            {
                string key = null;
                // Starts as "" so a row with a key but no Value field stores an empty string.
                string value = string.Empty;
                // -1 marks the end of the row's fields.
                int field = dataR.MoreFieldOnRow();
                while (field != -1)
                {
                    switch (filedIndex[field])
                    {
                        case 1: key = dataR.ReadString(); break;
                        case 2: value = dataR.ReadString(); break;
                        default: break;
                    }
                    field = dataR.MoreFieldOnRow();
                }

                // Rows without a Key are skipped.
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                // The first row for a key wins; later duplicates are logged and dropped.
                if (m_DataCache.ContainsKey(key))
                {
                    Log.e(string.Format("Invaild,  TDConstTable Key already exists {0}", key));
                    continue;
                }
                m_DataCache.Add(key, value);
            }
            Log.i(string.Format("Parse Success TDConst"));
        }

        /// <summary>
        /// The value for key; "" with a warning when the key has no row.
        /// </summary>
        public static string QueryString(ConstType key)
        {
            string value;
            // The enum member name is the key, matched case-sensitively: a ConstType member X
            // finds only the row whose Key is exactly "X".
            if (m_DataCache.TryGetValue(key.ToString(), out value))
            {
                return value;
            }
            Log.w(string.Format("Can't find key {0} in TDConst", key));
            return string.Empty;
        }
    }
}
