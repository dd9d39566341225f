/*
 * Shows one child of this GameObject at a time as a stats panel, cycling with wrap-around, and
 * remembers the shown index under "StatsShown".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class ChaStats : MonoBehaviour
{
    GameObject[] TextStat;
    private int index;

    void Start()
    {
        // An absent key reads as 0, so the first child shows on a first run; a saved index must
        // stay below the child count.
        index = PlayerPrefs.GetInt("StatsShown");

        TextStat = new GameObject[transform.childCount];

        

        for (int i = 0; i < transform.childCount; i++)
        { TextStat[i] = transform.GetChild(i).gameObject; }
        foreach (GameObject go in TextStat)
            go.SetActive(false);

        if (TextStat[index])
            TextStat[index].SetActive(true);
    }

    public void ToggleLeft()
    {
        TextStat[index].SetActive(false);
        index--;
        if (index < 0)
        { index = TextStat.Length - 1; }
        TextStat[index].SetActive(true);
    }

    public void ToggleRight()
    {
        TextStat[index].SetActive(false);

        index = index + 1;
        if (index == TextStat.Length)
        { index = 0; }

        TextStat[index].SetActive(true);
    }

    /// <summary>
    /// Only stores the index; no scene change happens here.
    /// </summary>
    public void ConfirmButton()
    {
        PlayerPrefs.SetInt("StatsShown", index);
    }

}
