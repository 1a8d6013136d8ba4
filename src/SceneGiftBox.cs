/*
 * A gift box placed in the scene. On Start it settles its reward (the last box draws one at
 * runtime) and shows a sprite and the reward number. When a LongLevelBall enters its trigger, it
 * plays hit feedback if a game is playing and queues the reward through MessageCell. A cash reward
 * also sends OnGiftBoxInit with m_ShowCashPos, which LongLevelBall uses to move its cannon.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class SceneGiftBox : MonoBehaviour
    {
        [SerializeField]
        private int m_ID;

        [SerializeField]
        private SpriteRenderer m_Img;
        [SerializeField]
        private RewardInfo m_RewardInfo;
        [SerializeField]
        private bool m_IsLastOne;

        [SerializeField]
        private TextMesh m_TextMedsh;

        [SerializeField]
        private Vector3 m_ShowCashPos;
        [SerializeField]
        private GameObject m_CoinMesh, m_CashMesh;

        #region System

        private void Start()
        {
            // Only the last box draws its reward at runtime: once GameData reports 8 or more cash,
            // a fixed 2000-coin reward replaces the random pick. Only this box toggles the cash or
            // coin mesh.
            if (m_IsLastOne)
            {
                if (DataClassHandler<GameData>.data.GetCashs() >= 8)
                {
                    m_RewardInfo = new RewardInfo();
                    m_RewardInfo.rewardNum = 2000;
                    m_RewardInfo.rewardType = RewardInfo.RewardType.Coins;
                }
                else
                {
                    m_RewardInfo = DataClassHandler<GameData>.data.giftsLevelData.GetRandomRewardInfo();
                }

                bool isCash = m_RewardInfo.rewardType == RewardInfo.RewardType.Cash;
                m_CashMesh.SetActive(isCash);
                m_CoinMesh.SetActive(!isCash);
            }

            // Reward types other than Coins and Cash leave the sprite unchanged.
            switch (m_RewardInfo.rewardType)
            {
                case RewardInfo.RewardType.Coins:
                    m_Img.sprite = WorldUIPanel.S.FindSprite("w_4");
                    break;
                case RewardInfo.RewardType.Cash:
                    m_Img.sprite = WorldUIPanel.S.FindSprite("c_7");
                    TSingleton<EventSystem>.S.Send(EventID.OnGiftBoxInit, m_ShowCashPos);
                    break;
            }

            m_TextMedsh.text = m_RewardInfo.rewardNum.ToString();
        }

        private void OnTriggerEnter(Collider other)
        {
            var ball = other.GetComponent<LongLevelBall>();
            if (ball != null)
            {
                if (TMonoSingleton<GameplayMgr>.S.isPlaying)
                {
                    TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position);
                    GameExtensions.DoBuzz();
                    TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Hardwall");
                    TMonoSingleton<EffectControl>.S.PlayWordEffect("deng", transform.position);
                }

                MessageCell.Allocate().SetRewardInfo(m_RewardInfo);
                // Collected: the box takes no further touch.
                GetComponent<Collider>().enabled = false;
            }
            m_Img.gameObject.SetActive(false);
        }

        #endregion

    }
}
