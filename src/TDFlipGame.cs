using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// TDFlipGame
    /// </summary>
    public class TDFlipGame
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
        /// 0 is cash; (int)EResourceType.Token is tokens.
        /// </summary>
        private EInt m_Type = 0;
        public int type
        {
            get
            {
                return m_Type;
            }
        }
        /// <summary>
        /// Dollars for cash, a token count (before the token rate) for tokens.
        /// </summary>
        private EFloat m_Num = 0;
        public float num
        {
            get
            {
                return m_Num;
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
        /// <summary>
        /// 0 for the weighted draw; any other group is only drawn directly by FlipGamePanel.
        /// </summary>
        private EInt m_Group = 0;
        public int group
        {
            get
            {
                return m_Group;
            }
        }
        private EInt m_Rate = 0;
        public int rate
        {
            get
            {
                return m_Rate;
            }
        }
        #endregion

        public TDFlipGame ()
        {
        }

        #region Table Operation
        public void Reset()
        {

        }
        #endregion

        #region Data Operation
        /// <summary>
        /// Fills the fields through the column map from GetFieldHeadIndex. An absent column
        /// leaves icon null and the numbers 0.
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
                    case 1: m_Type = dataR.ReadInt(); break;
                    case 2: m_Num = dataR.ReadFloat(); break;
                    case 3: m_Icon = dataR.ReadString(); break;
                    case 4: m_Group = dataR.ReadInt(); break;
                    case 5: m_Rate = dataR.ReadInt(); break;
                    default: break;
                }
                field = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// Keys must match the header names in the data file. The numbers must match the cases in
        /// ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(6);
            dictFieldHeadIndex.Add("Id", 0);
            dictFieldHeadIndex.Add("Type", 1);
            dictFieldHeadIndex.Add("Num", 2);
            dictFieldHeadIndex.Add("Icon", 3);
            dictFieldHeadIndex.Add("Group", 4);
            dictFieldHeadIndex.Add("Rate", 5);
            return dictFieldHeadIndex;
        }
        #endregion
    }
}
