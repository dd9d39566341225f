using UnityEngine;

public class BossBullet : MonoBehaviour
{
    public Rigidbody rb;
    public float speed = 10f;
    public int BulletDamage = 1;
    public float destroybullettime = 1.5f;
    private int newbulletdamage;

    // Start is called before the first frame update
    void Start()
    {
        // Moves down the object's local up axis, the opposite of the player's Bullet.
        rb.velocity = -transform.up * speed;
        // Self-destructs after destroybullettime seconds even when it hits nothing.
        Destroy(gameObject, destroybullettime);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
