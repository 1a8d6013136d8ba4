/*
 * Static cache for the level table, plus a map from chapter to grade to candidate level ids. Parse
 * loads the rows. InitDicGradeLevel then reads TDGradeLvlsTable rows and, for each level id they
 * list, spreads that id over every grade in its level range. GetLevelsByChapter uses the player's
 * current chapter and grade to return a level list, randomized when needed. Required order: both
 * tables parsed, then InitChapterLvls and InitDicGradeLevel, then GetLevelsByChapter.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// TDLevel表格数据声明
	/// </summary>
	public static class TDLevelTable
	{
        // metadata
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "level");
        // cache data
        static Dictionary<int, TDLevel> m_DataCache = new Dictionary<int, TDLevel>();

        // all data cache
        static List<TDLevel> m_DataList = new List<TDLevel>();

        /// <summary>
        /// Maps chapter to grade to level ids; it is null until InitDicGradeLevel runs.
        /// </summary>
        private static Dictionary<int, Dictionary<int, List<int>>> m_DicChapterLevel;
        
		static void CompleteRowAdd(TDLevel tdData)
		{
		}

        public static void InitDicGradeLevel()
        {
            // Rebuilt from scratch on each call. It needs TDGradeLvlsTable parsed and this table
            // parsed, since ids are looked up in this table's cache.
            m_DicChapterLevel = new Dictionary<int, Dictionary<int, List<int>>>();
            for (int i = 0; i < TDGradeLvlsTable.dataList.Count; i++)
            {
                var tempGradeLvls = TDGradeLvlsTable.dataList[i];
                if (!m_DicChapterLevel.ContainsKey(tempGradeLvls.chapterId))
                {
                    var tempChapter = new Dictionary<int, List<int>>();
                    InitDicGradeByChapter(tempGradeLvls.lstGradeLvls, tempChapter);
                    m_DicChapterLevel.Add(tempGradeLvls.chapterId, tempChapter);
                }
                else
                {
                    InitDicGradeByChapter(tempGradeLvls.lstGradeLvls, m_DicChapterLevel[tempGradeLvls.chapterId]);
                }
            }
        }

        /// <summary>
        /// Each level id is added once per grade in its range. With levelRange "3#5" on level 12,
        /// grades 3, 4 and 5 each gain 12. Ids missing from this table are skipped.
        /// </summary>
        static void InitDicGradeByChapter(List<int> lvls, Dictionary<int, List<int>> dict)
        {
            lvls.ForEach(p =>
            {
                if (m_DataCache.ContainsKey(p))
                {
                    int[] lvlRange = Helper.String2IntArray(m_DataCache[p].levelRange, "#");
                    // Raises the shared Define.MAX_LEVEL_GRADE to the highest upper bound seen. It
                    // never lowers it, so the value survives a rebuild.
                    if (lvlRange[1] > Define.MAX_LEVEL_GRADE)
                        Define.MAX_LEVEL_GRADE = lvlRange[1];

                    for (int i = 0; i <= lvlRange[1] - lvlRange[0]; i++)
                    {
                        int lvl = lvlRange[0] + i;
                        var tempLevels = new List<int>();
                        if (dict.ContainsKey(lvl))
                        {
                            tempLevels = dict[lvl];

                            // Prevents the same id from appearing twice under one grade when
                            // several rows list it.
                            if (!tempLevels.Contains(p))
                                tempLevels.Add(p);
                        }
                        else
                        {
                            tempLevels.Add(p);
                            dict.Add(lvl, tempLevels);
                        }
                    }
                }
            });
        }

        public static List<int> GetLevelsByChapter()
        {
            int currentChapter = DataClassHandler<GameData>.data.levelData.currentChapter;
            int grade = DataClassHandler<GameData>.data.levelData.GetCurGrade();

            TDGradeLvls gradeLvl = null;
            // TryGetValue leaves gradeLvl null when this chapter has no row for the current grade.
            TDGradeLvlsTable.DictChapterLvls[currentChapter].TryGetValue(grade, out gradeLvl);

            //出现复用配置 
            if (gradeLvl == null && m_DicChapterLevel[currentChapter].ContainsKey(grade))
            {
                // With no direct row, the level ids spread over this grade from other rows' ranges
                // are used, always picked at random.
                return GetRandomLevels(grade, m_DicChapterLevel[currentChapter][grade]);
            }

            // A positive randomSort shuffles a subset. Otherwise the row's cached list instance is
            // returned unchanged.
            return gradeLvl.randomSort > 0 ? GetRandomLevels(grade, gradeLvl.lstGradeLvls) : gradeLvl.lstGradeLvls;
        }

        /// <summary>
        /// Works on a copy, so the source list is not modified. Too few ids logs an error and
        /// returns an empty list. Otherwise exactly Define.SUBLEVELCOUNTS distinct positions are
        /// drawn: 8 ids and a count of 5 leave 3 unused.
        /// </summary>
        private static List<int> GetRandomLevels(int grade, List<int> lstLevels)
        {
            List<int> tempLvls = new List<int>();
            List<int> gdLvls = new List<int>();

            for (int t = 0; t < lstLevels.Count; t++)
            {
                tempLvls.Add(lstLevels[t]);
            }
       
            if (tempLvls.Count < Define.SUBLEVELCOUNTS)
            {
                Log.e("Not enough level in grade " + grade);
            }
            else
            {
                for (int i = 0; i < Define.SUBLEVELCOUNTS; i++)
                {
                    int rdm = RandomHelper.Range(0, tempLvls.Count);
                    int lvlId = tempLvls[rdm];
                    gdLvls.Add(lvlId);
                    // Remove drops the first matching value. An id listed twice can therefore
                    // still be drawn twice.
                    tempLvls.Remove(lvlId);
                }
            }
            return gdLvls;
        }
        /// <summary>
        /// 获得原数据
        /// </summary>
        /// <value>The metadata.</value>
        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}
       
		/// <summary>
		/// 解析数据
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Clears only the row caches. The chapter map keeps its old contents until
			// InitDicGradeLevel is called again.
			m_DataCache.Clear();
			m_DataList.Clear();
			var dataR = new DataStreamReader(fileData);
			int row = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDLevel.GetFieldHeadIndex());
			for (int i = 0; i < row; i++)
			{
				TDLevel  data = new TDLevel();
				data.ReadRow(dataR, fileIndex);
				OnAddRow(data);
				data.Reset();
				CompleteRowAdd(data);
			}
			Log.i(string.Format("Parse Success TDLevel"));
		} 

		//! 内部调用
		static void OnAddRow(TDLevel memberInstance)
		{
			int id = memberInstance.id;
			// A duplicate id keeps the first row and logs the later one.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  TDLevelTable Id already exists {0}", id));
			} 
			else 
			{
				m_DataCache.Add(id, memberInstance);
				m_DataList.Add(memberInstance);
			}

		}

		/// <summary>
		/// 重新加载数据
		/// </summary>
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		/// <summary>
		/// 获得数据长度
		/// </summary>
		/// <value>The count.</value>
		public static int count
		{
			get 
			{
				return m_DataCache.Count;
			}
		}

		/// <summary>
		/// 返回所有数据
		/// </summary>
		/// <value>The data list.</value>
		public static List<TDLevel> dataList
		{
			get 
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// 根据Key获得数据
		/// </summary>
		/// <param name="key">Key.</param>
		public static TDLevel GetData(int key)
		{
			// A missing key logs a warning and returns null.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];;
			}
			Log.w(string.Format("Can't find key {0} in TDLevel", key));
			return null;
		}
	}
}
