/*
 * Reads the cards table into memory and looks rows up by id. TDCardsTable.Parse clears its
 * dictionary and list, then builds a TDCards for each row. It fills the row with ReadRow, using
 * the column index array made from GetFieldHeadIndex, and adds it through OnAddRow, which drops
 * any row whose id is already taken. needTikcets is kept as raw text and is not parsed here.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
namespace SydaTia.Game
{
/// <summary>
/// AutoCode tools can't edit this file, it's free for you
/// <summary>

    /// <summary>
    /// TDCards
    /// </summary>
    public class TDCards
    {
        #region MemberInstance
        /// <summary>
        /// Row key, so only the first row with a given id is kept.
        /// </summary>
        private EInt m_Id = 0;
        public int id
        {
            get
            {
                return m_Id;
            }
        }
        private string m_Icon;
        public string icon
        {
            get
            {
                return m_Icon;
            }
        }
        private string m_NeedTikcets;
        public string needTikcets
        {
            get
            {
                return m_NeedTikcets;
            }
        }
        #endregion
        #region --------------Foreign  Key Property-----------------
        #endregion


        public TDCards ()
        {
        }
        

        #region Table Operation
        /// <summary>
        /// Has no body, so the row stays as ReadRow left it.
        /// </summary>
        public void Reset()
        {            
            
        }
        #endregion

        #region Data Operation
        /// <summary>
        /// MoreFieldOnRow gives a column position, or -1 at the end of the row. filedIndex turns
        /// the position into a case number, and numbers other than 0 to 2 are passed over with no
        /// read call.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0; 
            field = dataR.MoreFieldOnRow();

            while (field != -1)
            {
                switch (filedIndex[field])
                {
                    case 0: m_Id = dataR.ReadInt(); break;
                    case 1: m_Icon = dataR.ReadString(); break;
                    case 2: m_NeedTikcets = dataR.ReadString(); break;
                    default: break;
                }
                field = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// The number for each header must equal its case label in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(3);
            dictFieldHeadIndex.Add("Id", 0);
            dictFieldHeadIndex.Add("Icon", 1);
            dictFieldHeadIndex.Add("NeedTikcets", 2);
            return dictFieldHeadIndex;
        }
        #endregion
    }

        /// <summary>
        /// table Cards
        /// </summary>
        public static class TDCardsTable
        {

            #region MemberInstance
            /// <summary>
            /// Ties the table name "cards" to Parse; metaData exposes it.
            /// </summary>
            private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "cards");
            private static Dictionary<int, TDCards> m_DataCache = new Dictionary<int, TDCards>();
            private static List<TDCards> m_DataList = new List<TDCards>();
            #endregion

            #region Interface to be implement
            /// <summary>
            /// Init related data
            /// <summary>
            private static void CompleteRowAdd(TDCards tdData)
            {

            }

            #region --------------Foreign  Key Property-----------------
            #endregion
            #endregion

            #region Table Operation
            public static TDTableMetaData metaData
            {
                get
                {
                    return m_MetaData;
                }
            }

            /// <summary>
            /// Clears both collections before reading, so Reload replaces the rows instead of
            /// appending. Each row goes through ReadRow, OnAddRow, the empty Reset and the empty
            /// CompleteRowAdd, in that order.
            /// </summary>
            public static void Parse(byte[] fileData)
            {
                m_DataCache.Clear();
                m_DataList.Clear();

                DataStreamReader dataR = new DataStreamReader(fileData);

                int nRow = dataR.GetRowCount();

                int[] filedIndex = dataR.GetFieldIndex(TDCards.GetFieldHeadIndex());

                for (int i = 0; i < nRow; ++i)
                {
                    TDCards tdData = new TDCards();
                    tdData.ReadRow(dataR, filedIndex);

                    OnAddRow(tdData);
                    tdData.Reset();
                    CompleteRowAdd(tdData);
                }
                Log.i(string.Format("Parse Success TDCards"));
            }

            /// <summary>
            /// Keeps the first row for an id. A repeat is logged as an error and added to neither
            /// the dictionary nor the list.
            /// </summary>
            private static void OnAddRow(TDCards memberInstance)
            {
                int key = memberInstance.id;
                if (m_DataCache.ContainsKey(key))
                {
                    Log.e(string.Format("Invaild,  TDCardsTable Id already exists {0}", key));
                    return;
                }
                m_DataCache.Add(key, memberInstance);
                m_DataList.Add(memberInstance);
            }

            public static void Reload(byte[] fileData)
            {
                Parse(fileData);
            }

            /// <summary>
            /// Matches the list length, since OnAddRow adds to both or to neither.
            /// </summary>
            public static int count
            {
                get
                {
                    return m_DataCache.Count;
                }
            }

            /// <summary>
            /// Returns the list itself, which Parse empties and refills in place.
            /// </summary>
            public static List<TDCards> dataList
            {
                get
                {
                    return m_DataList;
                }
            }

            /// <summary>
            /// An unknown key logs a warning and returns null, so callers must check the result.
            /// </summary>
            public static TDCards GetData(int key)
            {
                if (m_DataCache.ContainsKey(key))
                {
                    return m_DataCache [key];
                }
                Log.w(string.Format("Can't find key {0} in TDCards", key));
                return null;
            }

            #endregion
        }
}
