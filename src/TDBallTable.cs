/*
 * Loads the ball table and serves its rows by id. TDBallTable.Parse clears its cache, fills a
 * TDBall for each row through ReadRow, and files it by id with OnAddRow while keeping file order
 * in a list. InitHiddens builds DictHiddens from rows whose isHidden is above 0. Parse does not
 * call InitHiddens, so it has to run after Parse, and again after any Reload, for DictHiddens to
 * match the loaded rows.
 */
using System;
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
    /// TDBall
    /// </summary>
    public class TDBall
    {
        #region MemberInstance
        /// <summary>
        /// Key used by TDBallTable, so when ids repeat only the first row is kept.
        /// </summary>
        private EInt m_Id = 0;
        public int id
        {
            get
            {
                return m_Id;
            }
        }
        private string m_Skin;
        public string skin
        {
            get
            {
                return m_Skin;
            }
        }
        private string m_Name;
        public string name
        {
            get
            {
                return m_Name;
            }
        }
        private EInt m_AdsCount = 0;
        public int adsCount
        {
            get
            {
                return m_AdsCount;
            }
        }
        /// <summary>
        /// InitHiddens treats any value above 0 as hidden, so 0 and negative values count as shown.
        /// </summary>
        private EInt m_IsHidden = 0;
        public int isHidden
        {
            get
            {
                return m_IsHidden;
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
        private string m_Effect;
        public string effect
        {
            get
            {
                return m_Effect;
            }
        }
        #endregion
        #region --------------Foreign  Key Property-----------------
        #endregion


        public TDBall ()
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
        /// MoreFieldOnRow gives a column position, or -1 when the row ends. filedIndex maps the
        /// position to a case number, and numbers outside 0 to 6 are passed over without a read
        /// call.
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
                    case 1: m_Skin = dataR.ReadString(); break;
                    case 2: m_Name = dataR.ReadString(); break;
                    case 3: m_AdsCount = dataR.ReadInt(); break;
                    case 4: m_IsHidden = dataR.ReadInt(); break;
                    case 5: m_Icon = dataR.ReadString(); break;
                    case 6: m_Effect = dataR.ReadString(); break;
                    default: break;
                }
                field = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// Maps the seven header names to the case numbers in ReadRow. The two must match, so a new
        /// column needs an entry here and a case there.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(7);
            dictFieldHeadIndex.Add("Id", 0);
            dictFieldHeadIndex.Add("Skin", 1);
            dictFieldHeadIndex.Add("Name", 2);
            dictFieldHeadIndex.Add("AdsCount", 3);
            dictFieldHeadIndex.Add("IsHidden", 4);
            dictFieldHeadIndex.Add("Icon", 5);
            dictFieldHeadIndex.Add("Effect", 6);
            return dictFieldHeadIndex;
        }
        #endregion

        #region --------------Foreign  Object Property-----------------
        #endregion

        #region --------------Foreign  Access-----------------
        #endregion
    }

            
            /// <summary>
            /// table Ball
            /// </summary>
            public static class TDBallTable
            {
                /// <summary>
                /// Null until InitHiddens first runs, so DictHiddens returns null before that call.
                /// </summary>
                static Dictionary<int, TDBall> m_DictHiddens;

                /// <summary>
                /// 隐藏球的字典
                /// </summary>
                /// <value>The dict hiddens.</value>
                static public Dictionary<int, TDBall> DictHiddens {
                    get {
                        return m_DictHiddens;
                    }
                }

                #region MemberInstance
                /// <summary>
                /// Ties the table name "ball" to Parse; metaData exposes it.
                /// </summary>
                private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ball");
                private static Dictionary<int, TDBall> m_DataCache = new Dictionary<int, TDBall>();
                private static List<TDBall> m_DataList = new List<TDBall>();
                #endregion

                #region Interface to be implement
                /// <summary>
                /// Init related data
                /// <summary>
                private static void CompleteRowAdd(TDBall tdData)
                {

                }

                /// <summary>
                /// Builds a new dictionary on each call from m_DataList as it stands then. Rows
                /// with ids 1, 2, 3 and isHidden 0, 1, 2 give a dictionary holding ids 2 and 3. The
                /// old dictionary is replaced, not cleared, so a caller still holding it keeps its
                /// old contents.
                /// </summary>
                static public void InitHiddens()
                {
                    m_DictHiddens = new Dictionary<int, TDBall> ();

                    m_DataList.ForEach(p => 
                    {
                        if (p.isHidden > 0 && !m_DictHiddens.ContainsKey(p.id))
                        {
                            m_DictHiddens.Add(p.id, p);
                        }
                    });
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
                /// Clears cache and list first, so a second call replaces the rows. DictHiddens is
                /// not touched here and keeps the earlier row objects until InitHiddens runs again.
                /// </summary>
                public static void Parse(byte[] fileData)
                {
                    m_DataCache.Clear();
                    m_DataList.Clear();

                    DataStreamReader dataR = new DataStreamReader(fileData);

                    int nRow = dataR.GetRowCount();

                    int[] filedIndex = dataR.GetFieldIndex(TDBall.GetFieldHeadIndex());

                    for (int i = 0; i < nRow; ++i)
                    {
                        TDBall tdData = new TDBall();
                        tdData.ReadRow(dataR, filedIndex);

                        OnAddRow(tdData);
                        tdData.Reset();
                        CompleteRowAdd(tdData);
                    }
                    Log.i(string.Format("Parse Success TDBall"));
                }

                /// <summary>
                /// Keeps the first row for each id. A later duplicate is logged as an error and
                /// added to neither collection.
                /// </summary>
                private static void OnAddRow(TDBall memberInstance)
                {
                    int key = memberInstance.id;
                    if (m_DataCache.ContainsKey(key))
                    {
                        Log.e(string.Format("Invaild,  TDBallTable Id already exists {0}", key));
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
                /// Counts keyed rows, which equals the list length because OnAddRow adds to both or
                /// to neither.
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
                public static List<TDBall> dataList
                {
                    get
                    {
                        return m_DataList;
                    }
                }

                /// <summary>
                /// For a missing key, logs a warning and returns null, so callers must check the
                /// result.
                /// </summary>
                public static TDBall GetData(int key)
                {
                    if (m_DataCache.ContainsKey(key))
                    {
                        return m_DataCache [key];
                    }
                    Log.w(string.Format("Can't find key {0} in TDBall", key));
                    return null;
                }

                #endregion
            }
}
