/*
 * Builds a lookup of purchase rows by product id. The metadata pairs Parse with the name
 * "purchase". Parse empties the cache, maps the file's header through
 * TDPurchase.GetFieldHeadIndex, reads each row and hands it to OnAddRow. GetData then finds rows
 * by that id, and a second Parse replaces all earlier rows.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// table Purchase, keyed by the product id string.
    /// </summary>
    public static class TDPurchaseTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "purchase");
        private static Dictionary<string, TDPurchase> m_DataCache = new Dictionary<string, TDPurchase>();

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);

            int nRow = dataR.GetRowCount();

            // The column map is built once from the header and shared by every row's ReadRow.
            int[] filedIndex = dataR.GetFieldIndex(TDPurchase.GetFieldHeadIndex());

            for (int i = 0; i < nRow; ++i)
            {
                TDPurchase tdData = new TDPurchase();
                tdData.ReadRow(dataR, filedIndex);

                OnAddRow(tdData);
            }
            Log.i(string.Format("Parse Success TDPurchase"));
        }

        /// <summary>
        /// Rows without an id, and later rows repeating an id, are logged and left out.
        /// </summary>
        private static void OnAddRow(TDPurchase memberInstance)
        {
            string key = memberInstance.id;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDPurchaseTable Id empty or already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
        }

        public static TDPurchase GetData(string key)
        {
            TDPurchase data;
            // The null check comes first because Dictionary.TryGetValue throws on a null key; a
            // miss logs a warning and returns null, so callers must handle null.
            if (key != null && m_DataCache.TryGetValue(key, out data))
            {
                return data;
            }
            Log.w(string.Format("Can't find key {0} in TDPurchase", key));
            return null;
        }
    }
}
