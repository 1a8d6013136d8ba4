/*
 * Saved chapter progress: a serialized list of ChapterData, a lazily built id-keyed dictionary
 * over it, and the chapter currently being played. InitLstChapters adds a locked entry for each
 * TDChapterTable row the save lacks. The getters and mutators look chapters up by id through the
 * dictionary, and changes mark both the chapter and this object dirty.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// User通关数据
    /// </summary>
    public class LevelData : DataDirtyHandler
    {
        /// <summary>
        /// Key used by the parameterless GetCurGrade and by AddChapterGrade.
        /// </summary>
        public int currentChapter;     // 本次游戏玩的是哪个章节
                                       
        public List<ChapterData> lstChapters;//章节list
        private Dictionary<int, ChapterData> m_DicChapters;

        public void InitLstChapters()
        {
            if (lstChapters == null)
            {
                lstChapters = new List<ChapterData>();
            }

            //遍历章节表
            for (int i = 0; i < TDChapterTable.dataList.Count; i++)
            {
                var tdChapter = TDChapterTable.dataList[i];
                // Only rows missing from the save are added, so the state and grade of existing
                // chapters are kept.
                if (!GetDicChapters().ContainsKey(tdChapter.id))
                {
                    //创建新的信息
                    var chapterInfo = new ChapterData();
                    chapterInfo.chapterId = tdChapter.id;
                    chapterInfo.state = ChapterState.Locked;
                    // videoCount is copied from the table once, when the entry is created.
                    chapterInfo.videoCount = tdChapter.videoCount;
                    chapterInfo.currentGrade = 0;
                    
                    //更新字典表
                    GetDicChapters().Add(tdChapter.id, chapterInfo);
                    //更新数据列表
                    lstChapters.Add(chapterInfo);

                    //设置数据脏标识
                    SetDataDirty();
                }
            }
        }

        public Dictionary<int, ChapterData> GetDicChapters()
        {
            // Built once from lstChapters; if chapter ids repeat, the first entry keeps the key.
            // InitLstChapters adds to both collections so they stay in step.
            if (m_DicChapters == null)
            {
                m_DicChapters = new Dictionary<int, ChapterData>();

                //创建数据列表
                if (lstChapters == null)
                {
                    lstChapters = new List<ChapterData>();
                }
                else
                {
                    for (int i = 0; i < lstChapters.Count; i++)
                    {
                        if (!m_DicChapters.ContainsKey(lstChapters[i].chapterId))
                        {
                            m_DicChapters.Add(lstChapters[i].chapterId, lstChapters[i]);
                        }
                    }
                }
            }
            return m_DicChapters;
        }

        public int GetCurGrade()
        {
            // The dictionary indexer throws KeyNotFoundException for an id it lacks, so the null
            // check only covers a key stored with a null value. The same holds for the lookups
            // below.
            var ch = GetDicChapters()[currentChapter];
            if (ch != null)
            {
                return ch.currentGrade;
            }

            return 0;
        }

        public int GetCurGrade(int chapId)
        {
            var ch = GetDicChapters()[chapId];
            if (ch != null)
            {
                return ch.currentGrade;
            }

            return 0;
        }

        public void UnLockChapter(int chapterId)
        {
            var chapter = GetDicChapters()[chapterId];
            if (chapter != null)
            {
                // Unlock marks the chapter dirty, and this object is marked as well.
                chapter.Unlock();

                //设置数据脏标识
                SetDataDirty();
            }
        }

        public void AddChapterGrade()
        {
            var chapter = GetDicChapters()[currentChapter];
            if (chapter != null)
            {
                // The grade stops at Define.MAX_LEVEL_GRADE; the returned grade is not used here.
                chapter.AddChapterGrade();

                //设置数据脏标识
                SetDataDirty();
            }
        }
    }
}
