using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A list of cells that a cell renderer fills. The game gives it its renderer but never a
    /// data count, so it shows no cells.
    /// </summary>
    public class UGridListView : MonoBehaviour
    {
        public void SetCellRenderer(Action<Transform, int> renderer)
        {
        }
    }
}
