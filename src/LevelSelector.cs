/*
 * Enables the level buttons up to the highest level reached, remembers the chosen level number and
 * fades to that level's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class LevelSelector : MonoBehaviour
{
    public SceneFader sceneFader;
    public Button[] levelButtons;

    public string BackToChar = "CharacterSelection";

    void Start()
    {
        int levelReached = PlayerPrefs.GetInt("levelReached", 1);

        for (int i = 0; i < levelButtons.Length; i++)
        {
            // Button i is level i + 1, so with levelReached at 3, buttons 0 to 2 stay usable and
            // the rest are disabled; an absent key counts as 1.
            if (i + 1 > levelReached)
                levelButtons[i].interactable = false;
        }
    }

    public void Select(string levelName)
    {
        FindObjectOfType<AudioManager>().Play("Button_Sound");

        // Level scenes are named "Level N"; Gameplay labels the level with N.
        PlayerPrefs.SetInt("levelSelected", int.Parse(levelName.Substring("Level ".Length)));
        sceneFader.FadeTo(levelName);

    }

    public void Back()
    {

        FindObjectOfType<AudioManager>().Play("Back_Button_Sound");
        sceneFader.FadeTo(BackToChar);
    }

}
