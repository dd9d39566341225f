/*
 * Cycles through this GameObject's children as characters, showing one at a time with wrap-around.
 * On confirm it saves the index under "CharacterSelected" and fades to the level select scene, and
 * Back fades to the menu scene. Each start, step and confirm writes the current index to the
 * console.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;



public class CharacterSelection : MonoBehaviour

{
    GameObject[] Characters;
    public string levelToLoad = "LevelSelect";
    public string BackToMenu = "Startmenu";
    private int index;
    public SceneFader sceneFader;

    void Start()
    {
        index = PlayerPrefs.GetInt("CharacterSelected");

        Characters = new GameObject[transform.childCount];

        for (int i = 0; i < transform.childCount; i++)
        { Characters[i] = transform.GetChild(i).gameObject; }
        foreach (GameObject go in Characters)
            go.SetActive(false);

        if (Characters[index])
            Debug.Log("start " + index.ToString());
        Characters[index].SetActive(true);

    }

    public void ToggleLeft()
    {
        Characters[index].SetActive(false);
        index--;
        // With 3 children, going left from 0 gives 2, and going right from 2 gives 0.
        if (index < 0)
        { index = Characters.Length - 1; }
        Characters[index].SetActive(true);
        Debug.Log("left " + index.ToString());
    }

    public void ToggleRight()
    {
        //Turn off the current character 
        Characters[index].SetActive(false);

        index = index + 1;
        if (index == Characters.Length)
        { index = 0; }

        Characters[index].SetActive(true);
        Debug.Log("right " + index.ToString());
    }



    public void ConfirmButton()
    {
        // LoadCharacter reads this key in the level scene to pick the prefab it spawns.
        PlayerPrefs.SetInt("CharacterSelected", index);
        sceneFader.FadeTo(levelToLoad);
        Debug.Log("confirm " + index.ToString());
    }
    public void Back()
    {
        sceneFader.FadeTo(BackToMenu); 
    }
}
