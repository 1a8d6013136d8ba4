/*
 * Loads chapter rows, each holding an id, a levelId string and a videoCount, and serves them by
 * id. TDChapterTable.Parse empties its dictionary and list, then reads each row into a TDChapter
 * with ReadRow. It adds the row through OnAddRow, which keeps the first row for any id and logs
 * later ones as errors. GetData returns null with a warning for ids it does not hold.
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
    /// TDChapter
    /// </summary>
    public class TDChapter
    {
        #region MemberInstance
        private EInt m_Id = 0;
        public int id
        {
            get
            {
                return m_Id;
            }
        }
        /// <summary>
        /// Kept as text, and nothing in this class parses it.
        /// </summary>
        private string m_LevelId;
        public string levelId
        {
            get
            {
                return m_LevelId;
            }
        }
        /// <summary>
        /// Stays 0 when the data has no value for it, because ReadRow writes it only in case 2.
        /// </summary>
        private EInt m_VideoCount = 0;
        public int videoCount
        {
            get
            {
                return m_VideoCount;
            }
        }
        #endregion
        #region --------------Foreign  Key Property-----------------
        #endregion


        public TDChapter ()
        {
        }
        

        #region Table Operation
        /// <summary>
        /// Has no body, so calling it after ReadRow changes nothing.
        /// </summary>
        public void Reset()
        {            
            
        }
        #endregion

        #region Data Operation
        /// <summary>
        /// MoreFieldOnRow yields a column position, or -1 when the row ends. filedIndex maps that
        /// position to a case number, and columns with no matching case are passed over without a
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
                    case 1: m_LevelId = dataR.ReadString(); break;
                    case 2: m_VideoCount = dataR.ReadInt(); break;
                    default: break;
                }
                field = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// Header numbers here must equal the case labels in ReadRow, or a column would fill the
        /// wrong field.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(3);
            dictFieldHeadIndex.Add("Id", 0);
            dictFieldHeadIndex.Add("LevelId", 1);
            dictFieldHeadIndex.Add("VideoCount", 2);
            return dictFieldHeadIndex;
        }
        #endregion
    }

            
            /// <summary>
            /// table Chapter
            /// </summary>
            public static class TDChapterTable
            {

                #region MemberInstance
                /// <summary>
                /// Ties the table name "chapter" to Parse; metaData exposes it.
                /// </summary>
                private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "chapter");
                private static Dictionary<int, TDChapter> m_DataCache = new Dictionary<int, TDChapter>();
                private static List<TDChapter> m_DataList = new List<TDChapter>();
                #endregion

                #region Interface to be implement
                /// <summary>
                /// Init related data
                /// <summary>
                private static void CompleteRowAdd(TDChapter tdData)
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
                /// Clears both collections first, so a second call replaces the rows instead of
                /// adding to them. Each row is read, offered to OnAddRow, then passed to the empty
                /// Reset and CompleteRowAdd.
                /// </summary>
                public static void Parse(byte[] fileData)
                {
                    m_DataCache.Clear();
                    m_DataList.Clear();

                    DataStreamReader dataR = new DataStreamReader(fileData);

                    int nRow = dataR.GetRowCount();

                    int[] filedIndex = dataR.GetFieldIndex(TDChapter.GetFieldHeadIndex());

                    for (int i = 0; i < nRow; ++i)
                    {
                        TDChapter tdData = new TDChapter();
                        tdData.ReadRow(dataR, filedIndex);

                        OnAddRow(tdData);
                        tdData.Reset();
                        CompleteRowAdd(tdData);
                    }
                    Log.i(string.Format("Parse Success TDChapter"));
                }

                /// <summary>
                /// A repeated id is logged as an error, and that row is added to neither
                /// collection.
                /// </summary>
                private static void OnAddRow(TDChapter memberInstance)
                {
                    int key = memberInstance.id;
                    if (m_DataCache.ContainsKey(key))
                    {
                        Log.e(string.Format("Invaild,  TDChapterTable Id already exists {0}", key));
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
                /// Equals the list length, because OnAddRow adds to both or to neither.
                /// </summary>
                public static int count
                {
                    get
                    {
                        return m_DataCache.Count;
                    }
                }

                /// <summary>
                /// Returns the list itself, which a later Parse empties and refills in place.
                /// </summary>
                public static List<TDChapter> dataList
                {
                    get
                    {
                        return m_DataList;
                    }
                }

                /// <summary>
                /// A missing key logs a warning and returns null, so callers must check the result.
                /// </summary>
                public static TDChapter GetData(int key)
                {
                    if (m_DataCache.ContainsKey(key))
                    {
                        return m_DataCache [key];
                    }
                    Log.w(string.Format("Can't find key {0} in TDChapter", key));
                    return null;
                }

                #endregion
            }
}
