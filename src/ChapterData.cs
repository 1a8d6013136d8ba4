/*
 * Progress for one chapter: its lock state and a grade that climbs up to Define.MAX_LEVEL_GRADE,
 * with each step marking the data dirty and logging an analytics event.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 章节信息
    /// </summary>
    public class ChapterData : DataDirtyHandler
    {
        public int chapterId;
        public ChapterState state;
        public int currentGrade;
        public int videoCount;                                           

        public void Unlock()
        {
            state = ChapterState.Unlocked;

            //设置数据脏标识
            SetDataDirty();
        }

        public int AddChapterGrade()
        {

            // At the cap the grade is returned unchanged, with no dirty mark and no event. Below
            // it, chapter 2 reaching grade 4 logs "Chapter2_4".
            if (currentGrade < Define.MAX_LEVEL_GRADE)
            {
                currentGrade += 1;

                //设置数据脏标识
                SetDataDirty();
                //自建事件，数据统计
                DataAnalysisMgr.S.CustomEventWithDate("Level_Grade", string.Format("Chapter{0}_{1}", chapterId, currentGrade), true);
            }
            return currentGrade;
        }

    }
}
