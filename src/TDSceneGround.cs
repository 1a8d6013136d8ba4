/*
 * Holds one row of the sceneGround table: id, prefab name, position string, scale and euler angle
 * string. ReadRow fills the raw fields from a DataStreamReader, using the column mapping from
 * GetFieldHeadIndex. Reset then turns the position and angle strings into Vector3 values for
 * groundPos and groundAngle. Because Reset reads the strings, it must run after ReadRow.
 * TDSceneGroundTable.Parse calls them in that order.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// TDSceneGround数据类
	/// </summary>
	public class TDSceneGround
	{
		//! 从原始数据读取
		private EInt m_Id = 0;
		private string m_PrefabName;
		/// <summary>
		/// Raw text kept alongside the parsed vector; Reset splits it on '|'.
		/// </summary>
		private string m_Position;
		private EFloat m_Scale = 0;
		private string m_EulerAngle;
        /// <summary>
        /// Both stay at their default zero vector until Reset runs.
        /// </summary>
        private Vector3 m_GroundPos, m_GroundAngle;

        public void Reset()
        {
            // Parsed once per load. A later change to the raw strings would not update these
            // vectors without another call.
            m_GroundPos = Helper.String2Vector3(m_Position, '|');
            m_GroundAngle = Helper.String2Vector3(m_EulerAngle, '|');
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
        /// 对应的数据 PrefabName
        /// </summary>
        /// <value>The identifier.</value>
        public string prefabName
        {
            get
            {
                return m_PrefabName;
            }
        }

        /// <summary>
        /// 对应的数据 Position
        /// </summary>
        /// <value>The identifier.</value>
        public string position
        {
            get
            {
                return m_Position;
            }
        }

        /// <summary>
        /// 对应的数据 Scale
        /// </summary>
        /// <value>The identifier.</value>
        public float scale
        {
            get
            {
                return m_Scale;
            }
        }

        /// <summary>
        /// 对应的数据 EulerAngle
        /// </summary>
        /// <value>The identifier.</value>
        public string eulerAngle
        {
            get
            {
                return m_EulerAngle;
            }
        }

        /// <summary>
        /// Returns the vector built by Reset, not a fresh parse of position.
        /// </summary>
        public Vector3 groundPos
        {
            get { return m_GroundPos; }
        }

        /// <summary>
        /// Returns the vector parsed from eulerAngle by Reset.
        /// </summary>
        public Vector3 groundAngle
        {
            get { return m_GroundAngle; }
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
                // Each returned column position is translated through filedIndex. Reading stops
                // when the reader returns -1.
                field = dataR.MoreFieldOnRow();
                if (field == -1)
                    break;

                switch (filedIndex[field])
                {
                	case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_PrefabName = dataR.ReadString();
                        break;
                    case 2:
                        m_Position = dataR.ReadString();
                        break;
                    case 3:
                        // Scale is read as a float with no later conversion, unlike position and
                        // angle.
                        m_Scale = dataR.ReadFloat();
                        break;
                    case 4:
                        m_EulerAngle = dataR.ReadString();
                        break;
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
            // Keys are header names in the file, and values are the case numbers in ReadRow.
            System.Collections.Generic.Dictionary<string, int> indexField = new System.Collections.Generic.Dictionary<string, int>(5);
            indexField.Add("Id", 0);
            indexField.Add("PrefabName", 1);
            indexField.Add("Position", 2);
            indexField.Add("Scale", 3);
            indexField.Add("EulerAngle", 4);

            return indexField;
        }
    }
}
