using UnityEngine;
using UnityEngine.UI;

public class Gameplay : MonoBehaviour
{
    public Text levelName;
    // Start is called before the first frame update
    void Start()
    {
        // An absent levelSelected key shows "Level 0".
        int levelSelected = PlayerPrefs.GetInt("levelSelected");
        levelName.text = "Level " + levelSelected.ToString();
        Debug.Log("Level");
    }
}
