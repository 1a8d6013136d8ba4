/*
 * Keeps the player's ball skins: the selected ballId, a serialized list of per-ball unlock
 * progress, and a lazily built id-to-entry dictionary over that list. InitBalls adds an entry for
 * each TDBallTable row the save lacks. The other methods look entries up by id, advance or force
 * their unlock, and mark the data dirty so the save is written. Selecting a ball also broadcasts
 * OnBallChange.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class BallData : DataDirtyHandler
    {
        public int ballId;
        public List<BallUnlockInfo> lstBalls;

        /// <summary>
        /// Index over lstBalls, built on the first GetDictBalls call; InitBalls adds to both
        /// collections so they stay in step.
        /// </summary>
        private Dictionary<int, BallUnlockInfo> m_DictBalls;

        /// <summary>
        /// On the first call, builds the index from lstBalls, creating an empty list if the save
        /// had none; if two list entries share an id, the first one keeps the key.
        /// </summary>
        public Dictionary<int, BallUnlockInfo> GetDictBalls()
        {
            if (m_DictBalls == null)
            {
                m_DictBalls = new Dictionary<int, BallUnlockInfo>();

                //赋值列表数据字典
                if (lstBalls == null)
                {
                    lstBalls = new List<BallUnlockInfo>();
                }
                else
                {
                    for (int i = 0; i < lstBalls.Count; i++)
                    {
                        //赋值数据字典
                        if (!m_DictBalls.ContainsKey(lstBalls[i].id))
                        {
                            m_DictBalls.Add(lstBalls[i].id, lstBalls[i]);
                        }
                    }
                }
            }

            return m_DictBalls;
        }

        /// <summary>
        /// 初始化开始进入游戏
        /// </summary>
        public void InitBalls()
        {
            // Only rows missing from the save get fresh entries, so saved progress for existing
            // balls is kept.
            for (int i = 0; i < TDBallTable.count; i++)
            {
                var tdBall = TDBallTable.dataList[i];
                if (!GetDictBalls().ContainsKey(tdBall.id))
                {
                    var ballUnlockInfo = new BallUnlockInfo();
                    ballUnlockInfo.id = tdBall.id;
                    ballUnlockInfo.rewardCount = 0;
                    ballUnlockInfo.rewardNeed = tdBall.adsCount;
                    // Starts unlocked only when the table asks for no ads: adsCount 0 gives 0 >=
                    // 0, true; adsCount 3 gives false.
                    ballUnlockInfo.unlock = ballUnlockInfo.rewardCount >= ballUnlockInfo.rewardNeed;
                    ballUnlockInfo.isHidden = tdBall.isHidden > 0;
                    // Hands the new entry this object's recorder so the entry's own SetDataDirty
                    // reaches the save.
                    ballUnlockInfo.SetDirtyRecorder(m_Recorder);

                    GetDictBalls().Add(ballUnlockInfo.id, ballUnlockInfo);
                    lstBalls.Add(ballUnlockInfo);
                }
            }

            //标示数据///////////////////////////////////////////////////////////////////////////
            SetDataDirty();
        }

        /// <summary>
        /// 增加小球可解锁的值
        /// </summary>
        public void AddBallUnlockCount(int id)
        {
            if (GetDictBalls().ContainsKey(id))
            {
                var ballInfo = GetDictBalls()[id];
                // Unknown ids are ignored. With rewardNeed 3, the third call brings rewardCount to
                // 3 and sets unlock; later calls keep counting while unlock stays true.
                ballInfo.rewardCount++;
                if (ballInfo.rewardCount >= ballInfo.rewardNeed)
                {
                    ballInfo.unlock = true;
                }

                ballInfo.SetDataDirty();
                SetDataDirty();
            }
        }

        public void SetBallId(int id, bool ingame = false)
        {
            ballId = id;
            // The id is stored before the event is sent, so handlers read the new selection; the
            // ingame flag is passed to them.
            TSingleton<EventSystem>.S.Send(EventID.OnBallChange, ingame);

            //标示数据///////////////////////////////////////////////////////////////////////////
            SetDataDirty();
        }

        /// <summary>
        /// 根据id获取bollInfo信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BallUnlockInfo GetBallInfo(int id)
        {
            // Returns null for an id with no entry, so callers must check.
            BallUnlockInfo ballInfo = null;
            if (GetDictBalls().ContainsKey(id))
            {
                ballInfo = GetDictBalls()[id];
            }

            return ballInfo;
        }

        public int GetHiddenBallToUnlock()
        {
            int skinId = -1;
            var lockedHiddenBalls = new List<BallUnlockInfo>();
            // Gathers every entry whose isHidden flag is still set; the unlock flag is not
            // consulted here.
            foreach (var id in GetDictBalls().Keys)
            {
                if (GetDictBalls().ContainsKey(id) && GetDictBalls()[id].isHidden)
                {
                    lockedHiddenBalls.Add(GetDictBalls()[id]);
                }
            }
            if (lockedHiddenBalls.Count > 0)
            {
                return lockedHiddenBalls[RandomHelper.Range(0, lockedHiddenBalls.Count)].id;
            }
            // -1 when no hidden ball remains.
            return skinId;
        }

        /// <summary>
        /// 解锁隐藏小球
        /// </summary>
        public void UnlockHiddenBall(int id)
        {
            if (GetDictBalls().ContainsKey(id))
            {
                var ballInfo = GetDictBalls()[id];

                // Fills progress to its target and clears isHidden, so GetHiddenBallToUnlock no
                // longer offers this ball.
                ballInfo.rewardCount = ballInfo.rewardNeed;
                ballInfo.unlock = true;
                ballInfo.isHidden = false;
                SetDataDirty();
            }
        }
    }
}
