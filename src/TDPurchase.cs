/*
 * Holds one row of the purchase table. ReadRow walks the row's fields and keeps only the one that
 * the column map puts in slot 0, storing it as the product id string. GetFieldHeadIndex supplies
 * the name-to-slot map ("Id" to 0) that the reader turns into that column map.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// TDPurchase: one in-app product.
    /// </summary>
    public class TDPurchase
    {
        #region MemberInstance
        /// <summary>
        /// The product key, e.g. "p1".
        /// </summary>
        private string m_Id;
        public string id
        {
            get
            {
                return m_Id;
            }
        }
        #endregion

        #region Data Operation
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            field = dataR.MoreFieldOnRow();

            while (field != -1)
            {
                // Columns that map to any other slot fall to default and are not read here; a file
                // with no Id column leaves id null.
                switch (filedIndex[field])
                {
                    case 0: m_Id = dataR.ReadString(); break;
                    default: break;
                }
                field = dataR.MoreFieldOnRow();
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(1);
            dictFieldHeadIndex.Add("Id", 0);
            return dictFieldHeadIndex;
        }
        #endregion
    }
}
