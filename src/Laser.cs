using UnityEngine;

/// <summary>
/// Deals 1000 damage to every Enemy it enters and stays alive; it ignores Enemy_Boss.
/// </summary>
public class Laser : MonoBehaviour
{
    public Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider hitInfo)
    {
        Enemy enemy = hitInfo.GetComponent<Enemy>();
        if (enemy != null)
        {
            enemy.TakeDamage(1000);
        }

    }
}
