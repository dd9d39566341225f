/*
 * Waits 3.5 seconds of scaled time, then polls the saved "BossIsDeath" flag every frame. When it
 * reads 1, it shows Canvas and, after 5 more seconds, loads the start menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossDeath : MonoBehaviour
{
    public GameObject Canvas;
    private float timer = 0f;
    private float timer2 = 0f;
    private int BossIsDeath;
    private int i;
    // Start is called before the first frame update
    void Start()
    {
        // Writes the field's default of 0, clearing any flag left from an earlier run before
        // polling begins.
        PlayerPrefs.SetInt("BossIsDeath", BossIsDeath);
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(BossIsDeath);
        if (timer >= 3.5)
        {
            BossIsDeath = PlayerPrefs.GetInt("BossIsDeath");
            if (BossIsDeath == 1)
            {
                Canvas.SetActive(true);
                // Only counts while the flag is 1, so the 5 seconds add up across frames in which
                // the boss is flagged dead.
                timer2 += Time.deltaTime;
                Debug.Log(timer2);
                if (timer2 >= 5)
                {
                    SceneManager.LoadScene("Startmenu");
                }
            }
            else
            {
                Canvas.SetActive(false);
            }
        }
        else
        {
            timer += Time.deltaTime;
        }
    }
}
