/*
 * Plays simple looping motions on a transform. MoveObject records the local position, rotation and
 * scale when it is enabled. Each frame it runs every MoveMoments entry in array order against that
 * baseline. An entry offsets position, spins, swings rotation or pulses scale, using a sine of
 * Time.time per axis, optionally around a pivot transform. An entry that resets the pose overrides
 * what earlier entries did that frame.
 */
using UnityEngine;

namespace SydaTia.Game
{
    [System.Serializable]
    public class MoveMoments
    {
        public enum Type
        {
            Translation,
            Rotation,
            Yoyo,
            Scaling
        }
        /// <summary>
        /// Selects which branch of Update runs for this entry.
        /// </summary>
        public Type type;

        [Header("振幅")]
        public Vector3 amplitude;

        [Header("频率")]
        public Vector3 frequency;

        [Header("中心")]
        public Transform pivot;

        public void Update(Transform transform, Vector3 initialLocalPosition, Quaternion initialLocalRotation, Vector3 initialLocalScale)
        {
            //如果移动对象不是父物体而是同级物体，可以获取父物体的坐标，直接加要移动物体的坐标，来获取世界坐标
            Vector3 rotatePos = initialLocalPosition;
            if (transform.parent != null)
            {
                rotatePos = transform.parent.position + initialLocalPosition;
            }
            // A pivot overrides the center derived from the parent.
            if (pivot != null)
            {
                rotatePos = pivot.transform.position;
            }

            switch (type)
            {
                case Type.Translation:
                    // An axis with zero frequency or zero amplitude is left alone. Example:
                    // amplitude.y 0.5 with frequency.y 2 keeps y within the initial value ± 0.5.
                    if (frequency.x != 0 && amplitude.x != 0)
                    {
                        var pos = transform.localPosition;
                        pos.x = initialLocalPosition.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                        transform.localPosition = pos;
                    }
                    if (frequency.y != 0 && amplitude.y != 0)
                    {
                        var pos = transform.localPosition;
                        pos.y = initialLocalPosition.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                        transform.localPosition = pos;
                    }
                    if (frequency.z != 0 && amplitude.z != 0)
                    {
                        var pos = transform.localPosition;
                        pos.z = initialLocalPosition.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                        transform.localPosition = pos;
                    }
                    break;

                case Type.Rotation:
                    if (pivot == null)
                    {
                        // Without a pivot, amplitude is applied as a continuous spin per second;
                        // Rotate works in local space by default.
                        transform.Rotate(amplitude * Time.deltaTime);
                    }
                    else
                    {
                        // Around a pivot, the spin uses world axes through the pivot position and
                        // builds up frame by frame.
                        transform.RotateAround(rotatePos, Vector3.right, amplitude.x * Time.deltaTime);
                        transform.RotateAround(rotatePos, Vector3.up, amplitude.y * Time.deltaTime);
                        transform.RotateAround(rotatePos, Vector3.forward, amplitude.z * Time.deltaTime);
                    }
                    break;

                case Type.Yoyo:
                    if (pivot == null)
                    {
                        if (frequency.x != 0 && amplitude.x != 0)
                        {
                            var rot = transform.localRotation.eulerAngles;
                            // Swings the Euler angle around its initial value; each axis reads
                            // back the rotation the previous axis wrote.
                            rot.x = initialLocalRotation.eulerAngles.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                            transform.localRotation = Quaternion.Euler(rot);
                        }
                        if (frequency.y != 0 && amplitude.y != 0)
                        {
                            var rot = transform.localRotation.eulerAngles;
                            rot.y = initialLocalRotation.eulerAngles.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                            transform.localRotation = Quaternion.Euler(rot);
                        }
                        if (frequency.z != 0 && amplitude.z != 0)
                        {
                            var rot = transform.localRotation.eulerAngles;
                            rot.z = initialLocalRotation.eulerAngles.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                            transform.localRotation = Quaternion.Euler(rot);
                        }
                    }
                    else
                    {
                        // RotateAround changes the transform cumulatively, so the pose is first
                        // restored to the baseline. The sine then gives this frame's absolute
                        // swing angle instead of adding to the last one.
                        transform.localRotation = initialLocalRotation;
                        transform.localPosition = initialLocalPosition;

                        transform.RotateAround(rotatePos, Vector3.right, Mathf.Sin(Time.time * frequency.x) * amplitude.x);
                        transform.RotateAround(rotatePos, Vector3.up, Mathf.Sin(Time.time * frequency.y) * amplitude.y);
                        transform.RotateAround(rotatePos, Vector3.forward, Mathf.Sin(Time.time * frequency.z) * amplitude.z);
                    }
                    break;
                case Type.Scaling:
                    // Every axis is written with no zero check, and zero amplitude keeps that axis
                    // at its initial scale. Example: an initial scale of 1 with amplitude 0.2
                    // moves between 0.8 and 1.2.
                    Vector3 scale = initialLocalScale;
                    scale.x = initialLocalScale.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                    scale.y = initialLocalScale.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                    scale.z = initialLocalScale.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                    transform.localScale = scale;
                    break;
                default:
                    break;
            }
        }
    }


    public class MoveObject : MonoBehaviour
    {
        [SerializeField]
        private MoveMoments[] m_MoveMents;
        private Vector3 m_LocalPos;
        private Quaternion m_LocalRotation;
        private Vector3 m_LocalScale;

        // Use this for initialization
        void Start()
        {

        }

        private void OnEnable()
        {
            // The baseline is taken on every enable, so the pose at re-enable becomes the new
            // center of motion.
            m_LocalPos      = this.transform.localPosition;
            m_LocalRotation = this.transform.localRotation;
            m_LocalScale    = this.transform.localScale;
        }

        // Update is called once per frame
        void Update()
        {
            if (m_MoveMents != null)
            {
                for (int i = 0; i < m_MoveMents.Length; i++)
                {
                    m_MoveMents[i].Update(this.transform, m_LocalPos, m_LocalRotation, m_LocalScale);
                }
            }
        }
    }
}
