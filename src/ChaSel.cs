/*
 * Lets the player cycle through this GameObject's children as selectable characters, showing one
 * at a time with wrap-around and a click sound. Confirm stores the chosen index in PlayerPrefs
 * under "CharacterSelected" and fades to the level select scene. Start must run before the toggle
 * buttons are used, because it fills the array and restores the last saved index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class ChaSel : MonoBehaviour

{
    GameObject[] Characters;
    public string levelToLoad = "LevelSelect";
    public string BackToMenu = "Startmenu";
    private int index;
    public SceneFader sceneFader;

    void Start()
    {
        index = PlayerPrefs.GetInt("CharacterSelected");

        // The children, in hierarchy order, are the characters, so a child's position is the index
        // that is saved and later read back.
        Characters = new GameObject[transform.childCount];

        for (int i = 0; i < transform.childCount; i++)
        { Characters[i] = transform.GetChild(i).gameObject; }
        foreach (GameObject go in Characters)
            go.SetActive(false);

        if (Characters[index])
            Characters[index].SetActive(true);
    }

    public void ToggleLeft()
    {
        Characters[index].SetActive(false);
        index--;
        // Stepping left from 0 wraps to the last child; with 4 children, 0 becomes 3.
        if (index < 0)
        { index = Characters.Length - 1; }
        Characters[index].SetActive(true);

        FindObjectOfType<AudioManager>().Play("Back_Button_Sound");
    }

    public void ToggleRight()
    {
        //Turn off the current character 
        Characters[index].SetActive(false);

        index = index + 1;
        if (index == Characters.Length)
        { index = 0; }

        Characters[index].SetActive(true);

        FindObjectOfType<AudioManager>().Play("Button_Sound");
    }



    public void ConfirmButton()
    {
        PlayerPrefs.SetInt("CharacterSelected", index);
        sceneFader.FadeTo(levelToLoad);

        FindObjectOfType<AudioManager>().Play("Button_Sound");
    }
    public void Back()
    {
        sceneFader.FadeTo(BackToMenu);

        FindObjectOfType<AudioManager>().Play("Back_Button_Sound");
    }
}
