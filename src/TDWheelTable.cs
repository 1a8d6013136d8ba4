using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// TDWheel表格数据声明
	/// </summary>
	public static class TDWheelTable
	{
        // metadata
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "wheel");

        // cache data
        static Dictionary<int, TDWheel> m_DataCache = new Dictionary<int, TDWheel>();

        // all data cache
        static List<TDWheel> m_DataList = new List<TDWheel>();

		static void CompleteRowAdd(TDWheel tdData)
		{
		}

        /// <summary>
        /// 获得原数据
        /// </summary>
        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}

		/// <summary>
		/// Clears and refills the table. Reset runs after ReadRow on each row, so the wheel-count
		/// and weight lists are split from the strings just read.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			var dataR = new DataStreamReader(fileData);
			int row = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDWheel.GetFieldHeadIndex());
			for (int i = 0; i < row; i++)
			{
				TDWheel data = new TDWheel();
				data.ReadRow(dataR, fileIndex);
				OnAddRow(data);
				data.Reset();
				CompleteRowAdd(data);
			}
			Log.i(string.Format("Parse Success TDWheel"));
		}

		//! 内部调用
		static void OnAddRow(TDWheel memberInstance)
		{
			int id = memberInstance.id;
			// Duplicate ids are logged and dropped, so the first row with an id wins.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  TDWheelTable Id already exists {0}", id));
			}
			else
			{
				m_DataCache.Add(id, memberInstance);
				m_DataList.Add(memberInstance);
			}
		}

		/// <summary>
		/// 获得数据长度
		/// </summary>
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
		public static List<TDWheel> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// 根据Key获得数据
		/// </summary>
		public static TDWheel GetData(int key)
		{
			// A missing key logs a warning and returns null.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDWheel", key));
			return null;
		}
	}
}
