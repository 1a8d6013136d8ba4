/*
 * Holds one row of a wheel table: id, icons, handler name, amount, weight and wheel count strings,
 * check method and reward count. ReadRow fills the raw fields from a DataStreamReader, matching
 * each column through the numbers from GetFieldHeadIndex. Reset splits the weight and wheel count
 * strings on "/" into integer lists exposed by LstWheelWeights and LstWheelCount. Reset reads
 * values set by ReadRow, so it must follow it; until Reset runs, both list properties return null.
 */
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// TDWheel数据类
	/// </summary>
	public class TDWheel
	{
        /// <summary>
        /// Returns the list built by Reset from wheelCount. It is the same instance on every read,
        /// so edits made by a caller persist.
        /// </summary>
        public System.Collections.Generic.List<int> LstWheelCount
        {
            get
            {
                return m_LstWheelCount;
            }
        }

        /// <summary>
        /// Returns the list built by Reset from weight. Nothing in this class checks that it has
        /// the same length as LstWheelCount.
        /// </summary>
        public System.Collections.Generic.List<int> LstWheelWeights
        {
            get
            {
                return m_LstWheelWeights;
            }
        }

        //! 从原始数据读取
		private EInt m_Id = 0;
		private string m_TitleIcon;
		private string m_DesIcon;
		private string m_HandlerName;
		private EInt m_Amount = 0;
		/// <summary>
		/// Raw weight and wheel count strings are kept after parsing, so both the text and the list
		/// forms stay available.
		/// </summary>
		private string m_Weight;
		private string m_CheckMethod;
		private string m_WheelCount;
		private EInt m_RewardCount = 0;
        /// <summary>
        /// Null until Reset assigns them.
        /// </summary>
        private System.Collections.Generic.List<int> m_LstWheelCount;
        private System.Collections.Generic.List<int> m_LstWheelWeights; 

        public void Reset()
        {
            // Both lists are rebuilt on every call, so calling Reset again gives new instances and
            // drops earlier changes.
            m_LstWheelCount = Ixberex.Helper.String2ListInt(wheelCount, "/");
            m_LstWheelWeights = Helper.String2ListInt(weight, "/");
        }

        /// <summary>
        /// 对应的数据 Id
        /// </summary>
        /// <value>The identifier.</value>
        public int id
        {
            get
            {
                return m_Id;
            }
        }

        /// <summary>
        /// 对应的数据 TitleIcon
        /// </summary>
        /// <value>The identifier.</value>
        public string titleIcon
        {
            get
            {
                return m_TitleIcon;
            }
        }

        /// <summary>
        /// 对应的数据 DesIcon
        /// </summary>
        /// <value>The identifier.</value>
        public string desIcon
        {
            get
            {
                return m_DesIcon;
            }
        }

        /// <summary>
        /// 对应的数据 HandlerName
        /// </summary>
        /// <value>The identifier.</value>
        public string handlerName
        {
            get
            {
                return m_HandlerName;
            }
        }

        /// <summary>
        /// 对应的数据 Amount
        /// </summary>
        /// <value>The identifier.</value>
        public int amount
        {
            get
            {
                return m_Amount;
            }
        }

        /// <summary>
        /// 对应的数据 Weight
        /// </summary>
        /// <value>The identifier.</value>
        public string weight
        {
            get
            {
                return m_Weight;
            }
        }

        /// <summary>
        /// 对应的数据 CheckMethod
        /// </summary>
        /// <value>The identifier.</value>
        public string checkMethod
        {
            get
            {
                return m_CheckMethod;
            }
        }

        /// <summary>
        /// 对应的数据 WheelCount
        /// </summary>
        /// <value>The identifier.</value>
        public string wheelCount
        {
            get
            {
                return m_WheelCount;
            }
        }

        /// <summary>
        /// 对应的数据 RewardCount
        /// </summary>
        /// <value>The identifier.</value>
        public int rewardCount
        {
            get
            {
                return m_RewardCount;
            }
        }
        /// <summary>
        /// 解析一行数据
        /// </summary>
        /// <param name="dataR">Data r.</param>
        /// <param name="filedIndex">Filed index.</param>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while (true)
            {
                // Continues until the reader reports -1. Each returned column position goes
                // through filedIndex to pick a case.
                field = dataR.MoreFieldOnRow();
                if (field == -1)
                    break;

                switch (filedIndex[field])
                {
                	case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_TitleIcon = dataR.ReadString();
                        break;
                    case 2:
                        m_DesIcon = dataR.ReadString();
                        break;
                    case 3:
                        m_HandlerName = dataR.ReadString();
                        break;
                    case 4:
                        m_Amount = dataR.ReadInt();
                        break;
                    case 5:
                        m_Weight = dataR.ReadString();
                        break;
                    case 6:
                        m_CheckMethod = dataR.ReadString();
                        break;
                    case 7:
                        m_WheelCount = dataR.ReadString();
                        break;
                    case 8:
                        m_RewardCount = dataR.ReadInt();
                        break;
                    // Columns that map to no known case are ignored.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 获得字段索引
        /// </summary>
        /// <returns>The field head index.</returns>
        public static System.Collections.Generic.Dictionary<string, int> GetFieldHeadIndex()
        {
            // There are nine headers, mapped to the case numbers 0 through 8 in ReadRow. Renaming
            // a header or reordering the numbers requires matching changes in both places.
            System.Collections.Generic.Dictionary<string, int> indexField = new System.Collections.Generic.Dictionary<string, int>(9);
            indexField.Add("Id", 0);
            indexField.Add("TitleIcon", 1);
            indexField.Add("DesIcon", 2);
            indexField.Add("HandlerName", 3);
            indexField.Add("Amount", 4);
            indexField.Add("Weight", 5);
            indexField.Add("CheckMethod", 6);
            indexField.Add("WheelCount", 7);
            indexField.Add("RewardCount", 8);

            return indexField;
        }
    }
}
