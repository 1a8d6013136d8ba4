/*
 * Static cache for the sceneGround table. Parse reads every row, registers it by id, and then
 * calls Reset so each row's vectors are filled. GetData and dataList serve lookups, and Reload
 * reparses the whole file.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// TDSceneGround表格数据声明
	/// </summary>
	public static class TDSceneGroundTable
	{
        // metadata
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "sceneGround");

        // cache data
        static Dictionary<int, TDSceneGround> m_DataCache = new Dictionary<int, TDSceneGround>();

        // all data cache
        static List<TDSceneGround> m_DataList = new List<TDSceneGround>();

		static void CompleteRowAdd(TDSceneGround tdData)
		{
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
			// Clearing first makes Reload replace the old rows rather than add to them.
			m_DataCache.Clear();
			m_DataList.Clear();
			var dataR = new DataStreamReader(fileData);
			int row = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDSceneGround.GetFieldHeadIndex());
			for (int i = 0; i < row; i++)
			{
				TDSceneGround  data = new TDSceneGround();
				data.ReadRow(dataR, fileIndex);
				// The row is stored before Reset computes its vectors. Callers reading during the
				// loop would see zero vectors.
				OnAddRow(data);
				data.Reset();
				CompleteRowAdd(data);
			}
			Log.i(string.Format("Parse Success TDSceneGround"));
		} 

		//! 内部调用
		static void OnAddRow(TDSceneGround memberInstance)
		{
			int id = memberInstance.id;
			// On a duplicate id the first row stays and the later row is logged and discarded.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  TDSceneGroundTable Id already exists {0}", id));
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
		public static List<TDSceneGround> dataList
		{
			get 
			{
				// Returns the internal list, which Parse empties and refills in place.
				return m_DataList;
			}
		}

		/// <summary>
		/// 根据Key获得数据
		/// </summary>
		/// <param name="key">Key.</param>
		public static TDSceneGround GetData(int key)
		{
			// Unknown ids log a warning and return null.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];;
			}
			Log.w(string.Format("Can't find key {0} in TDSceneGround", key));
			return null;
		}
	}
}
