/*
 * Plays sound effects by index from anywhere: Awake stores the newest instance and adds its
 * AudioSource, and the static PlaySound plays Clips[index] on it, ignoring calls made before any
 * Awake or with an out-of-range index.
 */
using UnityEngine;

namespace SpinJump
{
    /// <summary>
    /// 音效
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        static AudioManager instance;

        public AudioClip[] Clips;

        AudioSource AS;

        void Awake()
        {
            instance = this;
            AS = gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        public static void PlaySound(int _index)
        {
            if (instance == null || instance.Clips == null || _index < 0 || _index >= instance.Clips.Length)
            {
                return;
            }
            instance.AS.PlayOneShot(instance.Clips[_index]);
        }
    }
}
