/*
 * A paired portal wall: any collider entering its trigger is moved to the linked wall's door root,
 * and each enable resets its colours and turns off hit death.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class GatewayWall : WallBase
	{
		[SerializeField]
		private GatewayWall m_OutDoor;

		[SerializeField]
		private Transform m_DoorRoot;

		private Renderer m_Render;

		private void OnEnable()
		{
			SetGateWay();
		}

		private void OnTriggerEnter(Collider other)
		{
			SendBall(other.gameObject);

			m_Timer = 1.3f;
		}

		public void SendBall(GameObject ball)
		{
			// Delegates to the paired wall, so the ball lands at that wall's door rather than this
			// one.
			m_OutDoor.ReceiveBall(ball);
		}

		public void ReceiveBall(GameObject ball)
		{
			ball.transform.position = m_DoorRoot.position;
		}

		public void SetGateWay()
		{
			m_ColorOrigin = Helper.String2ColorHex("50FF18FF");
			m_ColorHit = Helper.String2ColorHex("259225FF");
			m_HitDeath = false;
		}
	}
}
