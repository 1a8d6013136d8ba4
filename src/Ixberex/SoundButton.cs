using UnityEngine;

namespace Ixberex
{
    public class SoundButton : MonoBehaviour
    {
        private const string FALLBACK_CLICK_SOUND = "sfx_button";

        /// <summary>
        /// The const table's default button sound, or "sfx_button" when the table has no row.
        /// </summary>
        public static string defaultClickSound
        {
            get
            {
                string sound = TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON);
                return string.IsNullOrEmpty(sound) ? FALLBACK_CLICK_SOUND : sound;
            }
        }
    }
}
