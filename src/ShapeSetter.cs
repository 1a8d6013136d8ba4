/*
 * Pulses an object's scale between its starting scale and a target, sampling a curve, and restores
 * the starting scale on destroy.
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class ShapeSetter : MonoBehaviour
	{
		[SerializeField]
		private AnimationCurve m_AnimationCurve;

		[SerializeField]
		private Vector3 m_TargetScaleValue; 

		private float m_Timer;

		private Vector3 m_OriginScaleValue;
		
		private void Start()
		{
			//store origin scale value
			m_OriginScaleValue = transform.localScale;
		}

		private void Update()
		{
			m_Timer += Time.deltaTime;
			// The input -cos(time) swings between -1 and 1 every 2π seconds, starting at -1, so
			// the curve needs values over that whole range.
			transform.localScale = Vector3.Lerp(m_OriginScaleValue, m_TargetScaleValue, m_AnimationCurve.Evaluate(-Mathf.Cos(m_Timer)));
		}

		private void OnDestroy()
		{
			transform.localScale = m_OriginScaleValue;
		}
	}
}
