/*
 * Loads per-day reward settings and answers reward lookups from them. TDAsdtTable.Parse reads each
 * row into a TDAsdt, files it by day, then calls Reset. Reset turns the four strings aasdg, wheel,
 * catchGold and flop into count-keyed dictionaries. The four Get...ByCount methods read those
 * dictionaries and return 0 whenever PlayerInfoMgr.playerCashs is above MAX_CASH. The dictionaries
 * exist only after Reset has run, and Parse clears the static cache and list first, so Reload
 * replaces every row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
namespace SydaTia.Game
{
    /// <summary>
    /// AutoCode tools can't edit this file, it's free for you
    /// <summary>

    /// <summary>
    /// TDAsdt
    /// </summary>
    public class TDAsdt
    {
        #region MemberInstance
        /// <summary>
        /// Row key in TDAsdtTable, so when two rows share a day only the first is kept.
        /// </summary>
        private EInt m_Day = 0;
        public int day
        {
            get
            {
                return m_Day;
            }
        }
        /// <summary>
        /// Raw text for the scratch lookup, turned into m_dictScratchHack by SetScratchHack.
        /// </summary>
        private string m_Aasdg;
        public string aasdg
        {
            get
            {
                return m_Aasdg;
            }
        }
        private string m_Wheel;
        public string wheel
        {
            get
            {
                return m_Wheel;
            }
        }
        private string m_CatchGold;
        public string catchGold
        {
            get
            {
                return m_CatchGold;
            }
        }
        private string m_Flop;
        public string flop
        {
            get
            {
                return m_Flop;
            }
        }
        #endregion
        #region --------------Foreign  Key Property-----------------
        #endregion


        public TDAsdt ()
        {
        }


        #region Table Operation
        /// <summary>
        /// Builds all four lookup dictionaries from the strings ReadRow stored, so it must run
        /// after ReadRow. Each call creates fresh dictionaries, so a second call does not duplicate
        /// entries.
        /// </summary>
        public void Reset()
        {
            SetScratchHack();
            SetWheelHack();
            SetCatchGoldHack();
            SetFlopHack();
        }
        #endregion

        #region Data Operation
        /// <summary>
        /// MoreFieldOnRow gives a column position, or -1 when the row ends. filedIndex maps that
        /// position to a case number, and columns mapped to no case are passed over without a read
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
                    case 0: m_Day = dataR.ReadInt(); break;
                    case 1: m_Aasdg = dataR.ReadString(); break;
                    case 2: m_Wheel = dataR.ReadString(); break;
                    case 3: m_CatchGold = dataR.ReadString(); break;
                    case 4: m_Flop = dataR.ReadString(); break;
                    default: break;
                }
                field = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// The five numbers must stay in step with the case labels in ReadRow. Adding a column
        /// means a new entry here and a new case there.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(5);
            dictFieldHeadIndex.Add("Day", 0);
            dictFieldHeadIndex.Add("Aasdg", 1);
            dictFieldHeadIndex.Add("Wheel", 2);
            dictFieldHeadIndex.Add("CatchGold", 3);
            dictFieldHeadIndex.Add("Flop", 4);
            return dictFieldHeadIndex;
        }
        #endregion

        // 刮奖
        private Dictionary<int, float> m_dictScratchHack;

        /// <summary>
        /// Threshold shared by all four getters. A player cash total strictly above 8 makes them
        /// return 0, while exactly 8 still gets the table value.
        /// </summary>
        private float MAX_CASH = 8;

        /// <summary>
        /// Parses m_Aasdg with '|' between entries and '-' between key and value, so "1-0.5|2-1.2"
        /// gives {1: 0.5, 2: 1.2}. Values use the invariant culture, so a dot is the decimal mark
        /// on every device locale. A null string leaves the dictionary empty. A repeated key makes
        /// Add throw ArgumentException, and non-numeric text makes Parse throw FormatException;
        /// either escapes out of TDAsdtTable.Parse.
        /// </summary>
        private void SetScratchHack()
        {
            m_dictScratchHack = new Dictionary<int, float>();
            if (m_Aasdg != null)
            {
                List<string> listStr = Helper.String2ListString(m_Aasdg, "|");
                    
                foreach (var v in listStr)
                {
                    List<string> keyValue = Helper.String2ListString(v, "-");
                    m_dictScratchHack.Add(int.Parse(keyValue [0]), float.Parse(keyValue [1], CultureInfo.InvariantCulture));
                }
            }
        }

        // 大转盘

        private Dictionary<int, int> m_dictWheelHack;
         
        /// <summary>
        /// Same layout as the scratch string, but both sides are integers, so "1-3|2-5" gives {1:
        /// 3, 2: 5}.
        /// </summary>
        private void SetWheelHack()
        {
            m_dictWheelHack = new Dictionary<int, int>();
            if (m_Wheel != null)
            {
                List<string> listStr = Helper.String2ListString(m_Wheel, "|");
                    
                foreach (var v in listStr)
                {
                    List<string> keyValue = Helper.String2ListString(v, "-");
                    m_dictWheelHack.Add(int.Parse(keyValue [0]), int.Parse(keyValue [1]));
                }
            }
        }
            
        // 捡钱
        private Dictionary<int, float> m_dictCatchHack;

        /// <summary>
        /// Parses m_CatchGold like the scratch string, with float values read in the invariant
        /// culture.
        /// </summary>
        private void SetCatchGoldHack()
        {
            m_dictCatchHack = new Dictionary<int, float>();
            if (m_CatchGold != null)
            {
                List<string> listStr = Helper.String2ListString(m_CatchGold, "|");
                    
                foreach (var v in listStr)
                {
                    List<string> keyValue = Helper.String2ListString(v, "-");
                    m_dictCatchHack.Add(int.Parse(keyValue [0]), float.Parse(keyValue [1], CultureInfo.InvariantCulture));
                }
            }
        }

        // 翻牌
        private Dictionary<int, int> m_dictFlop;

        /// <summary>
        /// Parses m_Flop into integer pairs, in the same layout as the wheel string.
        /// </summary>
        private void SetFlopHack()
        {
            m_dictFlop = new Dictionary<int, int>();
            if (m_Flop != null)
            {
                List<string> listStr = Helper.String2ListString(m_Flop, "|");
                    
                foreach (var v in listStr)
                {
                    List<string> keyValue = Helper.String2ListString(v, "-");
                    m_dictFlop.Add(int.Parse(keyValue [0]), int.Parse(keyValue [1]));
                }
            }
        }

        /// <summary>
        /// TryGetValue writes the default on a miss, so an unlisted count returns 0. With {1: 0.5}
        /// and player cash 3, count 1 gives 0.5 and count 2 gives 0. With player cash 9, both give
        /// 0. If Reset never ran, the dictionary is null and the lookup throws
        /// NullReferenceException.
        /// </summary>
        public float GetCashByCount(int count)
        {
            float result = 0;

            m_dictScratchHack.TryGetValue(count, out result);

            if (PlayerInfoMgr.playerCashs > MAX_CASH)
            {
                result = 0;
            }
            
            return result;
        }

        public int GetWheelRewardByCount(int count)
        {
            // The -1 starting value never survives, because TryGetValue sets result to 0 on a
            // miss. An unknown count therefore returns 0.
            int result = -1;

            m_dictWheelHack.TryGetValue(count, out result);

            if (PlayerInfoMgr.playerCashs > MAX_CASH)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Looks up m_dictCatchHack the same way: a missing count and a player cash total above
        /// MAX_CASH both give 0.
        /// </summary>
        public float GetCatchCashByCount(int count)
        {
            float result = 0;

            m_dictCatchHack.TryGetValue(count, out result);
           
            if (PlayerInfoMgr.playerCashs > MAX_CASH)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Returns the integer flop value for count. It returns 0 for an unlisted count, and 0
        /// whenever player cash is above MAX_CASH.
        /// </summary>
        public int GetFlopRewardByCount(int count)
        {
            int result = 0;

            m_dictFlop.TryGetValue(count, out result);

            if (PlayerInfoMgr.playerCashs > MAX_CASH)
            {
                result = 0;
            }

            return result;
        }

        #region --------------Foreign  Object Property-----------------
        #endregion

        #region --------------Foreign  Access-----------------
        #endregion
    }

        /// <summary>
        /// table appearance
        /// </summary>
        public static class TDAsdtTable
        {

            #region MemberInstance
            /// <summary>
            /// Ties the table name "asdt" to Parse; metaData exposes it.
            /// </summary>
            private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "asdt");
            /// <summary>
            /// Rows keyed by day. It holds the same objects as m_DataList.
            /// </summary>
            private static Dictionary<int, TDAsdt> m_DataCache = new Dictionary<int, TDAsdt>();
            /// <summary>
            /// Rows in file order, leaving out any row dropped for a repeated day.
            /// </summary>
            private static List<TDAsdt> m_DataList = new List<TDAsdt>();
            #endregion

            #region Interface to be implement

            /// <summary>
            /// Init related data
            /// <summary>
            private static void CompleteRowAdd(TDAsdt tdData)
            {

            }

            #region --------------Foreign  Key Property-----------------

            #endregion
            #endregion

            /// <summary>
            /// True when a row exists for day. A missing day goes through GetData, so each false
            /// result also writes a warning log.
            /// </summary>
            static public bool IsDayControl(int day)
            {
                return GetData(day) != null;
            }

            #region Table Operation
            public static TDTableMetaData metaData
            {
                get
                {
                    return m_MetaData;
                }
            }

            /// <summary>
            /// Clears both collections before reading, so a second call replaces the rows instead
            /// of appending. Each row is read, added by day, given its lookup dictionaries, then
            /// passed to the empty CompleteRowAdd. Reset runs even on a row OnAddRow dropped. If
            /// Reset throws, the loop stops, and the rows added so far stay in the table, the
            /// failing one included.
            /// </summary>
            public static void Parse(byte[] fileData)
            {
                m_DataCache.Clear();
                m_DataList.Clear();

                DataStreamReader dataR = new DataStreamReader(fileData);

                int nRow = dataR.GetRowCount();

                int[] filedIndex = dataR.GetFieldIndex(TDAsdt.GetFieldHeadIndex());

                for (int i = 0; i < nRow; ++i)
                {
                    TDAsdt tdData = new TDAsdt();
                    tdData.ReadRow(dataR, filedIndex);

                    OnAddRow(tdData);
                    tdData.Reset();
                    CompleteRowAdd(tdData);
                }
                Log.i(string.Format("Parse Success TDAsdt"));
            }

            /// <summary>
            /// Keeps the first row for each day. A later row with the same day is logged as an
            /// error and left out of both collections.
            /// </summary>
            private static void OnAddRow(TDAsdt memberInstance)
            {
                int key = memberInstance.day;
                if (m_DataCache.ContainsKey(key))
                {
                    Log.e(string.Format("Invaild,  TDAsdtTable Id already exists {0}", key));
                    return;
                }
                m_DataCache.Add(key, memberInstance);
                m_DataList.Add(memberInstance);
            }

            /// <summary>
            /// Behaves exactly like Parse: the old rows are cleared first.
            /// </summary>
            public static void Reload(byte[] fileData)
            {
                Parse(fileData);
            }

            public static int count
            {
                get
                {
                    return m_DataCache.Count;
                }
            }

            /// <summary>
            /// Returns the list itself, so a later Parse empties and refills the same object a
            /// caller may be holding.
            /// </summary>
            public static List<TDAsdt> dataList
            {
                get
                {
                    return m_DataList;
                }
            }

            /// <summary>
            /// For an unknown key, logs a warning and returns null, so callers must check the
            /// result.
            /// </summary>
            public static TDAsdt GetData(int key)
            {
                if (m_DataCache.ContainsKey(key))
                {
                    return m_DataCache [key];
                }
                Log.w(string.Format("Can't find key {0} in TDAsdt", key));
                return null;
            }

            #endregion
        }
}
