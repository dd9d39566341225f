/*
 * Loads a named scene from a UI button, first swapping the "theme1" music for the "cave" and
 * "door_ring" sounds through the scene's AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class ChangeScene: MonoBehaviour
{

    public void LoadScene(string sceneName)
    {
        FindObjectOfType<AudioManager>().Play("Button_Sound");
        FindObjectOfType<AudioManager>().StopSound("theme1");
        FindObjectOfType<AudioManager>().Play("cave");

        FindObjectOfType<AudioManager>().Play("door_ring");

        SceneManager.LoadScene(sceneName);
    }
}
