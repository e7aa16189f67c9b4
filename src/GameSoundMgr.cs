/*
 * Plays background music and one-shot effect clips from a single object that survives scene loads.
 * The Instance getter creates that object from a Resources prefab on first use and then reuses it.
 * Music fades in from silence with iTween; stopping fades it out while a coroutine stops the
 * source shortly before the 0.5 s fade ends.
 */
using UnityEngine;
using System;
using System.Collections;
public class GameSoundMgr : MonoBehaviour
{
    public static GameSoundMgr instance;

    public AudioClip music;
    public AudioSource bgMusic;

    public AudioSource audioSrc;

    public AudioClip btnClip;

    public AudioClip dieClip;
    public AudioClip endClip;
    public AudioClip jumpClip;

    public static GameSoundMgr Instance
    {
        get
        {
            if (instance == null)
            {
                // The loaded prefab must carry a GameSoundMgr component, because the next line
                // reads the instance from it.
                GameObject sound = Instantiate(Resources.Load("SoundMgr")) as GameObject;
                instance = sound.GetComponent<GameSoundMgr>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
    
    public void DestroyGameSoundMgr()
    {
        Destroy(gameObject);
    }


    [Range(0,1)]
    public float volume = 1.0f;
    public void PlayBGSound() 
    {
        // Music that is already playing is not restarted or faded again, so repeated calls are
        // harmless.
        if (!bgMusic.isPlaying)
        {
            bgMusic.clip = music;
            bgMusic.volume = 0;
            bgMusic.Play();
            iTween.AudioTo(bgMusic.gameObject, iTween.Hash("volume", volume, "time", 0.5f, "delay", 0.2f)); 
        }
    }

    public void StopBGSound() 
    {
        iTween.AudioTo(bgMusic.gameObject, iTween.Hash("volume", 0, "time", 0.5f)); 

        StartCoroutine(stopBGSound());
    }

    IEnumerator stopBGSound()
    {
        // 0.45 s is just under the 0.5 s fade-out, so the source stops when it is nearly silent
        // and its clip is cleared.
        yield return new WaitForSeconds(0.45f);
        bgMusic.Stop();
        bgMusic.clip = null;
    }

    void PlaySound(AudioClip clip)
    {
        audioSrc.PlayOneShot(clip, volume);
    }

    public void PlayBtnSound()
    {
        PlaySound(btnClip);
    }



    public void PlayDieSound()
    {
        PlaySound(dieClip);
    }

    public void PlayFinishSound()
    {
        PlaySound(endClip);
    }

    public void PlayJumpSound()
    {
        PlaySound(jumpClip);
    }

}
