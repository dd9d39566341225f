using UnityEngine;

public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Logs this object's rotation every frame.
        Debug.Log(transform.rotation);
    }
}
