using UnityEngine;
using UnityEngine.UI;

public class Killstreak : MonoBehaviour
{
    /// <summary>
    /// Needs a Text component on the same GameObject.
    /// </summary>
    Text text;
    public int Killstreak1;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Read every frame, so it shows whatever another script last stored.
        Killstreak1 = PlayerPrefs.GetInt("Killstreak");
        text.text = Killstreak1.ToString();
    }
}
