using UnityEngine;

public class KillstreakReset : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Reset();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Reset()
    {
        // Runs on Start, so the streak goes back to zero whenever an object carrying this
        // component is loaded.
        PlayerPrefs.SetInt("Killstreak", 0);
    }
}
