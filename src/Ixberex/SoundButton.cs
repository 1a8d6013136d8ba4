using UnityEngine;

namespace Ixberex
{
    public class SoundButton : MonoBehaviour
    {
        /// <summary>
        /// The const table's default button sound.
        /// </summary>
        public static string defaultClickSound
        {
            get
            {
                return TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON);
            }
        }
    }
}
