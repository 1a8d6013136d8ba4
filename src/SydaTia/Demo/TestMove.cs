/*
 * Demo slingshot for a Rigidbody driven by the mouse. Pressing records the touch point, dragging
 * turns the drag into a flat impulse and draws an aim line, and releasing plays the fire animation
 * and applies the impulse. Once the body has flown over half a second and nearly stopped, a reset
 * to the start is queued; R resets at once. With bCapY set, the body never rises above its
 * starting height.
 */
using UnityEngine;
using Ixberex;
using SydaTia.Game;
using System;

namespace SydaTia.Demo
{
    public class TestMove : MonoBehaviour
    {
        public Animation m_Anim;

        public Rigidbody rigidbody;

        public float _slingPower = 200f;

        public LineRenderer line;

        private Vector3 _touchPoint;

        private Vector3 _impulse;

        private Vector3 _initPos;

        private bool _bFired = false;

        private float _fRunTime;

        public bool bCapY = true;


        void Start()
        {
            _initPos = transform.position;
            line.gameObject.SetActive(false);
            _bFired = false;
        }

        void Update()
        {
            // Check mouse controlling ball.
            if (Input.GetMouseButtonDown(0))
            {
                _touchPoint = Input.mousePosition;
            }
            else if (Input.GetMouseButton(0))
            {
                // Each held frame recomputes from the original touch point, not from the previous
                // frame.
                UpdateImpulse(Input.mousePosition);
                UpdateTrajectory();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                m_Anim.Play("anim_fire");
                _bFired = true;
                _fRunTime = 0;
                line.gameObject.SetActive(false);
                // Leaving kinematic mode before AddForce lets the impulse move the body.
                rigidbody.isKinematic = false;
                rigidbody.AddForce(_impulse, ForceMode.Impulse);
                _impulse = Vector3.zero;
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                Reset();
            }

            if (_bFired)
            {
                // Speed is tested only after 0.5 s of flight, so the just-released body is not
                // judged to be at rest.
                if (_fRunTime > 0.5f)
                {
                    if (rigidbody.velocity.magnitude <= 0.01f)
                    {
                        // Cleared at once so one delayed reset is queued, not one every frame
                        // while the ball rests.
                        _bFired = false;
                        this.CallWithDelay(() =>
                        {
                            Reset();
                        }, 0.5f);
                    }
                }
            }

            // Keeps counting even when not fired; Reset and each release set it back to zero.
            _fRunTime += Time.deltaTime;
        }

        void FixedUpdate()
        {
            if (bCapY)
            {
                Vector3 vel = rigidbody.velocity;
                // Upward velocity is cut to zero, so the body can fall or slide but not climb.
                vel.y = Mathf.Min(0, vel.y);
                rigidbody.velocity = vel;
            }
        }

        void LateUpdate()
        {
            if (bCapY)
            {
                Vector3 pos = transform.position;
                // Clamps the height to the start height after physics has run.
                pos.y = Mathf.Min(pos.y, _initPos.y);
                transform.position = pos;
            }
        }

        private void UpdateImpulse(Vector3 pos)
        {
            // The drag is reversed, as with a slingshot: pulling down aims toward +z.
            Vector3 speed = _touchPoint - pos;
            speed.x /= Screen.width * 0.35f;
            // Dividing by 35% of the screen makes a drag of that length full power. On a
            // 2000-pixel-tall screen a 350-pixel pull gives 0.5, and with _slingPower 200 the
            // impulse is 100 along z; longer drags are clamped to 1.
            speed.y /= Screen.height * 0.35f;
            speed.z = 0;

            if (speed.magnitude > 1) {
                speed.Normalize();
            }

            speed *= _slingPower;
            // Screen y maps to world z, so the impulse stays in the ground plane.
            this._impulse = new Vector3(speed.x, 0, speed.y);
        }

        void UpdateTrajectory()
        {
            line.gameObject.SetActive(true);

            if (line != null)
            {
                // Dividing by _slingPower recovers the clamped drag vector, so the line reaches at
                // most 8 units.
                Vector3 speed = _impulse / _slingPower;
                line.SetPosition(0, transform.position + Vector3.forward * 0.1f);
                line.SetPosition(1, transform.position + speed * 8f - Vector3.forward * 0.1f);
            }

            if (_impulse.sqrMagnitude > 1)
            {
                // Turns the model's parent to face away from the impulse, but only once the
                // impulse is past magnitude 1.
                m_Anim.transform.parent.LookAtXZ(-1f * _impulse);
            }
        }

        public void Reset()
        {
            rigidbody.isKinematic = true;

            _bFired = false;
            _fRunTime = 0;
            transform.position = _initPos;
            transform.localEulerAngles = Vector3.zero;
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
            // Only rotation about Y stays free.
            rigidbody.constraints =
                RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        }
    }
}
