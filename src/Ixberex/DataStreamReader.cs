using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// Reads a table file: UTF-8 text, one row a line, cells separated by tabs, the first line
    /// the column headers. Blank lines are skipped. A row's cells are walked in order with
    /// MoreFieldOnRow, and the Read methods read the cell it reached.
    /// </summary>
    public class DataStreamReader
    {
        private string[] m_Headers;
        private List<string[]> m_Rows = new List<string[]>();
        private int m_Row;
        private int m_Column = -1;

        public DataStreamReader(byte[] data)
        {
            string text = data == null ? string.Empty : Encoding.UTF8.GetString(data);
            if (text.Length > 0 && text[0] == '\uFEFF')
            {
                text = text.Substring(1);
            }

            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }

                string[] cells = line.Split('\t');
                if (m_Headers == null)
                {
                    m_Headers = cells;
                }
                else
                {
                    m_Rows.Add(cells);
                }
            }

            if (m_Headers == null)
            {
                m_Headers = new string[0];
            }
        }

        /// <summary>
        /// Number of data rows, the header line not counted.
        /// </summary>
        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// For each file column, the field number its header has in fieldHead, or -1 for a header
        /// the row class does not know. A field whose header is absent from the file is never
        /// read, so it keeps its default.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> fieldHead)
        {
            int[] index = new int[m_Headers.Length];
            for (int i = 0; i < m_Headers.Length; i++)
            {
                int field;
                index[i] = fieldHead.TryGetValue(m_Headers[i].Trim(), out field) ? field : -1;
            }
            return index;
        }

        /// <summary>
        /// Moves to the next cell of the current row and returns its column, or returns -1 at the
        /// row's end; the call after that -1 starts on the next row. Cells beyond the header
        /// count are ignored, and a short row ends early, leaving its missing fields unset.
        /// </summary>
        public int MoreFieldOnRow()
        {
            if (m_Row >= m_Rows.Count)
            {
                return -1;
            }

            m_Column++;
            string[] cells = m_Rows[m_Row];
            if (m_Column < cells.Length && m_Column < m_Headers.Length)
            {
                return m_Column;
            }

            m_Row++;
            m_Column = -1;
            return -1;
        }

        /// <summary>
        /// The current cell as an int; 0 when empty.
        /// </summary>
        public int ReadInt()
        {
            string cell = CurrentCell();
            if (cell.Length == 0)
            {
                return 0;
            }
            return int.Parse(cell, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The current cell as a float; 0 when empty.
        /// </summary>
        public float ReadFloat()
        {
            string cell = CurrentCell();
            if (cell.Length == 0)
            {
                return 0;
            }
            return float.Parse(cell, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The current cell's text, trimmed; "" when empty.
        /// </summary>
        public string ReadString()
        {
            return CurrentCell();
        }

        private string CurrentCell()
        {
            if (m_Row >= m_Rows.Count || m_Column < 0 || m_Column >= m_Rows[m_Row].Length)
            {
                return string.Empty;
            }
            return m_Rows[m_Row][m_Column].Trim();
        }
    }
}
