/*
 * Drives the player object on a touch screen and draws its hearts. There is also a tilt mode that
 * reads the accelerometer and applies force to the Rigidbody. Update does its work in a fixed
 * order: it redraws the hearts, reads input (touch or tilt) to move the player, clamps the player
 * inside the camera view, then eases its rotation toward a lean that matches the input.
 * Time.timeScale is both set and read here, so pausing, slow motion and the tilt branches depend
 * on one another. Losing the last heart applies a penalty to saved values and loads the start
 * menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
public class Accelerometer : MonoBehaviour
{
    /// <summary>
    /// Current hearts left. Update caps it at numOfHearts, and Damage counts it down.
    /// </summary>
    public int health;
    public float sensitivity = 1f;
    public GameObject Calibtn;
    Touch touch;
    public float speedModifier;
    private Vector3 tilt = Vector3.zero;
    /// <summary>
    /// Acceleration reading saved by Calibrate. Update subtracts it, so the device's resting pose
    /// reads as zero tilt.
    /// </summary>
    private Vector3 calibratedtilt = Vector3.zero;
    private Rigidbody rb;

    private float InputX, InputZ;
    /// <summary>
    /// Scale factors applied to the last touch delta before it is compared with the lean
    /// thresholds.
    /// </summary>
    public float InputAdvancerX, InputAdvancerZ;

    public int numOfHearts;
    public Image[] hearts;
    public Sprite fullHeart;
    public Sprite HealthContainer;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // With the gyro flag off, Update takes the touch branches instead of the tilt branches.
        Input.gyro.enabled = false;
        if (Input.gyro.enabled)
        {
            rb.Sleep();
            Time.timeScale = 0f;
            Calibtn.SetActive(true);


        }
    }

    // Update is called once per frame
    void Update()
    {
        // Heart example: health 2, numOfHearts 3, five images. Indices 0 and 1 show fullHeart,
        // index 2 shows HealthContainer, 0 to 2 are enabled, and 3 and 4 are hidden.
        if (health > numOfHearts)
        {
            health = numOfHearts;
        }

        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < health)
            {
                hearts[i].sprite = fullHeart;
            }
            else
            {
                hearts[i].sprite = HealthContainer;
            }

            if (i < numOfHearts)
            {
                hearts[i].enabled = true;
            }
            else
            {
                hearts[i].enabled = false;
            }
        }

        Debug.DrawRay(transform.position + Vector3.up, tilt, Color.red);

        if (Input.gyro.enabled)
        {
            // Subtract the calibration baseline, so holding the device as it was at calibration
            // gives a zero vector.
            tilt.x = Input.acceleration.x - calibratedtilt.x;
            tilt.y = Input.acceleration.y - calibratedtilt.y;
            tilt.z = Input.acceleration.z - calibratedtilt.z;

            Debug.Log("tilt" + tilt);

            // Rotating 90 degrees about x maps (x, y, z) to (x, -z, y). Device y tilt becomes
            // world z motion, which the physics force then uses.
            tilt = Quaternion.Euler(90, 0, 0) * tilt;

            // The exact-1 check means no force is added while the game is paused at 0 or slowed to
            // 0.5.
            if (Time.timeScale == 1)
            {
                rb.AddForce(tilt * sensitivity);
            }
        }

        if (!Input.gyro.enabled)
        {

            if (Input.touchCount > 0)
            {
                // A finger on the screen runs the game at full speed. Lifting every finger drops
                // it to half speed.
                Time.timeScale = 1f;

                touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Moved)
                {
                    // The finger's pixel movement this frame, times speedModifier, shifts the
                    // player on the x/z plane: screen x goes to world x and screen y goes to world
                    // z. Height is left unchanged.
                    transform.position = new Vector3(transform.position.x + touch.deltaPosition.x * speedModifier, transform.position.y, transform.position.z + touch.deltaPosition.y * speedModifier);
                }
            }
            else if (Input.touchCount == 0)
            {
                Time.timeScale = 0.5f;
            }
        }

        // Project the position into viewport space (0 to 1 on screen), clamp it, and project it
        // back. Example: a viewport x of 1.2 becomes 1, so the player stops at the right edge.
        Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
        pos.x = Mathf.Clamp01(pos.x);
        pos.y = Mathf.Clamp01(pos.y);
        transform.position = Camera.main.ViewportToWorldPoint(pos);

        if (!Input.gyro.enabled)
        {
            // When no finger is down, touch keeps the last touch seen. The touchCount check just
            // below is tested first, so that stale value does not pick the lean.
            InputX = InputAdvancerX * touch.deltaPosition.x * speedModifier;
            InputZ = InputAdvancerZ * touch.deltaPosition.y * speedModifier;

            if (Input.touchCount == 0)
            {
                // (0, 1, 0, 0) is a half turn about y. Lerp with 0.1 moves the rotation a tenth of
                // the remaining way each frame, so the level pose is reached gradually.
                Quaternion target = new Quaternion(0f, 1f, 0f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }

            else if (InputX < 0.2 && InputX > -0.3 && InputZ < 0.2 && InputZ > -0.3)
            {
                Quaternion target = new Quaternion(0f, 1f, 0f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }



            //x
            else if (InputX < -0.3 && InputZ < 0.3 && InputZ > -0.3)
            {
                // Unity's Quaternion.Lerp normalizes its result, so these non-unit targets still
                // give a valid rotation. Inputs that match no branch leave the rotation as it is
                // this frame.
                Quaternion target = new Quaternion(-0.3f, 0.9f, 0f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (InputX > 0.3 && InputZ < 0.3 && InputZ > -0.3)
            {
                Quaternion target = new Quaternion(0.3f, 0.9f, 0f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }

            //y
            else if (InputX < 0.3 && InputX > -0.3 && InputZ > 0.3)
            {
                Quaternion target = new Quaternion(0f, 0.9f, 0.3f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (InputX < 0.3 && InputX > -0.3 && InputZ < -0.3)
            {
                Quaternion target = new Quaternion(0f, 0.9f, -0.3f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }

            else if (InputX < -0.3 && InputZ > 0.3)
            {
                Quaternion target = new Quaternion(-0.3f, 0.9f, 0.3f, 0.1f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (InputX > 0.3 && InputZ > 0.3)
            {
                Quaternion target = new Quaternion(0.3f, 0.9f, 0.3f, -0.1f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (InputX < -0.3 && InputZ < -0.3)
            {
                Quaternion target = new Quaternion(-0.3f, 0.9f, -0.3f, -0.1f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (InputX > 0.3 && InputZ < -0.3)
            {
                Quaternion target = new Quaternion(0.3f, 0.9f, -0.3f, 0.1f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
        }

        // The same lean easing, driven by tilt with ±0.2 thresholds. It runs only at full time
        // scale.
        if (Time.timeScale == 1)
        {
            //new Quaternion for accelerometer input
            if (tilt.x < 0.2 && tilt.x > -0.2 && tilt.z < 0.2 && tilt.z > -0.2)
            {
                Quaternion target = new Quaternion(0f, 1f, 0f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }



            //x
            else if (tilt.x < -0.2 && tilt.z < 0.2 && tilt.z > -0.2)
            {
                Quaternion target = new Quaternion(-0.2f, 1f, 0f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (tilt.x > 0.2 && tilt.z < 0.2 && tilt.z > -0.2)
            {
                Quaternion target = new Quaternion(0.2f, 1f, 0f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }

            //y
            else if (tilt.x < 0.2 && tilt.x > -0.2 && tilt.z > 0.2)
            {
                Quaternion target = new Quaternion(0f, 1f, 0.2f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (tilt.x < 0.2 && tilt.x > -0.2 && tilt.z < -0.2)
            {
                Quaternion target = new Quaternion(0f, 1f, -0.2f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }

            else if (tilt.x < -0.2 && tilt.z > 0.2)
            {
                Quaternion target = new Quaternion(-0.2f, 1f, 0.2f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (tilt.x > 0.2 && tilt.z > 0.2)
            {
                Quaternion target = new Quaternion(0.2f, 1f, 0.2f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (tilt.x < -0.2 && tilt.z < -0.2)
            {
                Quaternion target = new Quaternion(-0.2f, 1f, -0.2f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
            else if (tilt.x > 0.2 && tilt.z < -0.2)
            {
                Quaternion target = new Quaternion(0.2f, 1f, -0.2f, 0f);
                transform.rotation = Quaternion.Lerp(transform.rotation, target, 0.1f);
            }
        }
    }

    /// <summary>
    /// Takes the first baseline, unpauses, and hides the calibration button, undoing the pause set
    /// in Start's gyro branch.
    /// </summary>
    public void FirstCalibrate()
    {
        Calibrate();
        Time.timeScale = 1f;
        Calibtn.SetActive(false);
    }

    /// <summary>
    /// Stores the current acceleration as the zero point for the tilt subtraction in Update.
    /// </summary>
    public void Calibrate()
    {
        calibratedtilt.x = Input.acceleration.x;
        calibratedtilt.y = Input.acceleration.y;
        calibratedtilt.z = Input.acceleration.z;
    }

    void OnTriggerEnter(Collider other)
    {
        // Each object tagged Enemy that enters the trigger is destroyed, costs one heart, and
        // plays the "Damage" sound through the scene's AudioManager.
        if (other.gameObject.CompareTag("Enemy"))
        {
            Destroy(other.gameObject);
            Damage();
            FindObjectOfType<AudioManager>().Play("Damage");

        }
    }

    public void Damage()
    {
        health -= 1;

        // Destroy is deferred until the end of the frame, so Death still runs after it.
        if (health == 0)
        {
            Destroy(gameObject);
            Death();
        }
    }
    public void Death()
    {
        // Penalty on the saved balance: keep a tenth, rounded down. Example: 257 becomes 25.7,
        // then 25, which is saved as a float.
        float currentValue = PlayerPrefs.GetFloat("KontostandGlobal");
        currentValue = currentValue * 0.1f;
        PlayerPrefs.SetFloat("KontostandGlobal", currentValue);
        int integer = Mathf.FloorToInt(currentValue);
        PlayerPrefs.SetFloat("KontostandGlobal", integer);
        // Resets the saved weapon choice to "Eins", which Weapon treats as the single shot.
        PlayerPrefs.SetString("AuswahlWaffe", "Eins");
        FindObjectOfType<AudioManager>().StopSound("gametrack");
        FindObjectOfType<AudioManager>().StopSound("Level_Ambience");
        FindObjectOfType<AudioManager>().Play("theme1");
        SceneManager.LoadScene("Startmenu");
    }
}
