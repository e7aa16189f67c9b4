/*
 * Plays game sound through two AudioSources. bgm_Audio holds the music clip loaded in Start, and
 * other_Audio is reused for every sound effect. Clip paths are relative to a "BallJump/" folder
 * under Resources, and each effect is loaded from there every time it plays. other_Audio has a
 * single clip slot, so starting a new effect replaces and cuts off the one already playing. The
 * jump sound is picked by the jump count passed in and stays on the eighth clip once the count
 * passes 7.
 */
using UnityEngine;

namespace BallJump
{
    public class AudioManager : MonoBehaviour
    {
        public AudioSource bgm_Audio;
        public AudioSource other_Audio;
        
        private const string clip_bgm = "AudioClip/bgm_1";

        private const string clip_button = "AudioClip/se_game_selectbutton";
        
        private const string clip_jump0 = "AudioClip/se_game_jump_0";

        private const string clip_jump1 = "AudioClip/se_game_jump_1";
        
        private const string clip_jump2 = "AudioClip/se_game_jump_2";
        private const string clip_jump3 = "AudioClip/se_game_jump_3";
        
        private const string clip_jump4 = "AudioClip/se_game_jump_4";
        private const string clip_jump5 = "AudioClip/se_game_jump_5";
        
        private const string clip_jump6 = "AudioClip/se_game_jump_6";
        private const string clip_jump7 = "AudioClip/se_game_jump_7";
        
        private const string boostGet = "AudioClip/se_game_boostget";
        private const string boost = "AudioClip/se_game_boost";
        private const string boostEnd = "AudioClip/se_game_boostend";
        private const string gotskin = "AudioClip/se_game_gotskin";
        void Start()
        {
            // This only assigns the clip; nothing here starts playback, which is left to PlayBgm.
            bgm_Audio.clip= Resources.Load<AudioClip>("BallJump/" + clip_bgm);
            
        }

        // Update is called once per frame
        void Update()
        {
        }


        /// <summary>
        /// Stop rewinds the music. PauseBgm keeps the position, so the next PlayBgm resumes from
        /// there.
        /// </summary>
        public void StopBgm()
        {
            bgm_Audio.Stop();
        }


        public void PauseBgm()
        {
            bgm_Audio.Pause();
        }

        public void PlayBgm()
        {
            bgm_Audio.Play();
        }
        /// <summary>
        /// clipName is a path without the prefix. For example, "AudioClip/se_game_boost" loads
        /// BallJump/AudioClip/se_game_boost from Resources. A wrong path makes Resources.Load
        /// return null, and the source then plays nothing.
        /// </summary>
        public void PlayAudio(string clipName)
        {
            other_Audio.clip = Resources.Load<AudioClip>("BallJump/" + clipName);
            other_Audio.Play();
        }

        public void PlayUIAudio()
        {
            PlayAudio(clip_button);
        }

        public void PlayJumpAudio(int jumpIndex)
        {	
            // Indexes 0 to 7 pick the matching clip. Any other value, including negatives, falls
            // to the default and plays clip 7, so long jump chains keep repeating the last clip.
            switch (jumpIndex)
            {
                case 0:
                    PlayAudio(clip_jump0);
                    break;
                case 1:
                    PlayAudio(clip_jump1);
                    break;
                case 2:
                    PlayAudio(clip_jump2);
                    break;
                case 3:
                    PlayAudio(clip_jump3);
                    break;
                case 4:
                    PlayAudio(clip_jump4);
                    break;
                case 5:
                    PlayAudio(clip_jump5);
                    break;
                case 6:
                    PlayAudio(clip_jump6);
                    break;
                case 7:
                    PlayAudio(clip_jump7);
                    break;
                default:
                    PlayAudio(clip_jump7);
                    break;
            }
            
        }

    }
}
