using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A list of cells cloned from a template child; the cell renderer fills each one.
    /// </summary>
    public class UGridListView : MonoBehaviour
    {
        [SerializeField] private GameObject m_CellTemplate;

        private readonly List<Transform> m_Cells = new List<Transform>();
        private Action<Transform, int> m_CellRenderer;

        public int dataCount { get; private set; }

        public void SetCellRenderer(Action<Transform, int> renderer)
        {
            m_CellRenderer = renderer;
        }

        /// <summary>
        /// Shows count cells (creating the missing ones) and renders each of them.
        /// </summary>
        public void SetDataCount(int count)
        {
            dataCount = Mathf.Max(0, count);
            if (m_CellTemplate != null)
            {
                m_CellTemplate.SetActive(false);
            }

            while (m_Cells.Count < dataCount)
            {
                GameObject cell = m_CellTemplate != null
                    ? Instantiate(m_CellTemplate, transform, false)
                    : new GameObject();
                cell.transform.SetParent(transform, false);
                cell.name = "Cell" + m_Cells.Count;
                m_Cells.Add(cell.transform);
            }

            for (int i = 0; i < m_Cells.Count; i++)
            {
                m_Cells[i].gameObject.SetActive(i < dataCount);
                if (i < dataCount && m_CellRenderer != null)
                {
                    m_CellRenderer(m_Cells[i], i);
                }
            }
        }
    }
}
