/*
 * Repeating countdown that calls the virtual Create each time it runs out, then re-arms with the
 * base time plus or minus 5% jitter.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class TimeCreater
	{
		private float m_BaseTime;
		private float m_CalcTimer;
		private bool isInit;

		public TimeCreater(float time)
		{
			Init(time);
		}

		public void Init(float time)
		{
			m_BaseTime = time;
			Reset();
			isInit = true;
		}

		public void Tick(float dt)
		{
			if (!isInit)
			{
				return;
			}
			
			// A timer at or below zero stays idle, as with a base time of 0, until Alloe re-arms
			// it.
			if (m_CalcTimer > 0)
			{
				m_CalcTimer -= dt;
				if(m_CalcTimer <= 0)
				{
					Reset();
					Create();
				}
			}
		}

		public void Reset()
		{
			// For example, a base of 10 gives between 9.5 and 10.5; ResetCreateTime only takes
			// effect at the next reset.
			m_CalcTimer = m_BaseTime + RandomHelper.Range(-m_BaseTime * 0.05f, m_BaseTime * 0.05f);
		}

		public void ResetCreateTime(float time)
		{
			m_BaseTime = time;
		}

		public void Alloe()
		{
			m_CalcTimer = 0.1f;
		}

		public virtual void Create()
		{
			
		}
		
	}
}
