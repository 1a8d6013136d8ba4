/*
 * Holds a level's serialized ball and hole positions, a flight flag and a guide wall, and can push
 * the stored positions back onto scene objects. TicketHandler opens the wheel reward panel with
 * the raw amount.
 */
using UnityEngine;
using Ixberex;




namespace SydaTia.Game
{
    public class LevelMonoRecorder : MonoBehaviour
    {

        /********ball********/
        [SerializeField]
        Vector3 m_BallPos;

        [SerializeField]
        Vector3 m_HolePos;

        public Vector3 ballInitPos { get { return m_BallPos; } }
        public Vector3 holeInitPos { get { return m_HolePos; } }

        [SerializeField]
        bool m_CanFly;
        /********Guidance wall********/


        [SerializeField]
        WallBase m_GuideWall;

        public WallBase guideWall { get { return m_GuideWall; } }


        public bool canBallFly { get { return m_CanFly; } set { m_CanFly = value; } }

        /********Speical function********/
        public void UpdatePos(Vector3 ballPos, Vector3 holePos)
        {
            m_BallPos = ballPos;
            m_HolePos = holePos;
        }

        public void ResetAllPosInfo()
        {
            // Objects named Role and Ground must exist, because the results are used without a
            // check.
            GameObject ball = GameObject.Find("Role");
            GameObject hole = GameObject.Find("Ground");

            ball.transform.position = m_BallPos;
            hole.transform.position = m_HolePos;


        }

    }

    public class TicketHandler : IBaseHandler
    {
        public void handler(int amount, params object[] param)
        {
            // Unlike DollarHandler, this passes amount unscaled.
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.WheelRewardPanel, null, amount);
        }
    }
}
