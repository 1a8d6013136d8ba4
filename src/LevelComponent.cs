/*
 * Base for level components: every lifecycle hook from init to clean is an empty virtual, so a
 * subclass overrides only the stages it uses.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelComponent
    {
        protected Ixberex.ResLoader m_Loader;

        public virtual void OnLevelInit() { }

        public virtual void OnLevelStart() { }

        public virtual void OnLevelPlaying() { }

        public virtual void OnLevelTick(float deltaTime) { }

        public virtual void OnLevelDying() { }

        public virtual void OnLevelRevive() { }

        public virtual void OnLevelPass() { }

        public virtual void OnLevelOver() { }

        public virtual void OnLevelClean() { }
    }
}
