/*
 * Holds one gift-level row with an id and two amounts stored as text, filled by ReadRow and turned
 * into floats on demand by getCashNum and getCoinNum.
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
    /// TDGiftsLevel
    /// </summary>
    public class TDGiftsLevel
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
        private string m_CashNum;
        public string cashNum
        {
            get
            {
                return m_CashNum;
            }
        }
        private string m_CoinsNum;
        public string coinsNum
        {
            get
            {
                return m_CoinsNum;
            }
        }
        #endregion
        #region --------------Foreign  Key Property-----------------
        #endregion

        /// <summary>
        /// Parses m_CashNum on every read using the invariant culture, so "1.5" gives 1.5 whatever
        /// the device locale. A null string gives 0, while text that is not a number throws
        /// FormatException.
        /// </summary>
        public float getCashNum
        {
            get
            {
                return Convert.ToSingle(m_CashNum, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Same conversion applied to m_CoinsNum, with the same null and bad-text results.
        /// </summary>
        public float getCoinNum
        {
            get
            {
                return Convert.ToSingle(m_CoinsNum, CultureInfo.InvariantCulture);
            }
        }
            
        public TDGiftsLevel ()
        {
        }
            

        #region Table Operation
        public void Reset()
        {            
                
        }
        #endregion

        #region Data Operation
        /// <summary>
        /// MoreFieldOnRow gives a column position, or -1 when the row ends. filedIndex maps the
        /// position to a case number, and numbers other than 0 to 2 are passed over without a read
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
                    case 1: m_CashNum = dataR.ReadString(); break;
                    case 2: m_CoinsNum = dataR.ReadString(); break;
                    default: break;
                }
                field = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// Each number must equal its case label in ReadRow: Id 0, CashNum 1, CoinsNum 2.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(3);
            dictFieldHeadIndex.Add("Id", 0);
            dictFieldHeadIndex.Add("CashNum", 1);
            dictFieldHeadIndex.Add("CoinsNum", 2);
            return dictFieldHeadIndex;
        }
        #endregion
    }
}
