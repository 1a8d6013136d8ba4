/*
 * Top bar with gem and cash totals and redeem and withdraw buttons. OnInit must run first: it
 * wires the buttons and stores the panel that OnOpen uses to subscribe to cash and gem events.
 * Those events and UpdateStats redraw both totals from saved game data.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class TopStatsGroup : MonoBehaviour
    {
        [SerializeField] private Button m_BtnRedeem;
        [SerializeField] private Button m_BtnWithdraw;
        [SerializeField] private Text m_TxtCashes;
        [SerializeField] private Text m_TxtGems;
        private AbstractPanel m_Panel;

        public void OnInit(AbstractPanel panel)
        {
            m_BtnRedeem.onClick.AddListener(OnClickRedeem);
            m_BtnWithdraw.onClick.AddListener(OnClickWithDraw);
            m_Panel = panel;
            // As the last sibling, the withdraw button draws over the others in its parent.
            m_BtnWithdraw.transform.SetAsLastSibling();
        }

        public void OnOpen()
        {
            m_Panel.RegisterEvent(EventID.OnCashAdd, UpdateCoins);
            m_Panel.RegisterEvent(EventID.OnGemAdd, UpdateCoins);

            // Shows the totals at once instead of waiting for the first event; the arguments are
            // ignored.
            UpdateCoins(0, null);
        }

        public void OnClose()
        {

        }

        public void UpdateStats()
        {
            UpdateCoins(0, null);
        }

        private void UpdateCoins(int key, params object[] param)
        {
            m_TxtGems.text = DataClassHandler<GameData>.data.GetGems().ToString();
            m_TxtCashes.text = DataClassHandler<GameData>.data.GetCashs().ToString();
        }

        private void OnClickRedeem()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            UIMgr.S.OpenTopPanel(UIID.TopPanel);
            EventSystem.S.Send(EventID.OnTopLottery, true);
        }

        private void OnClickWithDraw()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // Below 10 cash the redeem-cash panel opens, otherwise the wait panel does. The
            // analytics event is sent either way.
            if (PlayerInfoMgr.playerCashs < 10f)
            {
                UIMgr.S.OpenTopPanel(UIID.RedeemCashPanel);
            }
            else
            {
                UIMgr.S.OpenTopPanel(UIID.NetWaitingPanel);
            }
            DataAnalysisMgr.S.CustomEvent("Withdraw", PlayerInfoMgr.playerCashs.ToString());
        }
    }
}
