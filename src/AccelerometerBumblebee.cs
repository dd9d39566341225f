/*
 * Controls a player object by touch drag or by accelerometer tilt, and shows its health as a row
 * of heart icons. Each frame Update redraws the hearts, then moves the object, keeps it inside the
 * main camera's view and eases its rotation toward a lean picked from the input. Tilt is measured
 * from a neutral pose that Calibrate stores; FirstCalibrate also restarts time and hides the
 * calibration button. Touching an "Enemy" trigger costs one health, and reaching exactly zero runs
 * Death, which shrinks the saved balance, resets the weapon choice, switches music through
 * AudioManager and loads the start menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AccelerometerBumblebee : MonoBehaviour
{


    //Zum spielen das gyro.enabled vom Sensor beachten


    public int health;
    /// <summary>
    /// Calibration button. It is shown while time is frozen before the first calibration and hidden
    /// again by FirstCalibrate.
    /// </summary>
    public GameObject Calibtn;
    /// <summary>
    /// Factor applied to the tilt vector before it is added as force in gyro mode.
    /// </summary>
    public float sensitivity = 1.0f;
    /// <summary>
    /// Calibrated acceleration, rotated into world axes. Only the gyro branch writes it, and the
    /// lean ladder reads it whenever timeScale is exactly 1.
    /// </summary>
    private Vector3 tilt = Vector3.zero;
    /// <summary>
    /// Raw acceleration saved by Calibrate. It is subtracted from every later reading, so the pose
    /// held at calibration counts as zero tilt.
    /// </summary>
    private Vector3 calibratedtilt = Vector3.zero;
    /// <summary>
    /// The last touch read from Input.GetTouch(0). It keeps its value on frames with no touch, so
    /// InputX and InputZ then reuse the previous drag delta.
    /// </summary>
    private Touch touch;
    /// <summary>
    /// Converts touch-drag pixels into world units for movement, and also scales InputX and InputZ.
    /// </summary>
    public float speedModifier;

    private Rigidbody rb;

    /// <summary>
    /// Scaled drag deltas. Update compares them against the 0.2 and 0.3 thresholds to choose the
    /// lean.
    /// </summary>
    private float InputX;
    private float InputZ;

    /// <summary>
    /// Extra per-axis gains that feed only InputX and InputZ; they do not change how far the object
    /// moves.
    /// </summary>
    public float InputAdvancerX;
    public float InputAdvancerZ;

    /// <summary>
    /// Number of heart slots in use. Health is capped to this value, and icons at or beyond this
    /// index are hidden.
    /// </summary>
    public int numOfHearts;

    public Image[] hearts;

    public Sprite fullHeart;
    public Sprite HealthContainer;




    /// <summary>
    /// Caches the Rigidbody and switches the gyro off, which sends Update down the touch-drag path.
    /// </summary>
    void Start()
    {

        rb = GetComponent<Rigidbody>();
        Input.gyro.enabled = false;

        // When the gyro reads as enabled, the body sleeps, time stops and the calibration button
        // appears, so nothing moves until FirstCalibrate runs.
        if (Input.gyro.enabled ==  true)
        {

            rb.Sleep();
            Time.timeScale = 0;
            Calibtn.SetActive(true);

        }


    }

    /// <summary>
    /// Works in a fixed order: hearts, movement, viewport clamp, touch lean, then tilt lean. The
    /// tilt lean comes last, so on full-speed frames its step is applied after the touch lean's.
    /// </summary>
    void Update()
    {




        // Keeps extra health from lighting more icons than there are slots. For example, health 5
        // with numOfHearts 3 becomes 3.
        if (health > numOfHearts)
        {


            health = numOfHearts;


        }

        // Example with health 2, numOfHearts 3 and five icons: indices 0 and 1 are full and
        // visible, index 2 is an empty container but still visible, and indices 3 and 4 are
        // hidden.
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

        // Draws the current tilt as a red debug ray starting one unit above the object.
        Debug.DrawRay(transform.position + Vector3.up, tilt, Color.red);

        if (Input.gyro.enabled ==  true)
        {
            // Subtracting the calibration reading makes the held pose zero. For example,
            // calibrated (0, -0.7, -0.7) and a reading of (0.3, -0.7, -0.7) give tilt (0.3, 0, 0).
            tilt.x = Input.acceleration.x - calibratedtilt.x;
            tilt.y = Input.acceleration.y - calibratedtilt.y;
            tilt.z = Input.acceleration.z - calibratedtilt.z;

            Debug.Log("tilt" + tilt);

            // Turns the device-space vector 90 degrees about X, so the device's y component drives
            // world z instead of world height.
            tilt = Quaternion.Euler(90, 0, 0) * tilt;


            // This is an exact comparison, so neither the half-speed 0.5 state nor the frozen 0
            // state applies force.
            if (Time.timeScale == 1)
            {
                rb.AddForce(tilt * sensitivity);
            }
            
        }

            if (!Input.gyro.enabled)
        {
            
           // Any touch restores full speed, and lifting every finger drops to half speed, so play
           // slows down rather than stops while the screen is untouched.
           if (Input.touchCount > 0)
            {
                Time.timeScale = 1;
                touch = Input.GetTouch(0);

               

                // Only moving touches shift the object: screen x maps to world x and screen y to
                // world z, and height is unchanged. For example, a delta of (20, -10) with
                // speedModifier 0.01 moves x by +0.2 and z by -0.1.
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





        // Clamps viewport x and y to 0..1 and keeps z, the depth from the camera, which pins the
        // object inside the visible frame. For example, a viewport x of 1.2 is pulled back to the
        // right edge.
        Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);

        pos.x = Mathf.Clamp01(pos.x);

        pos.y = Mathf.Clamp01(pos.y);

        transform.position = Camera.main.ViewportToWorldPoint(pos);




        if (!Input.gyro.enabled )
        {

            // These come from the stored touch, so with no finger down they still hold the last
            // drag delta. The first branch below ignores them in that case.
            InputX = InputAdvancerX * touch.deltaPosition.x * speedModifier;
            InputZ = InputAdvancerZ * touch.deltaPosition.y * speedModifier;


            if (Input.touchCount == 0)
            {

                Quaternion targetRot = new Quaternion(0, 1, 0, 0);

                // Each branch moves 10% of the way toward its target every frame, so the lean
                // settles over several frames. Quaternion.Lerp normalizes its result, so
                // unnormalized targets still give a valid rotation.
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 0.1f);


            }
            else if (InputX < 0.2 && InputX > -0.3 && InputZ < 0.2 && InputZ > -0.3)
            {

                // Dead zone: small deltas on both axes lean back to (0, 1, 0, 0).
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
                // The first matching branch wins. Example: InputAdvancerX 1, delta x 10 and
                // speedModifier 0.05 give InputX 0.5, and with InputZ 0 this branch targets (0.3,
                // 0.9, 0, 0). InputX 0.25 with InputZ 0 matches no branch, so the rotation is left
                // unchanged that frame.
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
                // Diagonal targets combine the x and z lean and add a small w term of plus or
                // minus 0.1.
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


        // Runs only at exactly full speed. tilt keeps whatever the gyro branch last wrote, which
        // is zero if it never ran. In that case the first branch matches and adds another 10% step
        // toward (0, 1, 0, 0) after the touch ladder.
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

                    // The comparisons are strict, so a component of exactly plus or minus 0.2
                    // matches no branch and the rotation is left alone.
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
    /// Button handler for the first calibration: stores the current pose as zero, resumes full
    /// speed and hides the button.
    /// </summary>
    public void FirstCalibrate()
    {
        Calibrate();
        Time.timeScale = 1;
        Calibtn.SetActive(false);
    }
    /// <summary>
    /// Takes the raw acceleration at this moment as the neutral pose. Calling it again re-zeroes
    /// the tilt.
    /// </summary>
    public void Calibrate()
    {

        calibratedtilt.x = Input.acceleration.x;
        calibratedtilt.y = Input.acceleration.y;
        calibratedtilt.z = Input.acceleration.z;

    }

    private void OnTriggerEnter(Collider other)
    {

        // Only "Enemy"-tagged triggers count. The enemy is removed, one health is lost, and the
        // "Damage" sound plays through the first AudioManager found, whose list must contain that
        // name.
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

        // Only landing exactly on zero triggers death. Destroy takes effect at the end of the
        // frame, so Death still runs in full after it.
        if(health == 0)
        {

            Destroy(gameObject);

            Death();

        }

    }
    public void Death()
    {
        // Keeps a tenth of the saved balance, rounded down: 257 becomes 25.7, then 25, stored back
        // as a float. The second write replaces the first, and a missing key reads as 0.
        float Kontostand = PlayerPrefs.GetFloat("KontostandGlobal");
        Kontostand *= 0.1f;
        PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
        int Kontostand2 = Mathf.FloorToInt(Kontostand);
        PlayerPrefs.SetFloat("KontostandGlobal", Kontostand2);

        PlayerPrefs.SetString("AuswahlWaffe", "Eins");

        // The AudioManager survives scene loads, so "theme1" keeps playing into the start menu
        // after the level tracks stop.
        FindObjectOfType<AudioManager>().StopSound("gametrack");
        FindObjectOfType<AudioManager>().StopSound("Level_Ambience");

        FindObjectOfType<AudioManager>().Play("theme1");

        SceneManager.LoadScene("Startmenu");

    }



}
