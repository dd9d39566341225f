/*
 * Toggles global mute by pausing the AudioListener, keeps the choice in PlayerPrefs under "Muted"
 * as 1 or 0, and closes the options and credits panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class MuteManager : MonoBehaviour
{
    public GameObject OptionsMenu;

    public GameObject credits;
    bool isMuted;
    // Start is called before the first frame update
    void Start()
    {
        // An absent key reads as 0, so audio starts unmuted.
        isMuted = (PlayerPrefs.GetInt("Muted") == 1);
        AudioListener.pause = isMuted;

    }
    public void MutePressed()
    {
        isMuted = !isMuted;
        AudioListener.pause = isMuted;
        PlayerPrefs.SetInt("Muted", isMuted ? 1 : 0);
    }



    public void Back()
    {
        OptionsMenu.SetActive(false);
        FindObjectOfType<AudioManager>().Play("Back_Button_Sound");
    }

    public void Back2()
    {
        credits.SetActive(false);
        FindObjectOfType<AudioManager>().Play("Back_Button_Sound");
    }

}
