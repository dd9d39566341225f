/*
 * Keeps a single AudioManager alive across scene loads, gives every Sound its own configured
 * AudioSource, and lets callers play, stop, pause or resume a sound by its name. "theme1" starts
 * automatically in "Startmenu".
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{


     public Sound[] sounds;

     public static AudioManager instance;


    void Awake()
    {
        // A later copy destroys itself and returns before creating sources, so only the first
        // instance owns them.
        if (instance == null)
        {

            instance = this;
        }
        else
        {

            Destroy(gameObject);

            return;
        
        }

        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;


        }
    }


    private void Start()
    {

        Scene scene = SceneManager.GetActiveScene();

        Debug.Log(scene.name);

        if (scene.name == "Startmenu")
            Play("theme1");

    }



    public void Play (string name)
    {

        // Array.Find returns null for an unknown name, so the next line throws.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();

    }

    public void StopSound(string name)
    {

        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Stop();

    }

    public void PauseSound(string name)
    {

        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Pause();

    }

    public void UnpauseSound(string name)
    {

        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.UnPause();

    }


}
