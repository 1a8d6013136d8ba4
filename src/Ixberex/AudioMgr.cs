using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Music and sound switches, kept in PlayerPrefs (on by default). Sounds are played as log
    /// lines "[sound] name".
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const string KEY_MUSIC_ENABLE = "MusicEnable";
        private const string KEY_SOUND_ENABLE = "SoundEnable";

        public bool isMusicEnable
        {
            get
            {
                return PlayerPrefs.GetInt(KEY_MUSIC_ENABLE, 1) != 0;
            }
            set
            {
                if (value == isMusicEnable)
                {
                    return;
                }
                PlayerPrefs.SetInt(KEY_MUSIC_ENABLE, value ? 1 : 0);
                PlayerPrefs.Save();
                Debug.Log(value ? "[music] on" : "[music] off");
            }
        }

        public bool isSoundEnable
        {
            get
            {
                return PlayerPrefs.GetInt(KEY_SOUND_ENABLE, 1) != 0;
            }
            set
            {
                if (value == isSoundEnable)
                {
                    return;
                }
                PlayerPrefs.SetInt(KEY_SOUND_ENABLE, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Plays a sound effect while sound is on; loop is accepted but a log line is all there is.
        /// </summary>
        public void PlaySound(string name, bool loop = false)
        {
            if (!isSoundEnable)
            {
                return;
            }
            Debug.Log("[sound] " + name);
        }

        /// <summary>
        /// Plays a sound that should not overlap itself; the same log line as PlaySound.
        /// </summary>
        public void PlaySoundSingleton(string name)
        {
            PlaySound(name);
        }
    }
}
