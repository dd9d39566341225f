/*
 * Scrolls a background toward negative z while time runs. Once past z -44.6 it destroys itself and
 * has its parent Loop_Background spawn a replacement.
 */
using UnityEngine;

public class Mov_Background : MonoBehaviour
{


    public float Speed = 6;

    public Loop_Background loop_Background;



    void Update()
    {

        if(Time.timeScale > 0)
        {
            transform.position += new Vector3(0f, 0f, -Speed * Time.deltaTime);
        }

        Destroy();



    }

    private void Destroy()
    {

        if (transform.position.z < -44.6f)
        {

            Destroy(gameObject);
            transform.parent.gameObject.GetComponent<Loop_Background>().NewBackground();
            
            

        }



    }


}
