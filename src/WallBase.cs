/*
 * A wall that flashes on collision and may kill or boost the ball. OnEnable picks a colour scheme
 * from its flags, with hit-death checked first and then a bounce ratio above 1. Update fades the
 * material from the hit colour back to the origin colour as m_Timer counts down. While physics
 * simulates automatically, a collision restarts the flash and plays feedback during play, and a
 * death wall resets an unlocked ball at the cost of a life. Bounce walls add extra impulse, and
 * each hit adds a spin.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class WallBase : MonoBehaviour
    {
        [SerializeField]
        protected bool m_HitDeath;
        protected float m_Timer;

        /// <summary>
        /// Values above 1 push back (ratio - 1) times the collision impulse, so 1.5 adds half
        /// again; 1 gives a plain wall.
        /// </summary>
        [SerializeField, Range(1, 3)]
        private float m_BounceMultiRatio = 1;

        [SerializeField]
        protected Color m_ColorOrigin = Color.white;
        [SerializeField]
        protected Color m_ColorHit = new Color(0.5f, 0.6f, 1f, 1);
        [SerializeField]
        private float m_FadeDuration = 1.3f;

        private Material m_WallMat;

        public bool HitDeath { get { return m_HitDeath; } }
        public bool BounceWall { get { return m_BounceMultiRatio > 1; } }

        public bool MoveObject { get { return GetComponent<MoveObject>() != null; } }

        private void OnEnable()
        {
            // These setters replace the inspector colours, and SetNormal and SetGreenColor also
            // clear the death flag.
            if (m_HitDeath)
                SetRedColor();
            else if (m_BounceMultiRatio > 1)
                SetGreenColor();
            else
                SetNormal();
        }


        private void Start()
        {
            // Reading .material gives this renderer its own material instance, so colour changes
            // touch only this wall.
            m_WallMat = GetComponent<MeshRenderer>().material;
            m_Timer = 0;
            UpdateColor();
        }

        void UpdateColor()
        {
            // With duration 1.3, a timer of 1.3 shows the hit colour, 0.65 shows halfway, and 0
            // shows the origin colour.
            m_WallMat.color = Color.Lerp(m_ColorOrigin, m_ColorHit, m_Timer / m_FadeDuration);
        }

        private void Update()
        {
            UpdateColor();

            m_Timer = Mathf.Max(0, m_Timer - Time.deltaTime);
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (Physics.autoSimulation)
            {
                m_Timer = 1.3f;
                // The feedback point is midway between the other object's position and the first
                // contact point.
                var pos = (collision.transform.position + collision.contacts[0].point) / 2;

                if (TMonoSingleton<GameplayMgr>.S.isPlaying)
                {
                    TMonoSingleton<EffectControl>.S.PlayHitEffect(pos);
                    GameExtensions.DoBuzz();
                    CheckSound(pos);
                }

                if (m_HitDeath)
                {
                    var ball = collision.gameObject.GetComponent<BallBase>();
                    if (ball != null && !ball.CtrlLock)
                    {
                        ball.Reset(true);
                    }
                }
            }

            // This runs outside the autoSimulation check, so the boost applies even when physics
            // is stepped manually.
            if (m_BounceMultiRatio > 1)
            {
                collision.rigidbody.AddForce(collision.impulse * (m_BounceMultiRatio - 1), ForceMode.Impulse);
            }

            OnSomeThingHit(collision);
        }

        public virtual void OnSomeThingHit(Collision collision)
        {
            if (collision.rigidbody != null)
            {
                // The spin sign depends only on which side of x = 0 the other object sits: x 2
                // gives +23.5 around up, while x -2 or exactly 0 gives -23.5.
                var dir = collision.transform.position.x > 0 ? 47 : -47;
                collision.rigidbody.AddTorque(Vector3.up * dir * 0.5f, ForceMode.Impulse);
            }
        }

        private void CheckSound(Vector3 pos)
        {
            // Death walls only show a word effect; other walls pick the sound and word by bounce
            // ratio.
            if (!m_HitDeath)
            {
                if (m_BounceMultiRatio <= 1)
                {
                    TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Hardwall");
                    TMonoSingleton<EffectControl>.S.PlayWordEffect("deng", pos);
                }
                else
                {
                    TMonoSingleton<AudioMgr>.S.PlaySound("sfx_hitwall");
                    TMonoSingleton<EffectControl>.S.PlayWordEffect("dong", pos);
                }
            }
            else
            {
                TMonoSingleton<EffectControl>.S.PlayWordEffect("bam", pos);
            }
        }

        public void SetNormal()
        {
            m_ColorOrigin = Helper.String2ColorHex("B4B2A1FF");
            m_ColorHit = Helper.String2ColorHex("86B467FF");
            m_HitDeath = false;
        }

        public void SetRedColor()
        {
            m_ColorOrigin = Helper.String2ColorHex("FF3A3AFF");
            m_ColorHit = Helper.String2ColorHex("A15A24FF");
            m_HitDeath = true;
        }

        public void SetGreenColor()
        {
            m_ColorOrigin = Helper.String2ColorHex("00D5FFFF");
            m_ColorHit = Helper.String2ColorHex("51585EFF");
            m_HitDeath = false;
        }
    }
}
