/*
 * Holds one achievement row: an integer id and a process string. GetFieldHeadIndex gives the
 * header-name-to-number map used to build the column index array, and ReadRow then uses that array
 * to fill the two fields from a DataStreamReader.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
namespace SydaTia.Game
{
/// <summary>
/// AutoCode tools can't edit this file, it's free for you
/// <summary>

        /// <summary>
        /// TDAchievement
        /// </summary>
        public class TDAchievementType
        {
            #region MemberInstance
            private EInt m_Id = 0;
            public int id
            {
                get
                {
                    return m_Id;
                }
            }
            private string m_Process;
            public string process
            {
                get
                {
                    return m_Process;
                }
            }
            #endregion
            #region --------------Foreign  Key Property-----------------
            #endregion


            public TDAchievementType ()
            {
            }
            

            #region Table Operation
            /// <summary>
            /// Has no body, so calling it after ReadRow leaves the row exactly as read.
            /// </summary>
            public void Reset()
            {            
                
            }
            #endregion

            #region Data Operation
            /// <summary>
            /// MoreFieldOnRow yields a column position, or -1 at the end of the row. filedIndex
            /// turns that position into a field number. Only numbers 0 and 1 cause a read, and any
            /// other column is passed over with no read call.
            /// </summary>
            public void ReadRow(DataStreamReader dataR, int[] filedIndex)
            {
                int field = 0; 
                field = dataR.MoreFieldOnRow();

                while (field != -1)
                {
                    switch (filedIndex[field])
                    {
                        case 0: m_Id = dataR.ReadInt(); break;
                        case 1: m_Process = dataR.ReadString(); break;
                        default: break;
                    }
                    field = dataR.MoreFieldOnRow();
                }
            }

            /// <summary>
            /// Each number here must equal its case label in ReadRow: Id is 0 and Process is 1.
            /// </summary>
            public static Dictionary<string, int> GetFieldHeadIndex()
            {
                Dictionary<string, int> dictFieldHeadIndex = new Dictionary<string, int>(2);
                dictFieldHeadIndex.Add("Id", 0);
                dictFieldHeadIndex.Add("Process", 1);
                return dictFieldHeadIndex;
            }
            #endregion
        }

            
}
