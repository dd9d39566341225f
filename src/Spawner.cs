/*
 * Schedules enemy spawns for the current level. Start chooses a set of repeating timers by scene
 * name, and each timer method instantiates a randomly chosen prefab at a spawn marker as a child
 * of this object. Levels 1 to 3 use top formations and random straight lines, levels 4 to 8 add
 * side waves and crossing pairs, and level 9 spawns a boss plus random lines. LevelFormations
 * picks one of the four kinds at random on each call, and after 60 seconds Update stops
 * everything.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Spawn markers whose positions are read; RandomStraight, CrossLeft and CrossRight are moved
    /// before each spawn.
    /// </summary>
    [SerializeField]public GameObject TopSpawn;
    [SerializeField] public GameObject RandomStraight;
    [SerializeField] public GameObject CrossLeft;
    [SerializeField] public GameObject CrossRight;




    /// <summary>
    /// ExecuteAfterTime uses entries 0 to 5 for Left ships and entries 6 to 10 for Right ships, so
    /// this array needs at least 11 markers.
    /// </summary>
    [Space(10),SerializeField] public GameObject[] LeftAndRightSpawns;

    public GameObject [] Left;

    [SerializeField] public GameObject[] Right;





    /// <summary>
    /// Prefab pools: each spawn method draws one entry uniformly, and an empty pool makes its
    /// method throw because index 0 is out of range.
    /// </summary>
    [Space(10),SerializeField] public GameObject[] Formations;

    [Space(10),SerializeField] public GameObject[] RndFormation;

    [Space(10), SerializeField] public GameObject[] LeftCross;

    [SerializeField] public GameObject [] RightCross;



    [Space(10), SerializeField] public GameObject[] Bosses;
    public GameObject BossSpawn;
    public GameObject HealthBar;



    /// <summary>
    /// Starts at the same 60 seconds that GameControler counts down, so spawning ends at about the
    /// moment the level is won.
    /// </summary>
    private float timeRemaining = 60;
    // Start is called before the first frame update

    private void Start()
    {
        UnityEngine.SceneManagement.Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        string sceneName = currentScene.name;

        // InvokeRepeating(name, delay, rate) first calls the method after delay seconds and then
        // every rate seconds. Level 1 gets a top formation every 5 s and a random line every 2 s,
        // both starting at 5 s.
        if (sceneName == "Level 1")
        {
            InvokeRepeating("NewFormation", 5f, 5);
            InvokeRepeating("NewRandomStraight", 5, 2);

        }
        else if (sceneName == "Level 2")
        {
            InvokeRepeating("NewFormation", 5, 5);
            InvokeRepeating("NewRandomStraight", 5, 2);
            InvokeRepeating("LevelFormations", 5, 2);

        }
        else if (sceneName == "Level 3")
        {
            InvokeRepeating("NewFormation", 5, 5);
            InvokeRepeating("NewRandomStraight", 7, 2);
            InvokeRepeating("LevelFormations", 5, 2);
        }
        else if (sceneName == "Level 4")
        {
            InvokeRepeating("NewFormation", 5, 5);
            InvokeRepeating("NewRandomStraight", 8, 2);
            // In Level 4, side waves begin at 40 s and crossing pairs at 25 s, each every 10 s;
            // later levels mostly start these sooner or repeat them faster, down to every 3 s in
            // Level 8.
            InvokeRepeating("LeftandRight", 40, 10);
            InvokeRepeating("NewCrossFormation", 25, 10);
            InvokeRepeating("LevelFormations", 5, 2);
        }
        else if (sceneName == "Level 5")
        {
            InvokeRepeating("NewFormation", 5, 6);
            InvokeRepeating("NewRandomStraight", 8, 2);
            InvokeRepeating("LeftandRight", 30, 10);
            InvokeRepeating("NewCrossFormation", 15, 10);
            InvokeRepeating("LevelFormations", 5, 2);
        }
        else if (sceneName == "Level 6")
        {
            InvokeRepeating("NewFormation", 5, 5);
            InvokeRepeating("NewRandomStraight", 7, 2);
            InvokeRepeating("LeftandRight", 15, 6);
            InvokeRepeating("NewCrossFormation", 25, 10);
            InvokeRepeating("LevelFormations", 5, 2);
        }
        else if (sceneName == "Level 7")
        {
            InvokeRepeating("NewFormation", 5, 4);
            InvokeRepeating("NewRandomStraight", 6, 2);
            InvokeRepeating("LeftandRight", 9, 3);
            InvokeRepeating("NewCrossFormation", 20, 10);
            InvokeRepeating("LevelFormations", 5, 2);
        }
        else if (sceneName == "Level 8")
        {
            InvokeRepeating("NewFormation", 5, 3);
            InvokeRepeating("NewRandomStraight", 8, 2);
            InvokeRepeating("LeftandRight", 6, 3);
            InvokeRepeating("NewCrossFormation", 15, 3);
            InvokeRepeating("LevelFormations", 5, 2);
        }
        else if (sceneName == "Level 9")
        {
            // A 99999 s repeat never comes round before the 60 s cutoff cancels it, so exactly one
            // boss spawns, at 3 s.
            InvokeRepeating("BossFormation", 3, 99999);
            InvokeRepeating("NewRandomStraight", 10, 3);
        }
    }

    void Update()
    {
        if (timeRemaining > 0)
        {
            timeRemaining -= Time.deltaTime;
        }
        else
        {
            // Disabling this component stops Update from running further; the spawn timers are
            // cancelled, since they run on while it is disabled.
            GetComponent<Spawner>().enabled = false;
            CancelInvoke();
        }
    }

    

    public void NewFormation()
    {
        // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
        // Length - 1.
        int index = Random.Range(0, Formations.Length);
        Instantiate(Formations[index], TopSpawn.transform.position, Quaternion.identity, transform);
    }

    public void NewRandomStraight()
    {

        // The float overload includes both ends, so x lies anywhere from -20 to 20, at depth z =
        // 15.
        RandomStraight.transform.position = new Vector3(Random.Range(-20f, 20f), 0, 15);

        int index = Random.Range(0, RndFormation.Length);
        Instantiate(RndFormation[index], RandomStraight.transform.position, Quaternion.identity, transform);

    }

    public void NewCrossFormation()
    {

        // Mixing an int with a float selects the float overload, so the left marker lands between
        // -4 and -1.5 and the right one between 1.5 and 4.
        CrossLeft.transform.position = new Vector3(Random.Range(-4, -1.5f), 0, 15);
        CrossRight.transform.position = new Vector3(Random.Range(1.5f, 4), 0, 15);
        

        int index = Random.Range(0, LeftCross.Length);
        // (0, 1, 0, 0) is a half turn about the Y axis, so both crossing prefabs spawn turned the
        // other way.
        Instantiate(LeftCross[index], CrossLeft.transform.position, new Quaternion(0, 1, 0, 0), transform);
        int rightIndex = Random.Range(0, RightCross.Length);
        Instantiate(RightCross[rightIndex], CrossRight.transform.position,new Quaternion(0,1,0,0), transform );

    }

    public void BossFormation()
    {

        int index = Random.Range(0, Bosses.Length);
        GameObject boss = Instantiate(Bosses[index], BossSpawn.transform.position,Quaternion.identity,transform);
        // The boss shows its health on the scene's bar.
        boss.GetComponent<Enemy_Boss>().HealthBar = HealthBar;
       

    }

    public void LeftandRight()
    {
        // Runs one side wave as a coroutine, with a random gap of 0.1 to 0.3 s between ships.
        StartCoroutine(ExecuteAfterTime(0.1f, 0.3f));
    }
    /// <summary>
    /// Spawns eleven ships that alternate sides: Left prefabs at markers 0 to 5 and Right prefabs
    /// at markers 6 to 10. The two rotations are roughly a quarter turn about Y, in opposite
    /// directions.
    /// </summary>
    System.Collections.IEnumerator ExecuteAfterTime(float mintime, float maxtime)
    {
        int index = Random.Range(0, Left.Length);
        Instantiate(Left[index], LeftAndRightSpawns[0].transform.position,new Quaternion(0,0.7f,0,0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        int i = Random.Range(0, Right.Length);
        Instantiate(Right[i], LeftAndRightSpawns[6].transform.position, new Quaternion(0, -0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        index = Random.Range(0, Left.Length);
        Instantiate(Left[index], LeftAndRightSpawns[1].transform.position, new Quaternion(0, 0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        i = Random.Range(0, Right.Length);
        Instantiate(Right[i], LeftAndRightSpawns[7].transform.position, new Quaternion(0, -0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        index = Random.Range(0, Left.Length);
        Instantiate(Left[index], LeftAndRightSpawns[2].transform.position, new Quaternion(0, 0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        i = Random.Range(0, Right.Length);
        Instantiate(Right[i], LeftAndRightSpawns[8].transform.position, new Quaternion(0, -0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        index = Random.Range(0, Left.Length);
        Instantiate(Left[index], LeftAndRightSpawns[3].transform.position, new Quaternion(0, 0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        i = Random.Range(0, Right.Length);
        Instantiate(Right[i], LeftAndRightSpawns[9].transform.position, new Quaternion(0, -0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        index = Random.Range(0, Left.Length);
        Instantiate(Left[index], LeftAndRightSpawns[4].transform.position, new Quaternion(0, 0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));
       
        i = Random.Range(0, Right.Length);
        Instantiate(Right[i], LeftAndRightSpawns[10].transform.position, new Quaternion(0, -0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));

        index = Random.Range(0, Left.Length);
        Instantiate(Left[index], LeftAndRightSpawns[5].transform.position, new Quaternion(0, 0.7f, 0, 0.7f), transform);
        yield return new WaitForSeconds(Random.Range(mintime, maxtime));


    }

    public void LevelFormations()
    {

        float Rand = Random.Range(0f, 4);

        if (Rand >= 0 && Rand < 1)
        {
            NewFormation();
        }
        else if (Rand >= 1 && Rand < 2.2)
        {
            NewRandomStraight();
        }
        else if (Rand >= 2.2 && Rand < 3.8)
        {
            NewCrossFormation();
        }
        else if (Rand >= 3.8 && Rand <= 4)
        {
            LeftandRight();
        }
    }
}
