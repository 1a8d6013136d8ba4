/*
 * Loads the flip-game table and picks a weighted reward slot from it. Parse resets all static
 * state, then reads each row into a TDFlipGame, files it by id in OnAddRow, and sorts it in
 * CompleteRowAdd. Group-0 rows join lstNormal and extend the running-total list rates; rows in
 * other groups join lstHack. CalcReward maps a number onto those running totals and returns a
 * 1-based position in lstNormal.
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
            /// table FlipGame
            /// </summary>
            public static class TDFlipGameTable
            {
                

                #region MemberInstance
                /// <summary>
                /// Ties the table name "flipGame" to Parse; metaData exposes it.
                /// </summary>
                private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "flipGame");
                private static Dictionary<int, TDFlipGame> m_DataCache = new Dictionary<int, TDFlipGame>();
                private static List<TDFlipGame> m_DataList = new List<TDFlipGame>();
                #endregion

                

                /// <summary>
                /// Rows with group 0 go to lstNormal and carry the draw weights. Rows in any other
                /// group go to lstHack and add no weight.
                /// </summary>
                public static List<TDFlipGame> lstNormal = new List<TDFlipGame>();
                public static List<TDFlipGame> lstHack = new List<TDFlipGame>();

                /// <summary>
                /// Running totals of the rate values of lstNormal rows, in the same order. Rates
                /// 30, 50 and 20 give [30, 80, 100].
                /// </summary>
                private static List<int> rates = new List<int>();
                /// <summary>
                /// Equals the last entry of rates, or 0 when there is no group-0 row.
                /// </summary>
                private static int sumRate = 0;

                public static int SumRate()
                {
                    return sumRate;
                }

                #region Interface to be implement
                /// <summary>
                /// Init related data
                /// <summary>
                private static void CompleteRowAdd(TDFlipGame tdData)
                {
                    // A row whose id OnAddRow found taken is not in the table, so it gets no place.
                    if (m_DataCache[tdData.id] != tdData)
                    {
                        return;
                    }
                    if (tdData.group == 0)
                    {
                        lstNormal.Add(tdData);
                        // The first band starts at zero, so its total is just its own rate. Each
                        // later band adds its rate to the previous total.
                        if (rates.Count == 0)
                        {
                            rates.Add(tdData.rate);
                        }
                        else
                        {
                            rates.Add(rates[rates.Count - 1] + tdData.rate);
                        }
                        sumRate += tdData.rate;
                    }
                    else
                    {
                        lstHack.Add(tdData);
                    }
                }

                /// <summary>
                /// Scans the bands in order and returns i + 1 for the band holding num, which is
                /// the lstNormal index plus one. With totals [30, 80, 100], num 0 to 29 gives 1, 30
                /// to 79 gives 2, and 80 to 99 gives 3. A num at or above sumRate, a negative num,
                /// or an empty table all give 1. A row with rate 0 has an empty band, so no num
                /// from 0 to sumRate - 1 picks it.
                /// </summary>
                public static int CalcReward(int num)
                {
                    for (int i = 0; i < rates.Count; i++)
                    {
                        if (i == 0)
                        {
                            if (num < rates[i])
                            { 
                                return i + 1;
                            }
                        }
                        else if (num >= rates[i - 1] && num < rates[i])
                        {
                            return i + 1;
                        }
                    }

                    return 1;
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
                /// Also empties lstNormal, lstHack, rates and sumRate, because CompleteRowAdd only
                /// appends. Without this, a Reload would stack a second set of bands on the first
                /// and double sumRate.
                /// </summary>
                public static void Parse(byte[] fileData)
                {
                    m_DataCache.Clear();
                    m_DataList.Clear();
                    lstNormal.Clear();
                    lstHack.Clear();
                    rates.Clear();
                    sumRate = 0;

                    DataStreamReader dataR = new DataStreamReader(fileData);

                    int nRow = dataR.GetRowCount();

                    int[] filedIndex = dataR.GetFieldIndex(TDFlipGame.GetFieldHeadIndex());

                    for (int i = 0; i < nRow; ++i)
                    {
                        TDFlipGame tdData = new TDFlipGame();
                        tdData.ReadRow(dataR, filedIndex);

                        OnAddRow(tdData);
                        tdData.Reset();
                        CompleteRowAdd(tdData);
                    }
                    Log.i(string.Format("Parse Success TDFlipGame"));
                }

                /// <summary>
                /// Keeps the first row for each id. A later duplicate is logged, stays out of both
                /// collections, and is then skipped by CompleteRowAdd.
                /// </summary>
                private static void OnAddRow(TDFlipGame memberInstance)
                {
                    int key = memberInstance.id;
                    if (m_DataCache.ContainsKey(key))
                    {
                        Log.e(string.Format("Invaild,  TDFlipGameTable Id already exists {0}", key));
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
                /// Counts all kept rows, normal and other groups together.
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
                public static List<TDFlipGame> dataList
                {
                    get
                    {
                        return m_DataList;
                    }
                }

                /// <summary>
                /// A missing key logs a warning and returns null, so callers must check the result.
                /// </summary>
                public static TDFlipGame GetData(int key)
                {
                    if (m_DataCache.ContainsKey(key))
                    {
                        return m_DataCache [key];
                    }
                    Log.w(string.Format("Can't find key {0} in TDFlipGame", key));
                    return null;
                }

                #endregion
            }
}
