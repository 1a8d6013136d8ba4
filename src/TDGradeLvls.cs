/*
 * Holds one row of the gradeLvls table: id, grade, chapter, a level id string and a random-sort
 * flag. ReadRow fills the fields by matching each file column to a local number from
 * GetFieldHeadIndex. lstGradeLvls turns the level id string into a list of ints on first use and
 * caches it.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// TDGradeLvls数据类
	/// </summary>
	public class TDGradeLvls
	{
        /// <summary>
        /// Parses levelId on the first read, splitting on "#", and returns the same cached list
        /// afterwards. Changing the returned list changes it for every later caller.
        /// </summary>
        public List<int> lstGradeLvls
        {
            get
            {
                if (m_LstGradeLvls == null)
                    m_LstGradeLvls = Helper.String2ListInt(m_LevelId, "#");

                return m_LstGradeLvls;
            }
        }
		//! 从原始数据读取
		private EInt m_Id = 0;
		/// <summary>
		/// Grade and chapter are the two keys TDGradeLvlsTable uses to index these rows.
		/// </summary>
		private EInt m_Grade = 0;
		private EInt m_ChapterId = 0;
		private string m_LevelId;
        private EInt m_RandomSort = 0;
        private List<int> m_LstGradeLvls;

        /// <summary>
        /// Empty, so the level list is built lazily by lstGradeLvls rather than at load time.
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
        /// 对应的数据 Grade
        /// </summary>
        /// <value>The identifier.</value>
        public int grade
        {
            get
            {
                return m_Grade;
            }
        }

        /// <summary>
        /// 对应的数据 ChapterId
        /// </summary>
        /// <value>The identifier.</value>
        public int chapterId
        {
            get
            {
                return m_ChapterId;
            }
        }

        /// <summary>
        /// 对应的数据 LevelId
        /// </summary>
        /// <value>The identifier.</value>
        public string levelId
        {
            get
            {
                return m_LevelId;
            }
        }

        /// <summary>
        /// 对应的数据 RandomSort
        /// </summary>
        /// <value>The identifier.</value>
        public int randomSort
        {
            get
            {
                return m_RandomSort;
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
                // Reads fields until MoreFieldOnRow returns -1. The returned value is a file
                // column position, which filedIndex turns into a case below.
                field = dataR.MoreFieldOnRow();
                if (field == -1)
                    break;

                switch (filedIndex[field])
                {
                	case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Grade = dataR.ReadInt();
                        break;
                    case 2:
                        m_ChapterId = dataR.ReadInt();
                        break;
                    case 3:
                        m_LevelId = dataR.ReadString();
                        break;
                    case 4:
                        m_RandomSort = dataR.ReadInt();
                        break;
                    // Columns whose mapped number has no case are ignored and leave no field set.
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
            // Header names map to the case numbers used in ReadRow, so both must change together.
            System.Collections.Generic.Dictionary<string, int> indexField = new System.Collections.Generic.Dictionary<string, int>(5);
            indexField.Add("Id", 0);
            indexField.Add("Grade", 1);
            indexField.Add("ChapterId", 2);
            indexField.Add("LevelId", 3);
            indexField.Add("RandomSort", 4);

            return indexField;
        }
    }
}
