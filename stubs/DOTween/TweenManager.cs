// Stand-in for DOTween's tween manager: keeps the playing tweens and advances them after each frame's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> s_Active = new List<Tween>();

        static TweenManager()
        {
            Engine.onAfterUpdate += Update;
            Engine.onReset += Clear;
        }

        internal static void Add(Tween t)
        {
            s_Active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            s_Active.Remove(t);
        }

        /// <summary>
        /// Kills the playing tweens whose target is the given one.
        /// </summary>
        internal static void Kill(object target)
        {
            foreach (Tween t in s_Active)
            {
                if (ReferenceEquals(t.target, target))
                {
                    t.m_IsActive = false;
                }
            }
            s_Active.RemoveAll(t => !t.m_IsActive);
        }

        /// <summary>
        /// In safe mode (DOTween's default) an error in a tween or its callbacks kills that tween and is reported to the engine.
        /// </summary>
        private static void Update(float dt)
        {
            foreach (Tween t in s_Active.ToArray())
            {
                if (t.m_IsActive)
                {
                    try
                    {
                        t.Update(dt);
                    }
                    catch (Exception e)
                    {
                        t.m_IsActive = false;
                        Debug.LogException(e);
                    }
                }
            }
            s_Active.RemoveAll(t => !t.m_IsActive);
        }

        private static void Clear()
        {
            foreach (Tween t in s_Active)
            {
                t.m_IsActive = false;
            }
            s_Active.Clear();
            DOTween.defaultEaseType = Ease.OutQuad;
        }
    }
}
