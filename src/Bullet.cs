/*
 * Moves a player bullet along its local up axis, destroys it after a set lifetime, and damages the
 * first Enemy or Enemy_Boss its trigger touches.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody rb;
    public float speed = 20f;
    public int BulletDamage = 50;
    public float destroybullettime = 1f;
    private int newbulletdamage;

    // Start is called before the first frame update
    void Start()
    {
        rb.velocity = transform.up * speed;
        Destroy(gameObject, destroybullettime);

        // A saved damage of 0 means nothing was bought, so the inspector's BulletDamage is used.
        newbulletdamage = PlayerPrefs.GetInt("newBulletDamageGlobal");
        if (newbulletdamage == 0)
        {
            newbulletdamage = BulletDamage;
        }

        // Publishes the base damage, not the bought one, for other scripts to read.
        PlayerPrefs.SetInt("BulletDamageGlobal", BulletDamage);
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
            enemy.TakeDamage(newbulletdamage);
            Destroy(gameObject);

        }

        Enemy_Boss enemyboss = hitInfo.GetComponent<Enemy_Boss>();
        // Checked separately, so an object that has both components takes the damage twice.
        if (enemyboss != null)
        {
            enemyboss.TakeDamage(newbulletdamage);
            Destroy(gameObject);

        }

    }
}
