/*
 * Records progress by build index under "levelsUnlocked", a key separate from the "levelReached"
 * key that the level buttons read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelUnlock : MonoBehaviour
    {
    public void Pass()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        // For example, build index 4 with 3 stored saves 5, while a stored 6 is left as it is.
        if (sceneIndex >= PlayerPrefs.GetInt("levelsUnlocked")) {
        PlayerPrefs.SetInt("levelsUnlocked", sceneIndex + 1);
        }
        Debug.Log("Level" + PlayerPrefs.GetInt("levelsUnlocked").ToString() + " Unlocked");
    }
    }
