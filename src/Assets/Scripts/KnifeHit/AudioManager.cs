/*
 * Sends the sound and music switches straight through to SoundManager's SoundState and MusicState.
 * PlaySound maps an index to an entry of SoundManager.Instance.keys and plays that entry.
 */
namespace KnifeHit
{
    /// <summary>
    /// 音效,交给SoundManager播放
    /// </summary>
    public static class AudioManager
    {
        /// <summary>
        /// 音效开关
        /// </summary>
        public static bool SoundSwitch
        {
            get
            {
                return SoundManager.SoundState;
            }
            set
            {
                SoundManager.SoundState = value;
            }
        }

        /// <summary>
        /// 音乐开关
        /// </summary>
        public static bool MusicSwitch
        {
            get
            {
                return SoundManager.MusicState;
            }
            set
            {
                SoundManager.MusicState = value;
            }
        }

        /// <summary>
        /// 播放第_index个音效
        /// </summary>
        public static void PlaySound(int _index)
        {
            // A missing instance or an out-of-range index does nothing. With 3 keys, an index of
            // -1 or 3 is ignored.
            if (SoundManager.Instance == null || _index < 0 || _index >= SoundManager.Instance.keys.Length)
            {
                return;
            }
            SoundManager.Play(SoundManager.Instance.keys[_index]);
        }
    }
}
