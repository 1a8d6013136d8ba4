using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A table's parser and data file name; the file is Resources/Config/&lt;tableName&gt;.txt.
    /// </summary>
    public class TDTableMetaData
    {
        private Action<byte[]> m_Parse;
        private string m_TableName;
        private bool m_IsLoaded;

        public TDTableMetaData(Action<byte[]> parse, string tableName)
        {
            m_Parse = parse;
            m_TableName = tableName;
        }

        /// <summary>
        /// Reads the table's file and parses it, once per process: later calls do nothing.
        /// </summary>
        public void Load()
        {
            if (m_IsLoaded)
            {
                return;
            }

            m_IsLoaded = true;
            m_Parse(Resources.Load<TextAsset>("Config/" + m_TableName).bytes);
        }
    }
}
