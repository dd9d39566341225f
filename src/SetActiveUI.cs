/*
 * Turns on the Canvas once 3.5 seconds of scaled game time have passed, then stops counting.
 */
using UnityEngine;

public class SetActiveUI : MonoBehaviour
{
    public GameObject Canvas;
    float timer;

    private void Update()
    {
        if (timer >= 3.5f)
        {

            Canvas.SetActive(true);
            return;
        }
        timer = timer + Time.deltaTime;
    }
}
