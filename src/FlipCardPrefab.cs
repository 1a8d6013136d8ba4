/*
 * Drives one face-down reward card in the flip game. Init binds the card to its panel, turns both
 * faces to the hidden pose and rolls a weighted reward. A click, allowed only when the panel
 * permits a flip and Ready is set, hands the reward to the panel and plays the flip. The flip
 * turns the back face edge-on and the reward face into view; Reset plays the turns backward.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class FlipCardPrefab : MonoBehaviour
    {
        [SerializeField] private Button m_BtnBg;
        [SerializeField] private Transform m_RewardRoot;
        [SerializeField] private Transform m_BgRoot;
        [SerializeField] private Image m_ImgReward;
        [SerializeField] private Text m_TxtReward;
        [SerializeField] private GameObject m_GoDark;

        /// <summary>
        /// True from the start of a flip until Reset finishes turning the card back.
        /// </summary>
        private bool m_HasShow = false;
        public bool HasShow
        {
            get { return m_HasShow; }
            set { m_HasShow = value; }
        }

        /// <summary>
        /// Set only by callers; clicks are ignored while it is false.
        /// </summary>
        private bool m_Ready;
        public bool Ready
        {
            get { return m_Ready; }
            set { m_Ready = value; }
        }

        private FlipGamePanel m_Panel;
        private ResLoader m_Loader;

        /// <summary>
        /// Row picked by the last SetReward; null until Init or SetReward runs.
        /// </summary>
        private TDFlipGame m_Data = null;

        // Use this for initialization
        void Start ()
        {
            m_BtnBg.onClick.AddListener(OnClickBg);
        }
        
        public void Init(FlipGamePanel panel, ResLoader loader)
        {
            m_Panel = panel;
            m_Loader = loader;
            m_HasShow = false;
            m_BtnBg.interactable = true;
            m_BgRoot.localRotation = Quaternion.identity;
            // The reward face starts at -90 degrees about Y, edge-on and unseen; ShowReward turns
            // it to 0.
            m_RewardRoot.localRotation = Quaternion.Euler(0, -90, 0);

            // Rolls within the summed table rates, and CalcReward turns the roll into a row index.
            int random = Ixberex.RandomHelper.Range(0, TDFlipGameTable.SumRate());

            int index = TDFlipGameTable.CalcReward(random);

            SetReward(index);

            SetDark(false);
        }

        private void OnClickBg()
        {
            if (m_Panel.CheckCanFlip() && m_Ready)
            {
                // Below 8 cash, a row for the played day may replace the roll, at most once per
                // panel. It is used only when the reward index it gives for today's flips is
                // above 0.
                if (PlayerInfoMgr.playerCashs < 8)
                {
                    TDAsdt asdt = TDAsdtTable.GetData(DataClassHandler<GameData>.data.playedDays);
                    if (asdt != null && !m_Panel.HasShowHack)
                    {
                        m_Panel.HasShowHack = true;
                        int rewardIndex = asdt.GetFlopRewardByCount(DataClassHandler<GameData>.data.recordData.flipCardToday);
                        if (rewardIndex > 0)
                        {
                            SetReward(rewardIndex);
                        }
                    }
                }
                // The reward goes to the panel before the flip plays, so a row swapped in above is
                // the one granted.
                if (m_Data != null)
                {
                    m_Panel.GetReward(m_Data);
                }

                m_Panel.OnCardFlipStart();
                // Blocks further clicks until Reset turns the button back on.
                m_BtnBg.interactable = false;
                ShowReward();
            }
        }

        public void SetReward(int index)
        {
            m_Data = TDFlipGameTable.GetData(index);
            // Token rewards are scaled by the token rate and truncated, so num 50 at rate 1.5
            // gives 75 before SyncToken. Other types show num as dollars.
            if (m_Data.type == (int)EResourceType.Token)
            {
                int token = (int) (m_Data.num * PlayerInfoMgr.GetTokenRate());
                token = PlayerInfoMgr.SyncToken(token);
                m_TxtReward.text = string.Format("x {0}", token.ToString());
            }
            else
            {
                m_TxtReward.text = string.Format("${0}", m_Data.num.ToString());
            }
            m_ImgReward.sprite = m_Panel.FindSprite(m_Data.icon);
            m_ImgReward.SetNativeSize();
        }

        public void ShowReward()
        {
            m_HasShow = true;
            float dur = 0.3f;
            m_BgRoot.DORotate(new Vector3(0, 90, 0), dur, RotateMode.Fast);
            // The reward face turns in twice the back face's time, 0.6 seconds, and OnCardFlipEnd
            // fires only after that slower turn.
            m_RewardRoot.DORotate(new Vector3(0, 0, 0), dur*2f, RotateMode.Fast).OnComplete(delegate ()
            {
                m_Panel.OnCardFlipEnd();
            });
        }

        public void Reset()
        {
            SetDark(false);
            float dur = 0.3f;
            m_BgRoot.DORotate(new Vector3(0, 0, 0), dur, RotateMode.Fast);
            // The button and HasShow come back only once the reward face has turned away, so the
            // card can't be clicked mid-turn.
            m_RewardRoot.DORotate(new Vector3(0, -90, 0), dur * 2f, RotateMode.Fast).OnComplete(delegate ()
            {
                m_BtnBg.interactable = true;
                m_HasShow = false;
            });
        }

        public void SetDark(bool isDark)
        {
            m_GoDark.SetActive(isDark);
        }
        private void OnDestroy()
        {
            m_BtnBg.onClick.RemoveAllListeners();
        }
    }
}
