/*
 * Fades a black Image over the screen. FadeIn runs when the scene starts, and FadeTo fades out and
 * loads the named scene only after the fade ends. Each frame the alpha is the curve evaluated at a
 * time running from 1 down to 0, or from 0 up to 1, which takes about one second at normal speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;



public class SceneFader : MonoBehaviour
{
    [SerializeField]
    public Image img;
    [SerializeField]
    public AnimationCurve curve;
    void Start()
    {

        StartCoroutine(FadeIn());
    }
    public void FadeTo(string scene)
    {
        StartCoroutine(FadeOut(scene));
    }
    IEnumerator FadeIn()
    {
        float t = 1f;
        Debug.Log("FadeInStarted");
        // Time.deltaTime is 0 while timeScale is 0, as the pause menu sets it, so without this t
        // would never fall.
        Time.timeScale = 1f;
        while (t > 0f)
        {
            t -= Time.deltaTime;
            float a = curve.Evaluate(t);
            img.color = new Color(0f, 0f, 0f, a);
            yield return 0;
        }
    }
    IEnumerator FadeOut(string scene)
    {
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime;
            float a = curve.Evaluate(t);
            img.color = new Color(0f, 0f, 0f, a);
            yield return 0;

        }
        SceneManager.LoadScene(scene);
    }
}
