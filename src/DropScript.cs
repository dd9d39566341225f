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
        // The balance is cached at spawn. Several drops alive together each add to their own copy,
        // and the last save wins.
        Kontostand = PlayerPrefs.GetFloat("KontostandGlobal");
    }

    private void Update()
    {
        
    }

    void OnTriggerEnter(Collider target)
    {

        if (target.gameObject.tag == "Player")
        {
            // Example: a cached balance of 40 with dropvalue 10 saves 50.
            Kontostand = Kontostand + dropvalue;
            PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
            Destroy(this.gameObject);
            Debug.Log(Kontostand);
        }  
    }
}
