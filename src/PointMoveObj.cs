/*
 * Tweens its transform with DOTween toward m_TargetPoint over m_Duration seconds, either once or
 * back and forth forever.
 */
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
	public class PointMoveObj : MonoBehaviour {

		[SerializeField]
		private Vector3 m_TargetPoint;

		[SerializeField]
		private bool m_IsLoopAndYoyo;

		[SerializeField]
		private float m_Duration;

		private Vector3 m_OriginPoint;

		void Awake()
		{
			m_OriginPoint = this.transform.position;
		}

		void Start()
		{
			if (m_IsLoopAndYoyo)
			{
				// A loop count of -1 repeats forever, Yoyo plays the move forward and then
				// backward, and the target is a local position.
				transform.DOLocalMove(m_TargetPoint, m_Duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
			}
			else
			{
				transform.DOLocalMove(m_TargetPoint, m_Duration);
			}
		}
	}
}
