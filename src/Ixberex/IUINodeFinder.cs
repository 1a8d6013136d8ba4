using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Finds the UI node a guide step points at.
    /// </summary>
    public interface IUINodeFinder
    {
        Transform FindNode(bool search);
    }
}
