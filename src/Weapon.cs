/*
 * Fires the player's weapon on a fixed delay. Start saves weapon stats to PlayerPrefs, applies a
 * saved reload time if one exists, and reads the saved weapon choice. Update then calls the
 * matching firing method each time the delay passes. The methods vary in how bullets are spread:
 * one straight shot, a fan, a raycast laser, or a wide fan spawned ahead.
 */
using UnityEngine;

public class Weapon : WeaponSelection
{

    public Transform firePoint;
    public GameObject bulletPrefab;
    public GameObject bulletPrefabBomb;
    public GameObject HomingPrefab;
    public GameObject laserPrefab;
    public GameObject impactEffect;
    public GameObject impactEffectBurning;
    public int Laserdamage = 100;


    public int spreadDistance = 10;
    private float spreadrotation = 1f;



    public int bulletCount = 100;

    public int Burstcount = 3;
    public int Burstcounter;
    public float bombOffset = 1300f;
    public float bombDistance = 8f;

    public float bulletDelay = 0.3f;
    
    private float timer = 0f;
    private float newtimer = 0f;
    private float bombtimer = 0;
    private float bursttimer = 0;



    public string WP1;
    private string auswahl1;

    public void Start()
    {
        // Calling Update here runs one firing check before auswahl1 is read, when the null choice
        // would fall to the single-shot branch.
        Update();
        
        PlayerPrefs.SetInt("LaserDamageGlobal", Laserdamage);
        PlayerPrefs.SetInt("BulletCountGlobal", bulletCount);
        PlayerPrefs.SetFloat("BulletReloadGlobal", bulletDelay);
        // A delay bought in the shop (Pew+) replaces the inspector's.
        float newBulletDelay = PlayerPrefs.GetFloat("newBulletReloadGlobal");
        if (newBulletDelay > 0f)
        {
            bulletDelay = newBulletDelay;
        }

        auswahl1 = PlayerPrefs.GetString("AuswahlWaffe");
        Debug.Log(auswahl1);

    }

    // Update is called once per frame
    void Update()
    {

        timer += Time.deltaTime;
        newtimer += Time.deltaTime;


        if (timer > bulletDelay)
        {
            // "Fünf" fires nothing. Any other unknown or empty choice fires the single shot.
            if (auswahl1 == "Eins")
            {
                Einzelschuss();

            }
            else if (auswahl1 == "Zwei")
            {
                Shotgun();
            }
            else if (auswahl1 == "Drei")
            {
                Laser();
            }
            else if (auswahl1 == "Vier")
            {
                Bomb();
            }
            else if (auswahl1 == "Fünf")
            {

            }
            else
            {
                Einzelschuss();
            }
            timer = 0;
        }
    }


    void Einzelschuss()
    {
        Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
    }

    void Shotgun()
    {

        Quaternion rotation = firePoint.rotation;
        for (int i = 0; i < bulletCount; i++)
        {
            // bulletCount / 2 is integer division. With 100 bullets and spreadDistance 10, i = 0,
            // 10, …, 90 gives ten bullets at yaw offsets of -50 to 40 degrees.
            float offset = i - bulletCount / 2 * spreadrotation;
            if (i % spreadDistance == 0)
            {
                rotation = Quaternion.Euler(firePoint.eulerAngles.x, firePoint.eulerAngles.y + offset, firePoint.eulerAngles.z);
                Instantiate(bulletPrefab, firePoint.position, rotation);
            }
        }

    }

    void Laser()
    {
        // The visible beam spawns at most every 0.4 seconds and lasts bulletDelay. The raycast
        // damage below is applied on every call.
        if (newtimer >= 0.4f)
        {
            GameObject lasergedöns = Instantiate(laserPrefab, firePoint.position, firePoint.rotation);
            Destroy(lasergedöns, bulletDelay);
            newtimer = 0;
        }

        RaycastHit hitInfo;
        // The ray follows firePoint.up with no length limit. Only an Enemy on the first collider
        // hit takes damage and gets a burning effect.
        if (Physics.Raycast(firePoint.position, firePoint.up, out hitInfo))
        {
            Enemy enemy = hitInfo.transform.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemy.TakeDamage(Laserdamage);
                GameObject impactGO = Instantiate(impactEffectBurning, hitInfo.point, firePoint.rotation);
                Destroy(impactGO, .5f);
            }


        }
    }

    void Bomb()
    {

        Quaternion rotation = firePoint.rotation;
        // With bombOffset 1300, i = 0, 100, …, 1200 gives 13 bullets at offsets of -650 to 550
        // degrees, each spawned bombDistance further along world z.
        for (int i = 0; i < bombOffset; i++)
        {
            float offset = i - bombOffset / 2f * spreadrotation;
            if (i % 100 == 0)
            {
                rotation = Quaternion.Euler(firePoint.eulerAngles.x, firePoint.eulerAngles.y + offset, firePoint.eulerAngles.z);
                Vector3 tempPos = firePoint.position;
                firePoint.transform.position = new Vector3(firePoint.position.x, firePoint.position.y, firePoint.position.z + bombDistance);
                Instantiate(bulletPrefab, firePoint.position, rotation);
                firePoint.position = tempPos;

            }
        }
    }
}
