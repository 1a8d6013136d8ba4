/*
 * Holds one row of the level table: id, prefab name and a level range string. ReadRow fills the
 * fields from a DataStreamReader, using the column mapping built from GetFieldHeadIndex.
 * TDLevelTable reads the range string as two "#"-separated bounds.
 */
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// TDLevel数据类
	/// </summary>
	public class TDLevel
	{
		//! 从原始数据读取
		private EInt m_Id = 0;
		private string m_PrefabName;
		/// <summary>
		/// Read by TDLevelTable as "low#high", giving the grades this level can appear in.
		/// </summary>
		private string m_LevelRange;

        /// <summary>
        /// Empty, so nothing is derived after loading.
        /// </summary>
        public void Reset()
        {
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
        /// 对应的数据 PrefabName
        /// </summary>
        /// <value>The identifier.</value>
        public string prefabName
        {
            get
            {
                return m_PrefabName;
            }
        }

        /// <summary>
        /// 对应的数据 LevelRange
        /// </summary>
        /// <value>The identifier.</value>
        public string levelRange
        {
            get
            {
                return m_LevelRange;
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
                // Loops until the reader reports no more fields on the row.
                field = dataR.MoreFieldOnRow();
                if (field == -1)
                    break;

                switch (filedIndex[field])
                {
                	case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_PrefabName = dataR.ReadString();
                        break;
                    case 2:
                        m_LevelRange = dataR.ReadString();
                        break;
                    // Columns that map to no case are skipped.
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
            // The numbers here must match the switch cases in ReadRow.
            System.Collections.Generic.Dictionary<string, int> indexField = new System.Collections.Generic.Dictionary<string, int>(3);
            indexField.Add("Id", 0);
            indexField.Add("PrefabName", 1);
            indexField.Add("LevelRange", 2);

            return indexField;
        }
    }
}
