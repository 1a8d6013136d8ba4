/*
 * Singleton that owns one WeekSignState. The state is made with the system and never replaced, so
 * every reader of weekSignState shares the same object.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The weekly sign-in of SignPanel.
    /// </summary>
    public class SignSystem : TSingleton<SignSystem>
    {
        private readonly WeekSignState m_WeekSignState = new WeekSignState();

        public WeekSignState weekSignState
        {
            get
            {
                return m_WeekSignState;
            }
        }
    }
}
