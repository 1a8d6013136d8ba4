/*
 * RedeemPanel clones m_ObjBase once per TDCardsTable row at UI init and keeps the CardPrefab
 * components. On each open it refreshes the player info and lets every card re-check whether the
 * player's gems cover its cost. A card's OK button opens a waiting panel and logs an analytics
 * event, prompting a Facebook login first when the player is not logged in. A card's show button
 * opens ShowCardDesPanel with the card id. Closing hides the panel with animation, then closes it
 * and re-shows the bottom info.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CardPrefab : UListItemView
    {
        [SerializeField]
        private Image m_ImgCard;
        [SerializeField]
        private Text m_TxtCost;
        [SerializeField]
        private Button m_BtnOK;
        [SerializeField]
        private Button m_BtnShowCard;
        [SerializeField]
        private Image m_ImgBtnTarget;

        private int m_Need;
        private int m_CardId;

        public void Init(TDCards tdCard, RedeemPanel panel)
        {
            m_ImgCard.sprite = panel.FindSprite(tdCard.icon);
            m_CardId = tdCard.id;
            // Without a cost string the card effectively cannot be afforded. int.TryParse writes 0
            // on failure, so a non-numeric cost becomes 0.
            m_Need = 100000000;
            if (!string.IsNullOrEmpty(tdCard.needTikcets))
            {
                int.TryParse(tdCard.needTikcets, out m_Need);
            }
            // N0 adds group separators; for example, 25000 shows as "25,000" in cultures that
            // group with commas.
            m_TxtCost.text = string.Format("{0:N0}", m_Need);
            m_BtnOK.onClick.AddListener(OnClickOK);
            // Starts disabled; RedeemPanel's open step calls OnOpen to enable it.
            m_BtnOK.interactable = false;
            m_ImgBtnTarget.raycastTarget = false;
            m_BtnShowCard.onClick.AddListener(()=> 
            {
                UIMgr.S.OpenTopPanel<UIID>(UIID.ShowCardDesPanel,null,m_CardId);
            });
        }

        public void OnOpen()
        {
            // The button and its raycast target use the same test. Example: 24,999 gems against a
            // cost of 25,000 leaves both off.
            m_BtnOK.interactable = DataClassHandler<GameData>.data.GetGems() >= m_Need;
            m_ImgBtnTarget.raycastTarget = DataClassHandler<GameData>.data.GetGems() >= m_Need;
        }

        private void OnClickOK()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            // Both branches open the waiting panel. Logged-in players log an event with their gem
            // count; others get the login prompt and a different event.
            if (FacebookSocialAdapter.S.isLoggedIn)
            {
                UIMgr.S.OpenTopPanel<UIID>(UIID.NetWaitingPanel);
                DataAnalysisMgr.S.CustomEvent("Redeem", PlayerInfoMgr.playerGems.ToString());
            }
            else
            {
                UIMgr.S.OpenTopPanel<UIID>(UIID.NetWaitingPanel);
                FacebookSocialAdapter.S.PromptForLogin();
                DataAnalysisMgr.S.CustomEvent("RedeemLogin", "Card");
            }            
        }
    }

    public class RedeemPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private GameObject m_ObjBase;
        [SerializeField]
        private Transform m_TransParent;

        private List<CardPrefab> m_Cards;

        private bool m_IsLoaded;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
            // Cards are built once here, not per open; the null check in OnPanelOpen covers an
            // open before this has run.
            InitCards();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            FacebookSocialAdapter.S.RefreshSelfPlayerInfo();
            RegisterEvent(EventID.OnTopBack, OnTopBack);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel, -1, null);
            if (m_Cards != null)
            {
                m_Cards.ForEach((CardPrefab p) => 
                {
                    p.OnOpen();
                });
            }
        }

        private void OnTopBack(int key, params object[] param)
        {
            if (param != null && param.Length > 0)
            {
                // The event's first parameter carries a panel id; only a match with this panel's
                // uiID closes it.
                int id = int.Parse(param[0].ToString());

                if (id == uiID)
                {
                    OnClickClose();
                }
            }
        }
        private void InitCards()
        {
            m_Cards = new List<CardPrefab>();
            for (int i = 0; i < TDCardsTable.dataList.Count; i++)
            {
                GameObject obj = GameObject.Instantiate(m_ObjBase);
                obj.transform.SetParent(m_TransParent);
                obj.transform.localPosition = Vector3.zero;
                // Local position and scale are reset after parenting, so each clone sits at the
                // parent's origin at unit scale.
                obj.transform.localScale = Vector3.one;
                CardPrefab card = obj.GetComponent<CardPrefab>();
                card.Init(TDCardsTable.dataList[i], this);
                m_Cards.Add(card);
            }
        }

        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            // Sent after closing so the bottom info reappears.
            EventSystem.S.Send(EventID.OnBottomInfoShow, true);
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
