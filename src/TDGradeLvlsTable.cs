/*
 * Static cache for the gradeLvls table. Parse loads rows by id into a dictionary and a list in
 * file order. InitChapterLvls then builds a lookup from chapter to grade to row, which
 * TDLevelTable reads. InitChapterLvls reads the list, so it must run after Parse, and again after
 * any Reload.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// TDGradeLvls表格数据声明
	/// </summary>
	public static class TDGradeLvlsTable
	{
        // metadata
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "gradeLvls");

        // cache data
        static Dictionary<int, TDGradeLvls> m_DataCache = new Dictionary<int, TDGradeLvls>();
        /// <summary>
        /// Stays null until InitChapterLvls runs, and is not rebuilt by Parse.
        /// </summary>
        static Dictionary<int, Dictionary<int, TDGradeLvls>> m_DictChapterLvls;

        public static Dictionary<int, Dictionary<int, TDGradeLvls>> DictChapterLvls
        {
            get { return m_DictChapterLvls; }
        }

        // all data cache
        static List<TDGradeLvls> m_DataList = new List<TDGradeLvls>();

		static void CompleteRowAdd(TDGradeLvls tdData)
		{
		}

        public static void InitChapterLvls()
        {
            // Builds a fresh map on each call, so calling it again after a reload drops stale
            // rows.
            m_DictChapterLvls = new Dictionary<int, Dictionary<int, TDGradeLvls>>();

            // If two rows share the same chapter and grade, the one earlier in the file wins and
            // later ones are skipped silently. For example, rows (chapter 1, grade 2) and (chapter
            // 1, grade 2) leave only the first.
            m_DataList.ForEach(p =>
            {
                if (!m_DictChapterLvls.ContainsKey(p.chapterId))
                {
                    var tempDic = new Dictionary<int, TDGradeLvls>();
                    tempDic.Add(p.grade, p);
                    m_DictChapterLvls.Add(p.chapterId, tempDic);
                }
                else
                {
                    Dictionary<int, TDGradeLvls> curChapterDic = m_DictChapterLvls[p.chapterId];
                    if (!curChapterDic.ContainsKey(p.grade))
                    {
                        curChapterDic.Add(p.grade, p);
                    }
                }
            });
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
			// Clears the row caches but not DictChapterLvls, which keeps pointing at the old rows
			// until InitChapterLvls is called again.
			m_DataCache.Clear();
			m_DataList.Clear();
			var dataR = new DataStreamReader(fileData);
			int row = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDGradeLvls.GetFieldHeadIndex());
			for (int i = 0; i < row; i++)
			{
				TDGradeLvls  data = new TDGradeLvls();
				data.ReadRow(dataR, fileIndex);
				OnAddRow(data);
				data.Reset();
				CompleteRowAdd(data);
			}
			Log.i(string.Format("Parse Success TDGradeLvls"));
		} 

		//! 内部调用
		static void OnAddRow(TDGradeLvls memberInstance)
		{
			int id = memberInstance.id;
			// A duplicate id keeps the first row and logs the later one; that later row also never
			// reaches the chapter map.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  TDGradeLvlsTable Id already exists {0}", id));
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
		public static List<TDGradeLvls> dataList
		{
			get 
			{
				// Returns the live internal list that InitChapterLvls and TDLevelTable iterate.
				return m_DataList;
			}
		}

		/// <summary>
		/// 根据Key获得数据
		/// </summary>
		/// <param name="key">Key.</param>
		public static TDGradeLvls GetData(int key)
		{
			// A missing key logs a warning and returns null.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];;
			}
			Log.w(string.Format("Can't find key {0} in TDGradeLvls", key));
			return null;
		}
	}
}
