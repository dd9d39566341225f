using UnityEngine;
using UnityEngine.UI;

public class Yolo : MonoBehaviour

{

    Color zm1;
    public Text txt;




    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
        // The condition i > 100 is false when i is 0, so the body never runs and the text color
        // does not change.
        for(int i = 0; i > 100; i++)    //RGM Wechsel
        {
            txt.color = new Color(i,0.5f,0.8f);
            if (i == 100)
            {
                i = 0;
            }
        }
       
    }
}
