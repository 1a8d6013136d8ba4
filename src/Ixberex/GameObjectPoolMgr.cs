using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Takes back objects that are no longer needed. Nothing is taken out of the pool again, so a
    /// recycled object is simply destroyed.
    /// </summary>
    public class GameObjectPoolMgr : TSingleton<GameObjectPoolMgr>
    {
        public void Recycle(GameObject obj)
        {
            Object.Destroy(obj);
        }
    }
}
