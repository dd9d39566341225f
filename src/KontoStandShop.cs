/*
 * Shows the balance saved under "KontostandGlobal" in this object's Text, reading it again every
 * frame so changes appear at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class KontoStandShop : MonoBehaviour
{
    Text text;
    public static float Kontostand = 0;

    void Start()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {

        Kontostand = PlayerPrefs.GetFloat("KontostandGlobal");
        text.text = Kontostand.ToString();
    }
}
