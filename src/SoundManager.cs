/*
 * One script serves two objects named "Sound" and "Music", each a toggle button with its own pool
 * of AudioSources. The sprite doubles as the on/off state: playback checks it, OnMouseDown swaps
 * it and stores the choice in PlayerPrefs (1 means off), and Awake restores it. Other scripts use
 * the static PlaySounds and PlayMusic, which find those objects by name. Update shrinks both
 * buttons to zero scale whenever the menu screen is inactive.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public Sprite SoundOn;
    public Sprite SoundOff;

    public Sprite MusicOn;
    public Sprite MusicOff;

    public AudioClip[] Audios;

    private AudioSource[] sound;

    private Vector2 HidePos;
    private bool isHide;

    void Awake()
    {
        // Ten sources let up to ten effects overlap; any AudioSource already on this object or its
        // children also lands in sound, but PlaySound scans only the first ten.
        for (int i = 0; i < 10; i++)
        {
            gameObject.AddComponent<AudioSource>();
        }

        sound = GetComponentsInChildren<AudioSource>();

        if (name == "Sound")
        {
            // A missing key reads as 0, so a fresh install starts with both sound and music on.
            if (PlayerPrefs.GetInt("Sound") != 0)
            {
                GetComponent<SpriteRenderer>().sprite = SoundOff;
            } else
            {
                GetComponent<SpriteRenderer>().sprite = SoundOn;
            }
        }

        if (name == "Music")
        {
            if (PlayerPrefs.GetInt("Music") != 0)
            {
                GetComponent<SpriteRenderer>().sprite = MusicOff;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = MusicOn;
                PlayMusic();
            }
        }
    }

    void StopAll()
    {
        // Both branches stop the whole pool; an object with any other name stops nothing.
        if (name == "Music")
        {
            for (int i = 0; i < sound.Length; i++)
            {
                sound[i].Stop();
            }
        }

        if (name == "Sound")
        {
            for (int i = 0; i < sound.Length; i++)
            {
                sound[i].Stop();
            }
        }
    }

    public void PlaySound(string SoundName)
    {
        if (GetComponent<SpriteRenderer>().sprite == SoundOff)
        {
            return;
        }

        // The effect takes the first idle source and is dropped if all ten are busy; an unknown
        // name gives a null clip.
        for (int i = 0; i < 10; i++)
        {
            if (sound[i].isPlaying == false)
            {
                sound[i].clip = GetClipByName(SoundName);
                sound[i].Play();
                return;
            }
        }
    }

    public void PlaySoundtrack()
    {
        if (GetComponent<SpriteRenderer>().sprite == MusicOff)
        {
            return;
        }

        int i, j;
        // With Audios[0] set, the first loop stops every source, so the second always reuses
        // source 0 and a repeat call restarts the track instead of layering it.
        for (i = 0; i < 10; i++)
        {
            AudioClip Clip = Audios[0];
            sound[i].clip = Clip;

            if (Clip)
            {
                sound[i].Stop();
                sound[i].loop = false;
            }
        }

        for (j = 0; j < 10; j++)
        {
            if (sound[j].isPlaying == false)
            {
                // GameObject.Find only sees active objects, so the in-game track Audios[1] plays
                // only while MainGame is active, otherwise the menu track Audios[0]; inspector
                // order matters.
                if (GameObject.Find("MainGame"))
                {
                    sound[j].clip = Audios[1];
                } else
                {
                    sound[j].clip = Audios[0];
                }
                
                sound[j].loop = true;
                sound[j].Play();

                return;
            }
        }
    }

    AudioClip GetClipByName(string SoundName)
    {
        for (int i = 0; i < Audios.Length; i++)
        {
            if (Audios[i].name == SoundName)
            {
                return Audios[i];
            }
        }
        return null;
    }

    public static void PlaySounds(string SoundName)
    {
        GameObject.Find("Sound").GetComponent<SoundManager>().PlaySound(SoundName);
    }

    public static void PlayMusic()
    {
        GameObject.Find("Music").GetComponent<SoundManager>().PlaySoundtrack();
    }

    void OnMouseDown()
    {
        if (name == "Sound")
        {
            if (GetComponent<SpriteRenderer>().sprite == SoundOn)
            {
                GetComponent<SpriteRenderer>().sprite = SoundOff;
                StopAll();
                PlayerPrefs.SetInt("Sound", 1);
            } else if (GetComponent<SpriteRenderer>().sprite == SoundOff)
            {
                GetComponent<SpriteRenderer>().sprite = SoundOn;
                PlayerPrefs.SetInt("Sound", 0);
            }
        }

        if (name == "Music")
        {
            if (GetComponent<SpriteRenderer>().sprite == MusicOn)
            {
                GetComponent<SpriteRenderer>().sprite = MusicOff;
                StopAll();
                PlayerPrefs.SetInt("Music", 1);
            } else if(GetComponent<SpriteRenderer>().sprite == MusicOff)
            {
                GetComponent<SpriteRenderer>().sprite = MusicOn;
                PlayerPrefs.SetInt("Music", 0);
                PlayMusic();
            }
        }
    }

    void Update()
    {
        if (name == "Sound" || name == "Music")
        {
            // Zero scale hides the buttons without deactivating them, so Update keeps running and
            // brings them back with the menu.
            if (ScreenManager.GetScreens("MenuScreen").gameObject.activeInHierarchy)
            {
                transform.localScale = new Vector2(1, 1);
            } else
            {
                transform.localScale = new Vector2(0, 0);
            }
        }
    }
}
