/*
 * Lets the player steer an object either by dragging a finger or by tilting the device, and tracks
 * its health on heart icons. Every frame Update syncs the hearts, applies movement, holds the
 * object within the main camera's viewport and blends its rotation toward a lean that matches the
 * current input. Tilt is taken relative to a reference pose recorded by Calibrate, which
 * FirstCalibrate also uses before resuming time and hiding its button. Enemy triggers remove one
 * health each, and a drop to exactly zero runs Death: the saved balance is cut, the weapon choice
 * reset, the music changed and the start menu loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AccelerometerHornet : MonoBehaviour
{

    public int health;
    /// <summary>
    /// Calibration button, visible only while time is stopped and waiting for FirstCalibrate.
    /// </summary>
    public GameObject Calibtn;
    /// <summary>
    /// Gain on the tilt vector when it is pushed into the Rigidbody as force.
    /// </summary>
    public float sensitivity = 1.0f;
    /// <summary>
    /// Device tilt relative to the reference pose, expressed in world axes. It is written only when
    /// the gyro is enabled.
    /// </summary>
    private Vector3 tilt = Vector3.zero;
    /// <summary>
    /// Reference acceleration stored by Calibrate and subtracted from each new reading.
    /// </summary>
    private Vector3 calibratedtilt = Vector3.zero;
    /// <summary>
    /// Holds the most recent first touch. Because it is a field, its drag delta persists through
    /// frames without any touch.
    /// </summary>
    private Touch touch;
    /// <summary>
    /// World units per screen pixel of drag; it also scales the lean inputs.
    /// </summary>
    public float speedModifier;

    private Rigidbody rb;

    /// <summary>
    /// Lean inputs derived from the drag delta, tested against the 0.2 and 0.3 thresholds.
    /// </summary>
    private float InputX;
    private float InputZ;

    /// <summary>
    /// Per-axis gains that apply only to the lean inputs, never to the movement itself.
    /// </summary>
    public float InputAdvancerX;
    public float InputAdvancerZ;

    /// <summary>
    /// Active heart count. Health never stays above it, and icons from this index on are switched
    /// off.
    /// </summary>
    public int numOfHearts;

    public Image[] hearts;

    public Sprite fullHeart;
    public Sprite HealthContainer;




    /// <summary>
    /// Stores the Rigidbody and disables the gyro, selecting the touch path in Update.
    /// </summary>
    void Start()
    {

        rb = GetComponent<Rigidbody>();
        Input.gyro.enabled = false;

        // With the gyro reading as enabled, play waits: the body sleeps, timeScale is 0 and the
        // calibration button is shown.
        if (Input.gyro.enabled ==  true)
        {

            rb.Sleep();
            Time.timeScale = 0;
            Calibtn.SetActive(true);

        }


    }

    /// <summary>
    /// Order matters: hearts first, then movement, viewport clamp, touch lean and finally tilt
    /// lean, which can add its own rotation step after the touch one.
    /// </summary>
    void Update()
    {




        // Caps health at the slot count. For example, 4 health with 2 slots becomes 2.
        if (health > numOfHearts)
        {


            health = numOfHearts;


        }

        // With health 1, numOfHearts 2 and four icons: icon 0 is full, icon 1 is an empty
        // container, and icons 2 and 3 are disabled.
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

        // Debug ray showing the tilt vector, drawn from one unit above the object.
        Debug.DrawRay(transform.position + Vector3.up, tilt, Color.red);

        if (Input.gyro.enabled ==  true)
        {
            // Relative tilt: a reading equal to the stored reference gives (0, 0, 0), and a 0.3
            // shift in x gives (0.3, 0, 0).
            tilt.x = Input.acceleration.x - calibratedtilt.x;
            tilt.y = Input.acceleration.y - calibratedtilt.y;
            tilt.z = Input.acceleration.z - calibratedtilt.z;

            Debug.Log("tilt" + tilt);

            // A 90-degree turn about X moves the device's y component onto world z, so tilt pushes
            // the body across the ground plane rather than up.
            tilt = Quaternion.Euler(90, 0, 0) * tilt;


            // Force is applied only at exactly full speed, never in the half-speed or frozen
            // states.
            if (Time.timeScale == 1)
            {
                rb.AddForce(tilt * sensitivity);
            }
            
        }

            if (!Input.gyro.enabled)
        {
            
           // Touching runs the game at full speed; with no finger down it runs at half speed.
           if (Input.touchCount > 0)
            {
                Time.timeScale = 1;
                touch = Input.GetTouch(0);

               

                // Moving touches translate x by the horizontal delta and z by the vertical delta,
                // each times speedModifier. For example, a delta of (-30, 15) with 0.02 gives -0.6
                // on x and +0.3 on z.
                if (touch.phase == TouchPhase.Moved)
                {

                    transform.position = new Vector3(transform.position.x + touch.deltaPosition.x * speedModifier,
                                                     transform.position.y,
                                                     transform.position.z + touch.deltaPosition.y * speedModifier);

                }

                


            }
           else if (Input.touchCount == 0)
           {
                Time.timeScale = 0.5f;
               
               

            }


        }





        // Round-trips through viewport space, clamping x and y to 0..1 and keeping z (depth), so
        // the object cannot leave the camera frame. A viewport y of -0.1 becomes 0.
        Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);

        pos.x = Mathf.Clamp01(pos.x);

        pos.y = Mathf.Clamp01(pos.y);

        transform.position = Camera.main.ViewportToWorldPoint(pos);




        if (!Input.gyro.enabled )
        {

            // Taken from the stored touch, so they still hold the last delta when no finger is
            // down. The branch below handles that case first.
            InputX = InputAdvancerX * touch.deltaPosition.x * speedModifier;
            InputZ = InputAdvancerZ * touch.deltaPosition.y * speedModifier;


            if (Input.touchCount == 0)
            {

                Quaternion targetRot = new Quaternion(0, 1, 0, 0);

                // Moves 10% of the remaining way per frame. Quaternion.Lerp normalizes its output,
                // so targets whose components do not form a unit quaternion still give a valid
                // rotation.
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);


            }
            else if (InputX < 0.2 && InputX > -0.3 && InputZ < 0.2 && InputZ > -0.3)
            {

                // Small drag on both axes counts as no input and eases back to the neutral (0, 1,
                // 0, 0).
                Quaternion targetRot = new Quaternion(0, 1, 0, 0);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX < -0.3 && InputZ < 0.3 && InputZ > -0.3)
            {
                Quaternion targetRot = new Quaternion(-0.3f, 0.9f, 0.0f, 0.0f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX > 0.3 && InputZ < 0.3 && InputZ > -0.3)
            {
                // The ladder stops at the first match. With InputAdvancerX 2, delta x 5 and
                // speedModifier 0.05, InputX is 0.5, and with InputZ 0 this branch targets (0.3,
                // 0.9, 0, 0). An InputZ of 0.25 with InputX 0 hits no branch, so the rotation
                // stays as it is.
                Quaternion targetRot = new Quaternion(0.3f, 0.9f, 0.0f, 0.0f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX < 0.3 && InputX > -0.3 && InputZ > 0.3)
            {
                Quaternion targetRot = new Quaternion(0.0f, 0.9f, 0.3f, 0.0f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX < 0.3 && InputX > -0.3 && InputZ < -0.3)
            {
                Quaternion targetRot = new Quaternion(0.0f, 0.9f, -0.3f, 0.0f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX < -0.3 && InputZ > 0.3)
            {
                // Diagonal leans mix the x and z components and add a w of plus or minus 0.1.
                Quaternion targetRot = new Quaternion(-0.3f, 0.9f, 0.3f, 0.1f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX > 0.3 && InputZ > 0.3)
            {
                Quaternion targetRot = new Quaternion(0.3f, 0.9f, 0.3f, -0.1f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX < -0.3 && InputZ < -0.3)
            {
                Quaternion targetRot = new Quaternion(-0.3f, 0.9f, -0.3f, -0.1f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

            }
            else if (InputX > 0.3 && InputZ < -0.3)
            {
                Quaternion targetRot = new Quaternion(0.3f, 0.9f, -0.3f, 0.1f);

                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);


            }

        }


        // Tilt lean applies only at timeScale exactly 1. tilt holds the gyro branch's last value,
        // or zero if it never ran, in which case the first branch matches and takes another step
        // toward (0, 1, 0, 0).
        if (Time.timeScale == 1)
        {
            //#########################Acceleos

           

                if (tilt.x < 0.2 && tilt.x > -0.2 && tilt.z < 0.2 && tilt.z > -0.2)
                {

                    Quaternion targetRot = new Quaternion(0, 1, 0, 0);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);


                    return;

                }
                else if (tilt.x < -0.2 && tilt.z < 0.2 && tilt.z > -0.2)
                {

                    // Strict comparisons mean a component of exactly plus or minus 0.2 falls
                    // through every branch and leaves the rotation unchanged.
                    Quaternion targetRot = new Quaternion(-0.2f, 1, 0f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

                    return;


                }
                else if (tilt.x > 0.2 && tilt.z < 0.2 && tilt.z > -0.2)
                {

                    Quaternion targetRot = new Quaternion(0.2f, 1, 0f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

                    return;


                }
                else if (tilt.x < 0.2 && tilt.x > -0.2 && tilt.z > 0.2)
                {

                    Quaternion targetRot = new Quaternion(0, 1, 0.2f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);
                    return;

                }
                else if (tilt.x < 0.2 && tilt.x > -0.2 && tilt.z < -0.2)
                {
                    Quaternion targetRot = new Quaternion(0, 1, -0.2f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

                    return;


                }
                else if (tilt.x < -0.2 && tilt.z > 0.2)
                {
                    Quaternion targetRot = new Quaternion(-0.2f, 1, 0.2f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

                    return;


                }
                else if (tilt.x > 0.2 && tilt.z > 0.2)
                {
                    Quaternion targetRot = new Quaternion(0.2f, 1, 0.2f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

                    return;


                }
                else if (tilt.x < -0.2 && tilt.z < -0.2)
                {
                    Quaternion targetRot = new Quaternion(-0.2f, 1, -0.2f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);

                    return;


                }
                else if (tilt.x > 0.2 && tilt.z < -0.2)
                {
                    Quaternion targetRot = new Quaternion(0.2f, 1, -0.2f, 0f);

                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);


                }




        }

    }

    /// <summary>
    /// Called by the calibration button: records the neutral pose, restarts time at full speed and
    /// removes the button.
    /// </summary>
    public void FirstCalibrate()
    {
        Calibrate();
        Time.timeScale = 1;
        Calibtn.SetActive(false);
    }
    /// <summary>
    /// Records the current raw acceleration as the neutral pose. Calling it again re-centres the
    /// tilt.
    /// </summary>
    public void Calibrate()
    {

        calibratedtilt.x = Input.acceleration.x;
        calibratedtilt.y = Input.acceleration.y;
        calibratedtilt.z = Input.acceleration.z;

    }

    private void OnTriggerEnter(Collider other)
    {

        // Reacts only to "Enemy"-tagged triggers: destroys the enemy, subtracts one health and
        // plays "Damage" through the first AudioManager found.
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

        // Death fires only when health lands exactly on 0. The object's destruction is deferred
        // until the frame ends, so Death still runs.
        if(health == 0)
        {

            Destroy(gameObject);

            Death();

        }

    }
    public void Death()
    {
        // Keeps 10% of the saved balance, floored: 143 becomes 14.3, then 14, saved as a float.
        // The second SetFloat overwrites the first, and an unset key reads as 0.
        float Kontostand = PlayerPrefs.GetFloat("KontostandGlobal");
        Kontostand *= 0.1f;
        PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
        int Kontostand2 = Mathf.FloorToInt(Kontostand);
        PlayerPrefs.SetFloat("KontostandGlobal", Kontostand2);

        PlayerPrefs.SetString("AuswahlWaffe", "Eins");

        // AudioManager persists across scene loads, so "theme1" started here carries into
        // "Startmenu".
        FindObjectOfType<AudioManager>().StopSound("gametrack");
        FindObjectOfType<AudioManager>().StopSound("Level_Ambience");

        FindObjectOfType<AudioManager>().Play("theme1");

        SceneManager.LoadScene("Startmenu");

    }



}
