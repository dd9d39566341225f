/*
 * Runs a timed level from start to finish. Start begins the level audio in scenes named "Level 1"
 * to "Level 9", and Update counts down 60 seconds. At the timeout the victory text shows, progress
 * is saved, and five seconds later the end screen appears with time frozen. From then on, each
 * frame moves whichever ship object is active toward z = 14, with its collider, control and weapon
 * components turned off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControler : MonoBehaviour
    {
    /// <summary>
    /// Seconds of play before the level ends; Update subtracts frame time until this reaches zero
    /// or below.
    /// </summary>
    private float timeRemaining = 60;

    public GameObject Endscreen;
    public GameObject UiIngame;
    public GameObject VictoryText;
    public GameObject ContinueButton;

    /// <summary>
    /// LoadCharacter fills the slot that matches the spawned ship's control component, and the
    /// movement methods skip any ship whose object is inactive.
    /// </summary>
    public GameObject Bee;
    public GameObject Bumblebee;
    public GameObject Hornet;

    /// <summary>
    /// Written to "levelReached" when the level ends; LevelSelector enables buttons 1 up to this
    /// value, so 2 opens the first two levels.
    /// </summary>
    public int levelToUnlock = 2;
    public string levelToLoad = "LevelSelect";


    /// <summary>
    /// Counts calls to TimeIsUp, so the victory sequence runs once even though the timeout branch
    /// of Update runs on every later frame.
    /// </summary>
    private int timeIsUpCalled = 0;
    public SceneFader sceneFader;

    void Start()
    {
        Scene currentScene = SceneManager.GetActiveScene();

        string sceneName = currentScene.name;

        // Any of the nine level scenes replaces the menu theme with the ambience and game track;
        // other scene names start no level audio.
        if (sceneName == "Level 1" || sceneName == "Level 2" || sceneName == "Level 3" || sceneName == "Level 4" || sceneName == "Level 5" || sceneName == "Level 6" || sceneName == "Level 7" || sceneName == "Level 8" || sceneName == "Level 9" )
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

        if ( sceneName == "Level 2")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");

        }

        if (sceneName == "Level 3")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

        if (sceneName == "Level 4")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

        if (sceneName == "Level 5")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

        if (sceneName == "Level 6")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

        if (sceneName == "Level 7")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

        if (sceneName == "Level 8")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

        if (sceneName == "Level 9")
        {
            FindObjectOfType<AudioManager>().StopSound("theme1");
            FindObjectOfType<AudioManager>().Play("Level_Ambience");
            FindObjectOfType<AudioManager>().Play("gametrack");
        }

    }

    void Update()
    {

        // At 60 fps each frame takes about 0.0167 s off, so the value ends slightly below zero and
        // the else branch runs from that frame on.
        if (timeRemaining > 0)
        {
            timeRemaining -= Time.deltaTime;
        }
        else
        {

            BeeMovment();

            BumblebeeMovement();

            HornetMovement();

            if (timeIsUpCalled == 0)
            {
                TimeIsUp();
                timeIsUpCalled = timeIsUpCalled + 1;
            }
        }



    }

    /// <summary>
    /// Hides the in-game UI, shows the victory text and starts the delayed end screen; progress is
    /// saved at once rather than after the delay.
    /// </summary>
    public void TimeIsUp()
    {
        UiIngame.SetActive(false);
        VictoryText.SetActive(true);
        StartCoroutine(DelayEndscreen(5));
        UnlockLevel();
    }

    public void UnlockLevel()
    {
        Debug.Log("Levelunlocked");
        // levelToUnlock is set per level scene. LevelSelector reads this key to enable buttons; a
        // replayed earlier level leaves it as it is.
        if (levelToUnlock > PlayerPrefs.GetInt("levelReached"))
        {
            PlayerPrefs.SetInt("levelReached", levelToUnlock);
        }
    }

    System.Collections.IEnumerator DelayEndscreen(int delayTime)
    {
        // WaitForSeconds counts scaled time, so the victory text stays up for delayTime game
        // seconds.
        yield return new WaitForSeconds(delayTime);
        VictoryText.SetActive(false);
        Endscreen.SetActive(true);
        // With scaled time frozen, Time.deltaTime becomes 0, so the movement steps in Update
        // shrink to nothing and the ships stop.
        Time.timeScale = 0;
    }

    public void ContButton()
    {

        FindObjectOfType<AudioManager>().StopSound("gametrack");
        FindObjectOfType<AudioManager>().StopSound("Level_Ambience");
        FindObjectOfType<AudioManager>().Play("theme1");
        Endscreen.SetActive(false);
        sceneFader.FadeTo(levelToLoad);

    }

    /// <summary>
    /// Turns off the ship's collider, Accelerometer and Weapon components, gives it a half turn
    /// about the Y axis and moves it toward the point with its own x, y = 0 and z = 14.
    /// </summary>
    void BeeMovment()
    {
        if (Bee.activeSelf == true)
        {
            Bee.GetComponent<CapsuleCollider>().enabled = false;
            Bee.GetComponent<Accelerometer>().enabled = false;
            Bee.GetComponent<Weapon>().enabled = false;
            Bee.transform.rotation = new Quaternion(0, 1f, 0, 0);

            // This is 5 units per second, about 0.083 units per frame at 60 fps; MoveTowards never
            // overshoots, so the ship stops exactly at the target.
            float step = 5 * Time.deltaTime; // calculate distance to move
            Bee.transform.position = Vector3.MoveTowards(Bee.transform.position, new Vector3(Bee.transform.position.x, 0, 14), step);

        }
    }

    /// <summary>
    /// Same as BeeMovment, except the control component turned off is AccelerometerBumblebee.
    /// </summary>
    void BumblebeeMovement()
    {
        if (Bumblebee.activeSelf == true)
        {
            Bumblebee.GetComponent<CapsuleCollider>().enabled = false;
            Bumblebee.GetComponent<AccelerometerBumblebee>().enabled = false;
            Bumblebee.GetComponent<Weapon>().enabled = false;
            Bumblebee.transform.rotation = new Quaternion(0, 1f, 0, 0);

            float step = 5 * Time.deltaTime; // calculate distance to move
            Bumblebee.transform.position = Vector3.MoveTowards(Bumblebee.transform.position, new Vector3(Bumblebee.transform.position.x, 0, 14), step);
        }
    }

    /// <summary>
    /// Same again for the Hornet slot, this time turning off AccelerometerHornet.
    /// </summary>
    void HornetMovement()
    {
        if (Hornet.activeSelf == true)
        {
            Hornet.GetComponent<CapsuleCollider>().enabled = false;
            Hornet.GetComponent<AccelerometerHornet>().enabled = false;
            Hornet.GetComponent<Weapon>().enabled = false;
            Hornet.transform.rotation = new Quaternion(0, 1f, 0, 0);

            float step = 5 * Time.deltaTime; // calculate distance to move
            Hornet.transform.position = Vector3.MoveTowards(Hornet.transform.position, new Vector3(Hornet.transform.position.x, 0, 14), step);
        }
    }
    }
