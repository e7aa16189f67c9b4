/*
 * Holds a static table from key to clip, filled from parallel inspector arrays. Clips play through
 * AudioSources added to this object: two for effects created in Awake, and one looping music
 * source created on demand. Settings live in PlayerPrefs as a 0-10 volume plus on/off flags for
 * sound and music. Every setter reruns CheckBGM so the music volume follows changes at once.
 */
using UnityEngine;
using System.Collections;

namespace KnifeHit
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;
        static Hashtable Sounds = new Hashtable();

        public const string FileName = "SoundList";
        public const string Filter = "wav|mp3|ogg";
        public AudioClip[] sounds;
        public string[] keys;

        /// <summary>
        /// These sources are static and assigned only in Awake, so Play needs an instance to have
        /// woken first.
        /// </summary>
        static AudioSource AS = null;
        static AudioSource hitAS = null;
        static AudioSource BGMAS = null;

        void Awake()
        {
            Instance = this;
            AS = gameObject.AddComponent<AudioSource>();
            hitAS = gameObject.AddComponent<AudioSource>();
            Init();
        }

        public void Init()
        {
            for (int i = 0; i < sounds.Length; i++)
            {
                // keys[i] names sounds[i], and a repeated key keeps the later clip.
                Sounds[keys[i]] = sounds[i];
            }
        }

        public static AudioClip[] GetAll()
        {
            AudioClip[] all = new AudioClip[Sounds.Count];
            int index = 0;
            foreach (AudioClip clip in Sounds.Values)
            {
                all[index++] = (clip);
            }

            return all;
        }

        public static AudioClip Load(string key)
        {
            return ((AudioClip)Sounds[(key)]);
        }

        public static void Play(string key, float pitch = 1)
        {
            // Nothing plays when sound is off or the volume is 0. An empty key restarts hitAS with
            // a new clip. Other keys use PlayOneShot on AS, so they can overlap. A setting of 7
            // gives volume 0.7.
            if (SoundState && SoundValue > 0)
            {
                if (key == string.Empty)
                {
                    hitAS.volume = SoundValue / 10f;
                    hitAS.pitch = pitch;
                    hitAS.clip = Load(key);
                    hitAS.Play();
                }
                else
                {
                    AS.volume = SoundValue / 10f;
                    AS.pitch = pitch;
                    AS.PlayOneShot(Load(key));
                }
            }
        }

        public static void PlayBGM()
        {
            // The music source is created only once; calls made while it exists do nothing.
            if (BGMAS == null)
            {
                BGMAS = Instance.gameObject.AddComponent<AudioSource>();
                BGMAS.clip = Load(string.Empty);
                BGMAS.loop = true;
                BGMAS.Play();
                CheckBGM();
            }
        }

        public static void CloseBGM()
        {
            DestroyImmediate(BGMAS);
            // Clearing the field lets a later PlayBGM build a fresh source.
            BGMAS = null;
        }

        public static void CheckBGM()
        {
            if (BGMAS != null)
            {
                // Music needs both flags on and a volume above 0. It plays at 80% of the effect
                // volume, for example 0.56 at setting 7.
                if (MusicState && SoundState && SoundValue > 0)
                    BGMAS.volume = SoundValue / 10f * 0.8f;
                else
                    BGMAS.volume = 0;
            }
        }

        public static int SoundValue
        {
            // Defaults to 10 when unset, and writes are clamped to 0..10.
            get { return PlayerPrefs.GetInt("SoundValueKnifeHit", 10); }
            set { PlayerPrefs.SetInt("SoundValueKnifeHit", Mathf.Clamp(value, 0, 10)); CheckBGM(); }
        }

        public static bool SoundState
        {
            get
            {
                if (PlayerPrefs.GetInt("SoundStateKnifeHit", 1) > 0)
                    return true;
                else
                    return false;
            }
            set
            {
                // Besides saving the flag, this mutes or restores the global AudioListener, which
                // affects every source in the scene.
                if (value)
                {
                    PlayerPrefs.SetInt("SoundStateKnifeHit", 1);
                    AudioListener.volume = 1;
                }
                else
                {
                    PlayerPrefs.SetInt("SoundStateKnifeHit", 0);
                    AudioListener.volume = 0;
                }
                CheckBGM();
            }
        }

        public static bool MusicState
        {
            get
            {
                if (PlayerPrefs.GetInt("MusicStateKnifeHit", 1) > 0)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value)
                    PlayerPrefs.SetInt("MusicStateKnifeHit", 1);
                else
                    PlayerPrefs.SetInt("MusicStateKnifeHit", 0);
                CheckBGM();
            }
        }
    }
}
