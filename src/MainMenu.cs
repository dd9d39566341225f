/*
 * Handles the main menu buttons: Play fades to levelToLoad, and the sound and credits buttons open
 * their panels, each with a click sound; MuteManager closes those panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class MainMenu: MonoBehaviour
    {
    public string levelToLoad = "ChaSel";
    public SceneFader sceneFader;

    public GameObject OptionsMenu;
    public GameObject credits;

    public void Play()
        {
            sceneFader.FadeTo(levelToLoad);
        FindObjectOfType<AudioManager>().Play("Button_Sound");
        }

    public void SoundMenu()
    {
        OptionsMenu.SetActive(true);
        FindObjectOfType<AudioManager>().Play("Button_Sound");
    }

    public void CreditsMenu()
    {
        credits.SetActive(true);
        FindObjectOfType<AudioManager>().Play("Button_Sound");
    }
    }
