using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the item views shown in list views.
    /// </summary>
    public class UListItemView : MonoBehaviour
    {
    }
}
