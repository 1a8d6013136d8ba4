/*
 * Wall that deactivates its own GameObject when a collision comes from an object carrying a
 * BallBase component; other hits are ignored.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class EnableFlyWall : WallBase
    {

        /// <summary>
        /// 执行碰撞事件回调
        /// </summary>
        /// <param name="collision"></param>
        public override void OnSomeThingHit(Collision collision)
        {
            BallBase ball = collision.gameObject.GetComponent<BallBase>();
            if (ball != null)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
