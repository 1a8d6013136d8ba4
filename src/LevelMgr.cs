/*
 * Singleton that runs a chapter of sub-levels, fanning each lifecycle hook out to its ground,
 * scene and ball components in the order they were added. Init registers for the level-complete
 * and level-confirm events, loads the chapter's level ids and full health, and builds the
 * components. A passing OnLevelComplete advances m_Process and either restarts on the next
 * sub-level or opens the bonus panel after the last one. A ball death costs one health and, half a
 * second later, offers a skip, fails the chapter or counts toward an interstitial ad. Failure and
 * BingoLevel both restart the chapter at sub-level 0 with full health.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using SydaTia.Game;
using Ixberex;
using System.Collections.Generic;
using DG.Tweening;

namespace SydaTia.Game
{
	public class LevelMgr : TSingleton<LevelMgr>
	{
		// Compared with the stage index at a hit: stage 4, the last, ends grade 0's hinted stages
		// and the chapter, which the hooray marks.
		public static class LevelProgress
		{
			public const int EZ_Tutorial_Finished = 4;
		}

		/// <summary>
		/// Zero-based index of the current sub-level; it also indexes m_LstLevelIds and selects the
		/// hints in ExtraGuide.
		/// </summary>
		private int m_Process;
		private int m_Health;
		private List<LevelComponent> m_Componments = new List<LevelComponent>();
		private List<int> m_LstLevelIds = new List<int>();
		private LevelMonoRecorder m_LevelRecorder;
		/// <summary>
		/// Counts deaths outside no-ads mode since the last forced interstitial.
		/// </summary>
		private int m_HealthCount;
		private string m_LevelPrefabName;
		public List<ParticleCtrller> m_LevelEffs;
		private bool m_IsShowTips;
		private GuideInfo m_GuideInfo;
		
		private BallBase.BallStateEnum m_BallState;

		public LevelMgr ()
		{
		}

		public int levelProgress {
			get {
				return m_Process;
			}
		}

		public int ballHealth {
			get {
				return m_Health;
			}
		}

		public LevelMode levelMode { get; set; }

		public LevelMonoRecorder levelRecorder {
			get {
				return m_LevelRecorder;
			}
		}

		public string LevelPrefabName
		{
			get
			{
				return m_LevelPrefabName;
			}
			set
			{
				m_LevelPrefabName = value;
			}
		}

		public bool IsShowTips
		{
			get
			{
				return m_IsShowTips;
			}
			set
			{
				m_IsShowTips = value;
			}
		}

		public GuideInfo GuideInfo
		{
			get
			{
				return m_GuideInfo;
			}
		}

		public BallBase.BallStateEnum BallState
		{
			get
			{
				return m_BallState;
			}
		}

		public void Init()
		{
			m_LevelEffs = new List<ParticleCtrller>();
			m_HealthCount = 0;
			m_IsShowTips = false;
			
			TSingleton<EventSystem>.S.Register(EventID.OnLevelComplete, OnLevelComplete);
			
			TSingleton<EventSystem>.S.Register(EventID.OnLevelConfirm, BingoLevel);
			
			// Loads the id list and health before the components receive OnLevelInit.
			ResetLevelParams();
			
			m_Componments.Add(new GroundCtrller());
			m_Componments.Add(new SceneCtrller());
			m_Componments.Add(new BallCtrller());

			for(int i=0;i<m_Componments.Count;++i)
			{
				m_Componments[i].OnLevelInit();
			}
		}
		
		public void Tick(float deltaTime)
		{
			// Each frame J is pressed grants 3 health, capped by the same clamp as any other
			// SupplyHealth call.
			if (Input.GetKeyDown(KeyCode.J))
			{
				SupplyHealth(3);
			}
		}
		
		public void StartLevel()
		{
			for(int i=0;i<m_Componments.Count;++i)
			{
				m_Componments[i].OnLevelStart();
			}

			// Fetched after the components start, and before ShowGuideLine, which needs it to
			// place the line.
			m_GuideInfo = GuideInfoHelper.GetGuideInfo(m_LevelPrefabName);
			
			// Uses the flag as it stands before ShowGuideLine can set it; a passed sub-level
			// clears it first.
			EffectControl.S.SwitchGuideLine(m_IsShowTips);
			
			//show Guide line if it's lower level
			if (DataClassHandler<GameData>.data.levelData.GetCurGrade(0) < 2)
			{
				ShowGuideLine();
			}

			ExtraGuide();
			
			DataAnalysisMgr.S.CustomEvent("StartGamingLevel", m_LevelPrefabName);
		}

		private void ExtraGuide()
		{
			// Grade 0 gets a hint on sub-levels 1 to 4, grade 1 only on sub-level 1, and grade 5
			// only on sub-level 0. The wall hints are skipped when the recorder has no guide wall.
			if (DataClassHandler<GameData>.data.levelData.GetCurGrade(0) == 0)
			{
				switch (m_Process)
				{
					case 1:
						EffectControl.S.ShowLineWords();
						break;

					case 2:
						WorldUIPanel.S.ShowBoxGuide(m_LevelRecorder.holeInitPos,
							"Don't miss the Gift!",
							new Vector3(0, 7, 0));
						break;

					case 3:
						if (m_LevelRecorder.guideWall != null)
						{
							WorldUIPanel.S.ShowBoxGuide(m_LevelRecorder.guideWall.transform.position,
								"Avoid to hit the Red Wall.",
								new Vector3(0, 6, 0));
						}
						break;
					
					case 4:
						if (m_LevelRecorder.guideWall != null)
						{
							WorldUIPanel.S.ShowBoxGuide(m_LevelRecorder.guideWall.transform.position,
								"The Blue Wall can bounce back Stronger!",
								new Vector3(0, 6, 0));
						}
						break;
				}
			}
			else if (DataClassHandler<GameData>.data.levelData.GetCurGrade(0) == 1 && m_Process == 1)
			{
				WorldUIPanel.S.ShowBoxGuide(m_LevelRecorder.holeInitPos,
					"Try to 'Bang!' it by yourself.",
					new Vector3(0, 6, 0));
			}
			else if (DataClassHandler<GameData>.data.levelData.GetCurGrade(0) == 5 && m_Process == 0 && m_LevelRecorder.guideWall != null)
			{
				WorldUIPanel.S.ShowBoxGuide(m_LevelRecorder.guideWall.transform.position,
					"The Blue Wall can bounce back Stronger!",
					new Vector3(-2, 6, 0));
			}
		}

		public void OverLevel()
		{
			CleanPlayingEff();
			for(int i=0;i<m_Componments.Count;++i)
			{
				m_Componments[i].OnLevelOver();
			}
		}

		public void CleanLevel()
		{
			for(int i=0;i<m_Componments.Count;++i)
			{
				m_Componments[i].OnLevelClean();
			}
		}

		public void RegisterLevelMono(LevelMonoRecorder recorder)
		{
			m_LevelRecorder = recorder;
		}

		public int GetCurrentLevelIds()
		{
			// Indexes by the current sub-level, so m_Process must stay below the list's count.
			return m_LstLevelIds[m_Process];
		}

		public void MinusBallHealth()
		{
			m_Health--;
			DataAnalysisMgr.S.CustomEvent("LevelDie", m_LevelPrefabName);
			// The delayed check runs as a coroutine on GameplayMgr, which must exist at that
			// point.
			TMonoSingleton<GameplayMgr>.S.StartCoroutine(CheckBallReset());
		}

		private IEnumerator CheckBallReset()
		{
			// Health is read after the wait, so SetBallLife or SupplyHealth calls made during that
			// half second still count.
			yield return new WaitForSeconds(0.5f);
			if(m_Health <= 0)
			{
                // With no health left, a grade above 0 and a ready "Reward0" ad open the skip
                // panel instead of failing. Grade 0 always fails straight away and counts toward
                // an interstitial.
                if (DataClassHandler<GameData>.data.levelData.GetCurGrade() > 0 && GameExtensions.IsRewardReady("Reward0"))
                {
                    UIMgr.S.OpenTopPanel(UIID.SkipPanel);
                }
                else
                {
                    EventSystem.S.Send(EventID.OnLevelComplete, false);
                    CheckInter();
                }
			}
			else
			{
				CheckInter();
			}
		}

		private void OnLevelComplete(int key,params object[] param)
		{
			// Events that carry no bool argument, such as the one BingoLevel sends, are ignored
			// here.
			if(param != null && param.Length > 0)
			{
				bool isPassed = (bool)param[0];
				if(isPassed)
				{
					m_IsShowTips = false;
					DataAnalysisMgr.S.CustomEvent("CompleteGamingLevel", m_LevelPrefabName);
					// Incremented before StartLevel, so the restarted level reads the next id and
					// the hints for the next sub-level.
					m_Process ++;
					if (m_Process >= Define.SUBLEVELCOUNTS)
					{
						OpenLevelBonusPanel();
					}else
					{
						OverLevel();
						StartLevel();
					}

					//show box chain if influence process is 2
					if (m_Process == 2)
					{
						// The counter alternates: 0 shows the box chain, is reset to 0 and then
						// becomes 1; 1 does not show it and becomes 2; 2 shows it again. The chain
						// therefore appears on every other arrival at sub-level 2.
						if (DataClassHandler<GameData>.data.boxShowCount % 2 == 0)
						{
							EventSystem.S.Send(EventID.OnBoxShow, true);
							
							DataClassHandler<GameData>.data.boxShowCount = 0;
						}

						DataClassHandler<GameData>.data.boxShowCount ++;
						DataClassHandler<GameData>.data.SetDataDirty();
					}
					else
					{
						EventSystem.S.Send(EventID.OnBoxShow, false);
					}
				} else
				{
					// A failure plays the death sound and restarts the whole chapter from
					// sub-level 0 with full health.
					AudioMgr.S.PlaySound("sfx_dead");
					ResetLevel();
					EventSystem.S.Send(EventID.OnBoxShow, false);
				}
			}
		}

		private void BingoLevel(int key,params object[] param)
		{
            // Raises the chapter grade, may prompt for a rating, resets the chapter, then runs
            // OnLevelPass on each component. The follow-up OnLevelComplete carries no argument, so
            // this class's own handler ignores it.
            DataClassHandler<GameData>.data.levelData.AddChapterGrade();

			// The rating prompt needs the "HasRate" pref unset, a grade of at least 3 and the app
			// online.
			if (PlayerPrefs.GetInt("HasRate", 0) == 0
				&& DataClassHandler<GameData>.data.levelData.GetCurGrade() >= 3 &&
				ConfigMgr.S.isAppOnline)
			{
				UIMgr.S.OpenTopPanel(UIID.RatePanel);
			}
			ResetLevel();
			
			for(int i=0; i<m_Componments.Count; ++i)
			{
				m_Componments[i].OnLevelPass();
			}
			EventSystem.S.Send(EventID.OnLevelComplete);
		}

		private void OpenLevelBonusPanel()
		{
			UIMgr.S.OpenTopPanel(UIID.LevelBonusPanel);
		}

		private void ResetLevelParams()
		{
			// The id list and full health are reloaded on every reset, not only in Init.
			m_LstLevelIds = TDLevelTable.GetLevelsByChapter();
			m_Health = Define.LEVEL_HEALTH;
            m_Process = 0;
		}

		public void SetBallLife(int life)
		{
			m_Health = life;
		}

		private void ResetLevel()
		{
			// The components receive OnLevelOver before the parameters reset, then OnLevelStart
			// for sub-level 0.
			OverLevel();
			ResetLevelParams();
			StartLevel();
		}

		private void CheckInter()
		{
			// In no-ads mode the counter does not grow at all.
			if (AdsMgr.S.isNoAdsMode)
			{
				return;
			}
			m_HealthCount ++;
			
			
			// A count above 5 means the sixth counted death resets the count to 0 and forces the
			// "MainInter" ad.
			if(m_HealthCount > 5)
			{
				m_HealthCount = 0;
				AdDisplayer.Builder().SetForceShow(true).SetPlacementID("MainInter").Show("InterDamage");
			}
		}

		public void RecordPlayingEff(ParticleCtrller eff)
		{
			// Creating the list here covers calls made before Init.
			if (m_LevelEffs == null)
			{
				m_LevelEffs = new List<ParticleCtrller>();
			}
			m_LevelEffs.Add(eff);
		}

		private void CleanPlayingEff()
		{
			if (m_LevelEffs != null)
			{
				m_LevelEffs.ForEach((ParticleCtrller p)=>
				{
					// Destroyed or inactive effects are skipped, but the list is cleared either
					// way.
					if (p != null && p.gameObject != null && p.gameObject.activeSelf)
					{
						p.DestroyEffect(true);
					}
				});
				
				m_LevelEffs.Clear();
			}
		}

		public void SupplyHealth(int amount)
		{
			m_Health += amount;
			// The long level is recognised by the instance name of the recorder's object and gets
			// its own cap. A negative amount is allowed, and the result is clamped to the range
			// from 0 to that cap; this needs a registered recorder.
			int maxHealthCount = levelRecorder.gameObject.name.Equals("p_Level_Long(Clone)") ? Define.LEVEL_LONG_LEVEL_HEALTH : Define.LEVEL_HEALTH;
			
			if (m_Health > maxHealthCount)
			{
				m_Health = maxHealthCount;
			}
			else if (m_Health < 0)
			{
				m_Health = 0;
			}
		}

		public void ShowGuideLine()
		{
			// The flag is set even when there is no guide info; the line is only positioned when
			// info exists.
			m_IsShowTips = true;
			if (m_GuideInfo != null)
			{
				EffectControl.S.SetGuideLinePoint(
					Helper.String2Vector3(m_GuideInfo.Position1),
					Helper.String2Vector3(m_GuideInfo.Position2));
			}
		}

		public void SetBallState(BallBase.BallStateEnum state)
		{
			m_BallState = state;
		}
	}
}
