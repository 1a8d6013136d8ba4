/*
 * Static cache for the gifts_level table. Parse reads each row into a TDGiftsLevel, keeps it by id
 * in a dictionary and in insertion order in a list, then runs the per-row hooks. GetData, dataList
 * and count serve lookups, and Reload simply reparses. GetRewardInfoByTdData converts a row into a
 * RewardInfo.
 */
using Ixberex;
namespace SydaTia.Game
{
    // <summary>
    /// TDGiftsLevel表格数据声明
    /// </summary>
    public static class TDGiftsLevelTable
    {
        // metadata
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "gifts_level");

        // cache data
        static System.Collections.Generic.Dictionary<int, TDGiftsLevel> m_DataCache = new System.Collections.Generic.Dictionary<int, TDGiftsLevel>();

        // all data cache
        static System.Collections.Generic.List<TDGiftsLevel> m_DataList = new System.Collections.Generic.List<TDGiftsLevel>();

        /// <summary>
        /// Runs once per row after Reset; its body is empty, so it has no effect yet.
        /// </summary>
        static void CompleteRowAdd(TDGiftsLevel tdData)
        {
        }

        /// <summary>
        /// A row pays cash whenever getCashNum is non-zero. Only a cash amount of exactly 0 falls
        /// back to the coin amount, so a row with both set pays cash.
        /// </summary>
        public static RewardInfo GetRewardInfoByTdData(TDGiftsLevel tDGifts)
        {
            var reward = new RewardInfo();
            if (tDGifts.getCashNum == 0)
            {
                reward.rewardType = RewardInfo.RewardType.Coins;
                reward.rewardNum = tDGifts.getCoinNum;
            }
            else
            {
                reward.rewardType = RewardInfo.RewardType.Cash;
                reward.rewardNum = tDGifts.getCashNum;
            }
            return reward;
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
            // Both caches are cleared first, so each Parse or Reload replaces the previous
            // contents instead of merging with them.
            m_DataCache.Clear();
            m_DataList.Clear();
            var dataR = new DataStreamReader(fileData);
            int row = dataR.GetRowCount();
            // Maps each column in the file to the local field number from GetFieldHeadIndex;
            // ReadRow switches on these numbers.
            int[] fileIndex = dataR.GetFieldIndex(TDGiftsLevel.GetFieldHeadIndex());
            for (int i = 0; i < row; i++)
            {
                TDGiftsLevel data = new TDGiftsLevel();
                data.ReadRow(dataR, fileIndex);
                // The row is registered before Reset and CompleteRowAdd run, so those steps act on
                // the instance already stored in the cache.
                OnAddRow(data);
                data.Reset();
                CompleteRowAdd(data);
            }
            Log.i(string.Format("Parse Success TDGiftsLevel"));
        }

        //! 内部调用
        static void OnAddRow(TDGiftsLevel memberInstance)
        {
            int id = memberInstance.id;
            // On a duplicate id the first row is kept and the later one is logged and dropped from
            // both the dictionary and the list.
            if (m_DataCache.ContainsKey(id))
            {
                Log.e(string.Format("Invaild,  TDGiftsLevelTable Id already exists {0}", id));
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
                // Counts distinct ids, which matches the list length because both are filled
                // together.
                return m_DataCache.Count;
            }
        }

        /// <summary>
        /// 返回所有数据
        /// </summary>
        /// <value>The data list.</value>
        public static System.Collections.Generic.List<TDGiftsLevel> dataList
        {
            get
            {
                // Returns the internal list itself, so a later Parse empties and refills the same
                // instance callers hold.
                return m_DataList;
            }
        }

        /// <summary>
        /// 根据Key获得数据
        /// </summary>
        /// <param name="key">Key.</param>
        public static TDGiftsLevel GetData(int key)
        {
            // A missing key logs a warning and returns null, so callers must check the result.
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDGiftsLevel", key));
            return null;
        }
    }
}
