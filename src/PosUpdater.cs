/*
 * Exposes the LevelMonoRecorder on the same GameObject, looking it up on first use and caching it.
 */
using SydaTia.Game;
using UnityEngine;

public class PosUpdater : MonoBehaviour
{
	private LevelMonoRecorder m_LevelMonoRecorder;

	public LevelMonoRecorder levelMonoRecorder
	{
		get
		{
			if (m_LevelMonoRecorder == null)
			{
				m_LevelMonoRecorder = GetComponent<LevelMonoRecorder>();
			}

			return m_LevelMonoRecorder;
		}
	}
}
