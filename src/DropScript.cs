using UnityEngine;


/// <summary>
/// Coin drop that falls, expires after three seconds, and adds dropvalue to the saved balance when
/// the player touches it.
/// </summary>
public class DropScript : MonoBehaviour

{
    public float moveSpeed = 10f; // Geschwindigkeit
    public int dropvalue = 10;
    public Rigidbody rb;
    public GameObject LowDrop;
    float Kontostand;

    void Start()
    {

        LowDrop.GetComponent<Rigidbody>().velocity = -transform.up * moveSpeed;
        Destroy(gameObject, 3.0f);
    }

    private void Update()
    {
        
    }

    void OnTriggerEnter(Collider target)
    {

        if (target.gameObject.tag == "Player")
        {
            // The balance is read at pickup, so drops alive together all count. Example: a balance
            // of 40 with dropvalue 10 saves 50.
            Kontostand = PlayerPrefs.GetFloat("KontostandGlobal") + dropvalue;
            PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
            Destroy(this.gameObject);
            Debug.Log(Kontostand);
        }  
    }
}
