/*
 * Pauses the game while the options menu object is active. ToggleMenu shows the menu and
 * ToggleMenuOff hides it, and Update sets timeScale to 0 or 1 each frame depending on whether the
 * menu is shown. backToMenu fades to levelToLoad through the SceneFader.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ingameMenu : MonoBehaviour

{
    public SceneFader sceneFader;
    public GameObject ingameOptionsMenu;
    public static bool GameIsPaused = false;
    public string levelToLoad = "Startmenu";


    void Start()
    {
        Time.timeScale = 1;
    }

    public void ToggleMenu()
    {

        ingameOptionsMenu.SetActive(true);
        Time.timeScale = 0;
    }  

    public void ToggleMenuOff()
    {
        ingameOptionsMenu.SetActive(false);
        Time.timeScale = 1;
        GameIsPaused = false;
     }

    public void backToMenu()
    {
        sceneFader.FadeTo(levelToLoad);
        GameIsPaused = true;
    }





    // Update is called once per frame
    void Update()
    {
        if (ingameOptionsMenu.activeSelf)
        {
            Time.timeScale = 0;
            return;
        }
        Time.timeScale = 1;
    }
}
