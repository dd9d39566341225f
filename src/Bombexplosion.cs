using UnityEngine;

/// <summary>
/// Spawns one spread volley when it starts.
/// </summary>
public class Bombexplosion : MonoBehaviour
{

    public Transform firePoint;
    public GameObject bulletPrefab;
    public float bombOffset = 1300f;
    public float bombDistance = 8f;
    public int spreadDistance = 10;
    private float spreadrotation = 1f;
    public int bulletCount = 100;

    // Start is called before the first frame update
    void Start()
    {
        Bomb();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Bomb()
    {

        Quaternion rotation = firePoint.rotation;
        // With bombOffset 1300, only i = 0, 100, ..., 1200 pass the modulo test, giving 13 bullets
        // per call.
        for (int i = 0; i < bombOffset; i++)
        {
            // Precedence makes this i minus bombOffset/2; for 1300 the yaw offsets run from -650
            // to 550 degrees in steps of 100.
            float offset = i - bombOffset / 2f * spreadrotation;
            if (i % 100 == 0)
            {
                rotation = Quaternion.Euler(firePoint.eulerAngles.x, firePoint.eulerAngles.y + offset, firePoint.eulerAngles.z);
                Vector3 tempPos = firePoint.position;
                // Moves firePoint forward along world z so the bullet spawns ahead of it; the next
                // lines restore the position so the shift does not build up across iterations.
                firePoint.transform.position = new Vector3(firePoint.position.x, firePoint.position.y, firePoint.position.z + bombDistance);
                Instantiate(bulletPrefab, firePoint.position, rotation);
                firePoint.position = tempPos;

            }
        }
    }
}
