/*
 * Exposes inner and outer radius, centripetal strength and gravity scale as public fields that
 * Unity serializes for editing.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class CentripetalChecker : MonoBehaviour
    {
        private Rigidbody m_Mover;

        public float fRadiusIn = 0.8f;
        public float fRadiusOut = 1.3f;
        public float fCenStrength = 30;
        public float fGravScale = 10;

        void FixedUpdate()
        {
        }
    }
}
