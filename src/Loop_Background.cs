/*
 * Spawns a randomly chosen background prefab as a child at this position, rotated 90 degrees about
 * y, on start and on request.
 */
using UnityEngine;

public class Loop_Background : MonoBehaviour
{

    public GameObject[] backgroundLoops;

    public GameObject FirstBackground;



    private void Start()
    {



        NewBackground();



    }


    public void NewBackground()
    {

        int Randombackground = Random.Range(0, backgroundLoops.Length);

        Instantiate(backgroundLoops[Randombackground], transform.position, Quaternion.Euler(0f, 90f, 0f), transform);

    }



}
