/*
 * Plays the feedback for a shot: a sound, the fire animation started after stopping all others,
 * and the muzzle particles with a word effect one unit above them. A missing animation or particle
 * system is skipped.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class CannonBase : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem m_PSFire;
        [SerializeField]
        private Animation m_Anim;

        public void Fire()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Shoot");

            if (m_Anim != null)
                m_Anim.Play("anim_fire", PlayMode.StopAll);

            if (m_PSFire != null)
            {
                m_PSFire.Play();
                TMonoSingleton<EffectControl>.S.PlayWordEffect("pow", m_PSFire.transform.position + Vector3.up);
            }
        }
    }
}
