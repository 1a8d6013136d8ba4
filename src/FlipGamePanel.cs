/*
 * Runs a nine-card flip mini-game. The player starts a round with a free chance, a rewarded ad or
 * gems, and the cards spread into a 3x3 grid with random rewards. Card objects call back into the
 * public methods: CheckCanFlip gates a flip, OnCardFlipStart and OnCardFlipEnd bracket it, and
 * GetReward adds the winnings to m_Cash and m_Token. When the flip allowance runs out, the panel
 * may offer FlipVideoPopPanel for more flips. ShowAllReward then reveals the remaining cards,
 * opens the reward panel with the totals and resets for another round.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FlipGamePanel : AbstractAnimPanel
    {
        [SerializeField] private FlipCardPrefab m_CardPrefeb;
        [SerializeField] private Text m_TxtOppos;
        [SerializeField] private Text m_TxtFree;
        [SerializeField] private Text m_TxtTokenCost;
        [SerializeField] private Image m_ImgAd;
        [SerializeField] private Button m_BtnAdStart;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Button m_BtnTokenStart;

        private List<FlipCardPrefab> m_Cards;
        private ResLoader m_Loader;

        /// <summary>
        /// False before a round starts and while a flip is running, so only one card can flip at a
        /// time.
        /// </summary>
        private bool m_CanFlip;
        /// <summary>
        /// Decides whether the remaining-flips label shows a count or a dash.
        /// </summary>
        private bool m_Started;
        /// <summary>
        /// Limits the extra-flips ad offer to once per round.
        /// </summary>
        private bool m_HasPopAD;
        private bool m_HasShowHack;

        /// <summary>
        /// Flips used this round, compared against Define.FLIP_ONCE_TIME.
        /// </summary>
        private int m_FlipNum;
        /// <summary>
        /// Cash and tokens won this round. They are handed to the reward panel and zeroed by
        /// ResetFlipParams.
        /// </summary>
        private float m_Cash;
        private int m_Token;
        /// <summary>
        /// Guards ShowAllReward so the reveal and the reward panel happen once per round.
        /// </summary>
        private bool m_HasShowAll;

        public bool HasShowHack
        {
            get { return m_HasShowHack; }
            set { m_HasShowHack = value; }
        }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Allocated only once and handed to every card for loading its resources.
            if (m_Loader == null)
            {
                m_Loader = ResLoader.Allocate("FlipGame");
            }
            m_TxtTokenCost.text = string.Format("{0} Coins", Define.FLIP_GAME_COST);
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnAdStart.onClick.AddListener(OnClickAdStart);
            m_BtnTokenStart.onClick.AddListener(OnClickTokenStart);

            m_Cards = new List<FlipCardPrefab>();
            // Nine clones make the grid that SyncCardPos lays out by list index.
            for (int i = 0; i < 9; i++)
            {
                GameObject card = GameObject.Instantiate(m_CardPrefeb.gameObject, transform, false);
                card.transform.localRotation = Quaternion.identity;
                FlipCardPrefab cardPrefab = card.GetComponent<FlipCardPrefab>();
                cardPrefab.Init(this, m_Loader);
                m_Cards.Add(cardPrefab);
            }
            // The template is hidden only after cloning, so the clones, copied while it was
            // active, stay visible.
            m_CardPrefeb.gameObject.SetActive(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Closing the lottery tag that carries this panel's uiID also closes this panel.
            this.RegisterEvent(EventID.OnLotteryTagClose, OnLotteryTagChange);

            // Reset comes first so UpdateFreeCount sees m_Started as false and shows a dash.
            ResetFlipParams();

            UpdateFreeCount();
            SyncCardPos(false);
            CheckButtonFree();

            OpenDependPanel(EngineUI.MaskPanel);
        }

        private void ResetFlipParams() 
        {
            EnableBtn(true);

            m_Started = false;
            m_CanFlip = false;
            m_HasPopAD = false;
            m_HasShowHack = false;
            m_FlipNum = 0;
            m_Cash = 0;
            m_Token = 0;
            m_HasShowAll = false;
        
            m_Cards.ForEach(p=>p.Ready = false);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void OnLotteryTagChange(int key, params object[] param)
        {
            if (null != param && param.Length > 0)
            {
                int id = int.Parse(param[0].ToString());
                if (id == this.uiID)
                {
                    OnClickClose();
                }
            }
        }

        protected override void OnPanelHideBegin()
        {
            base.OnPanelHideBegin();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void StartFlipGame() 
        {
            // m_Started is set before SyncCardPos so the label it refreshes shows the full
            // remaining count instead of a dash.
            m_Started = true;
            m_CanFlip = true;
            SyncCardPos(true);
        }

        private void UpdateFreeCount()
        {
            // Example: if FLIP_ONCE_TIME were 3 and one flip had been used, the label would read
            // 2.
            m_TxtOppos.text = m_Started ? (Define.FLIP_ONCE_TIME - m_FlipNum).ToString() : "-";
        }

        /// <summary>
        /// True only while flips remain and no flip is in progress; OnCardFlipStart clears
        /// m_CanFlip and OnCardFlipEnd sets it again.
        /// </summary>
        public bool CheckCanFlip() 
        {
            return m_FlipNum < Define.FLIP_ONCE_TIME && m_CanFlip;
        }

        public void OnCardFlipStart() 
        {
            // Counts the flip as soon as it starts and blocks other flips until OnCardFlipEnd.
            m_CanFlip = false;
            m_FlipNum++;
            UpdateFreeCount();
            AudioMgr.S.PlaySound("Effect_Cardspin");
        }

        public void AddFlipChance() 
        {
            AudioMgr.S.PlaySound("sfx_levelup");
            // Resetting the used count to 2 leaves FLIP_ONCE_TIME minus 2 extra flips. m_HasPopAD
            // stays true, so the next time the allowance runs out OnCardFlipEnd goes straight to
            // ShowAllReward.
            m_FlipNum = 2;
            UpdateFreeCount();
        }

        public void OnCardFlipEnd() 
        {
            m_CanFlip = true;
            // After the last allowed flip, the extra-flips popup is offered once, half a second
            // later, if a rewarded ad is ready. Otherwise every card is revealed.
            if (m_FlipNum >= Define.FLIP_ONCE_TIME) 
            {
                if (AdsMgr.S.GetAdInterface("Reward0").isAdReady && !m_HasPopAD)
                {
                    m_HasPopAD = true;
                    this.CallWithDelay(()=> 
                    {
                        UIMgr.S.OpenTopPanel(UIID.FlipVideoPopPanel, null, this);
                    }, 0.5f);
                }
                else if (!m_HasShowAll) 
                {
                    ShowAllReward();
                }
            }
        }

        private void SyncCardPos(bool startGame) 
        {
            if (startGame)
            {
                // Buttons stay locked for the whole round until ShowAllReward's delayed
                // ResetFlipParams unlocks them.
                EnableBtn(false);
                UpdateFreeCount();
                for (int i = 0; i < m_Cards.Count; ++i)
                {
                    FlipCardPrefab card = m_Cards[i];
                    // Weighted draw: a roll in the range 0 to SumRate(), exclusive of the top, is
                    // mapped by CalcReward to a reward id.
                    card.SetReward(TDFlipGameTable.CalcReward(RandomHelper.Range(0, TDFlipGameTable.SumRate())));
                    // Stops any stacking tween still running so it cannot pull the card back while
                    // it spreads out.
                    card.transform.DOKill();
                    // Grid slot from the index: for i = 5, x = (5 % 3 - 1) * 200 = 200 and y = (5
                    // / 3 - 1) * 240 = 0. Staggered delays make the last card start at 0.8 s and
                    // land at 1.1 s.
                    card.transform.DOLocalMove(new Vector3((i % 3 - 1) * 200, (i / 3 - 1) * 240, 0), 0.3f).SetDelay(i * 0.1f).OnComplete(() =>
                    {
                        AudioMgr.S.PlaySound("Effect_Cardplace");
                        // Ready is set only after the card has landed.
                        card.Ready = true;
                    });
                }
            }
            else 
            {
                for (int i = 0; i < m_Cards.Count; ++i) 
                {
                    m_Cards[i].transform.DOKill();
                    // Stacked pile with each card offset by 3 units diagonally, from -12 for the
                    // first card to 12 for the ninth.
                    m_Cards[i].transform.DOLocalMove(new Vector3(i * 3 - 12, i * 3 - 12, 0), 0.2f);
                }
            }
        }

        public void ShowAllReward(float dur = 2) 
        {
            // Reached from both OnCardFlipEnd and the popup's Continue button, so the flag keeps a
            // second call from revealing again.
            if (m_HasShowAll)
            {
                return;
            }
            m_HasShowAll = true;
            bool hasSetHack = false;
            foreach (var card in m_Cards)
            {
                if (!card.HasShow)
                {
                    card.SetDark(true);
                    int rand = RandomHelper.Range(0, 100);
                    // Any roll from 1 to 99 passes this test, so the first unrevealed card almost
                    // always gets a reward from lstHack.
                    if (rand > 0 && !hasSetHack)
                    {
                        hasSetHack = true;
                        // Cards that were not flipped get a fresh reward id only for display.
                        // GetReward is not called here, so the totals are unchanged.
                        card.SetReward(TDFlipGameTable.lstHack[RandomHelper.Range(0, TDFlipGameTable.lstHack.Count)].id);
                    }
                    else
                    {
                        card.SetReward(TDFlipGameTable.lstNormal[RandomHelper.Range(0, TDFlipGameTable.lstNormal.Count)].id);
                    }
                    card.ShowReward();
                }
            }
            this.CallWithDelay(() =>
            {
                // The totals are passed before ResetFlipParams zeroes them. The reset also clears
                // m_Started, so OnRestart's label shows a dash.
                UIMgr.S.OpenTopPanel(UIID.WheelRewardPanel, null, m_Token, m_Cash);
                ResetFlipParams();
                EventSystem.S.Send(EventID.OnTopInfoUpdate);
                OnRestart();
            }, dur);
        }

        /// <summary>
        /// 免费看广告，或者消耗次数
        /// </summary>
        private void OnClickAdStart() 
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // AddChance(-1) spends a stored free chance and reports whether one was available. A
            // free start skips the ad entirely.
            if (DataClassHandler<GameData>.data.wheelData.AddChance(-1))
            {
                DataAnalysisMgr.S.CustomEvent("FlipGame", "Chance");
                CheckButtonFree();
                RecordFlip();
                StartFlipGame();
            }
            else if (AdsMgr.S.GetAdInterface("Reward0").isAdReady) 
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("LevelReward").Show("FlipGameStart");
            }
            else 
            {
                FloatMessage.S.ShowMsg("Ads is not Ready.");
            }
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // The round starts only when the ad both showed and granted its reward.
            if (isShowSuccess && isRewardSuccess)
            {
                RecordFlip();
                StartFlipGame();
            }
        }

        private void RecordFlip() 
        {
            // Counts every round started, whichever way it was paid for.
            DataClassHandler<GameData>.data.recordData.flipCardToday += 1;
            DataClassHandler<GameData>.data.recordData.SetDataDirty();
        }

        private void CheckButtonFree() 
        {
            // With free chances left, the button shows the count in place of the ad icon.
            if (DataClassHandler<GameData>.data.wheelData.chance > 0)
            {
                m_TxtFree.text = string.Format("Free x{0}", DataClassHandler<GameData>.data.wheelData.chance);
                m_TxtFree.gameObject.SetActive(true);
                m_ImgAd.gameObject.SetActive(false);
            }
            else 
            {
                m_TxtFree.gameObject.SetActive(false);
                m_ImgAd.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 消耗代币
        /// </summary>
        private void OnClickTokenStart() 
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // AddGems with a negative amount deducts the cost. When it reports failure, nothing
            // starts.
            if (PlayerInfoMgr.AddGems(-Define.FLIP_GAME_COST))
            {
                DataAnalysisMgr.S.CustomEvent("FlipGame", "Token");
                RecordFlip();
                StartFlipGame();
                EventSystem.S.Send(EventID.OnTopInfoUpdate);
            }
        }

        private void OnRestart() 
        {
            // Cards are reset and stacked again, ready for the next paid start.
            UpdateFreeCount();
            foreach (var card in m_Cards) 
            {
                card.Reset();
            }

            SyncCardPos(false);
        }

        public void GetReward(TDFlipGame conf) 
        {
            // Type 0 adds num as cash. Any other type converts num to tokens at the token rate,
            // truncated by the int cast (10 at rate 1.25 gives 12), then adds whatever SyncToken
            // returns.
            if (conf.type == 0) 
            {
                m_Cash += conf.num;
            }
            else 
            {
                var num = (int)(conf.num * PlayerInfoMgr.GetTokenRate());
                num = PlayerInfoMgr.SyncToken(num);
                m_Token += num;
            }
        }

        private void OnClickClose() 
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            // The gameplay banner comes back only when a level is in progress.
            if (GameplayMgr.S.isPlaying)
            {
                AdsMgr.S.ShowBannerAd("GamingBanner");
            }
        }

        private void EnableBtn(bool enable) 
        {
            // The gem button also needs enough gems, so it can stay disabled even when enable is
            // true.
            m_BtnTokenStart.interactable = enable && PlayerInfoMgr.playerGems >= Define.FLIP_GAME_COST;
            m_BtnAdStart.interactable = enable;
            m_BtnClose.interactable = enable;

            EventSystem.S.Send(EventID.OnBottomToggleLock, enable);
        }
    }
}
