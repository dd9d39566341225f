/*
 * Moves one enemy along a pattern picked by inspector flags, and handles its damage, death and
 * item drop. Awake and Start roll the random values each pattern needs, such as sine speed and
 * width, waypoints for a three-leg path, or a turning depth for crossers. They also clear
 * conflicting flags, so sine mode beats the three-leg path, which beats straight movement. Update
 * then runs the first set flag among straight, sine, left-right, three-leg path and cross, and
 * adds boss movement on top. On the three-leg path a Sign object is moved to where the current leg
 * meets the play-field edge, found with LineLineIntersection, and TakeDamage leads to Die, which
 * destroys the object and adds one to a kill count kept in PlayerPrefs.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    /// <summary>
    /// TakeDamage drops LowDrop when Random.Range(0, dropChance) returns 0. The int overload
    /// excludes the upper bound, so the odds are one in dropChance, here one in three, and a value
    /// of 1 drops on every kill.
    /// </summary>
    public int dropChance = 3;
    private int dropResult;
    private bool isDead;
    public GameObject LowDrop;

    /// <summary>
    /// Lowered by TakeDamage; the enemy dies on the first hit that brings it to zero or below.
    /// </summary>
    public float health;
    /// <summary>
    /// Phase flags for the three-leg path. legCState starts at 1 (phase C not begun), turns 0 when
    /// the enemy arrives at point B, and turns 2 when point C is reached, which also starts phase D
    /// by setting legDState from 1 to 0.
    /// </summary>
    private int legCState = 1;
    private int legDState = 1;
    /// <summary>
    /// Local copy of the kill count, read from and written back to PlayerPrefs in Die.
    /// </summary>
    private int Killstreak;

    /// <summary>
    /// Spawn position, taken in Awake before any movement; it is the start of leg B for the border
    /// intersection.
    /// </summary>
    private Vector3 pointA;

    [SerializeField] public GameObject Sign;
    private Rigidbody rb;

    /// <summary>
    /// Centre line of the sine path. Only this value is advanced each frame and the sideways offset
    /// is added on top of it, so the offsets do not pile up and the wave does not drift.
    /// </summary>
    private Vector3 pos;
    private Vector3 localeScale;

    private Vector3 sign;


    [Space(10f)]
    //MOVE STRAIGHT
    [SerializeField] public bool moveStraight;
    /// <summary>
    /// StraightMovement sets the rigidbody velocity to (xSpeed, 0, -zSpeed), so a positive zSpeed
    /// moves the enemy toward negative z.
    /// </summary>
    [SerializeField] public float xSpeed;
    [SerializeField] public float zSpeed;
    [SerializeField] public bool canShoot;

    //LEFT RIGHT
    [Space(10f)]
    [SerializeField] public bool moveLeftRight;
    /// <summary>
    /// Left() moves toward positive x and Right() toward negative x, both at xxSpeed; isLeft is
    /// checked first when both are set.
    /// </summary>
    [SerializeField] public bool isLeft;
    [SerializeField] public bool isRight;
    [SerializeField] public float xxSpeed;

    [Space(10f)]
    //SINUS
    [SerializeField] public bool moveSinus;

    /// <summary>
    /// Each Min/Max pair is one range; Awake rolls moveSpeed, frequency and magnitude from them
    /// once, only when moveSinus is set.
    /// </summary>
    [SerializeField] private float moveSpeedMin;
    [SerializeField] private float moveSpeedMax;
    private float moveSpeed;
    [SerializeField] private float frequencyMin;
    [SerializeField] private float frequencyMax;
    private float frequency;
    [SerializeField] private float magnitudeMin;
    [SerializeField] private float magnitudeMax;
    private float magnitude;

    //RandomStraigt
    private int crossLegPending = 1;

    private float crossSideRoll = 1;

    //Dreiecke
    [Space(10f)]
    [SerializeField] public bool randomStraight;

    [SerializeField] private float pointbXMin;
    [SerializeField] private float pointbXMax;

    /// <summary>
    /// Start rolls pointcX in [pointcXMin, -10] or [10, pointcXMax] with even odds, so these bounds
    /// are paired with a fixed inner bound of 10 on each side.
    /// </summary>
    [SerializeField] private float pointcXMin;
    [SerializeField] private float pointcXMax;
    [SerializeField] private float pointcZMin;
    [SerializeField] private float pointcZMax;

    /// <summary>
    /// Speed in units per second for all three legs; MoveTowards stops on each target instead of
    /// passing it.
    /// </summary>
    [SerializeField] private float maxSpeed;

    /// <summary>
    /// Starts at 0 so phase B runs first; it becomes 1 on arrival at point B and is not reset.
    /// </summary>
    private int legBState;
    /// <summary>
    /// Which leg last asked to show the Sign: 1, 2 or 3, or 0 once the enemy is inside the play
    /// box. A phase sets it only on its first frame, so a reset to 0 lasts for the rest of that
    /// phase.
    /// </summary>
    private int signLeg;
    /// <summary>
    /// Flips from false to true in phase B, back to false in phase C and to true again in phase D,
    /// so each phase's first-frame block runs once.
    /// </summary>
    private bool Turn;

    private float pointbX;
    private float pointcX;
    private float pointcZ;

    /// <summary>
    /// Exit x at z = 16, rolled in [-20, 20] in Start.
    /// </summary>
    private float pointdX;

    //Kreuzung
    [Space(10f)]
    [SerializeField] public bool canCross;
    [SerializeField] public bool isLeftCross;
    [SerializeField] public bool isRightCross;
    /// <summary>
    /// Speed in units per second for all three cross moves.
    /// </summary>
    [SerializeField] private int zSpeedCross;
    /// <summary>
    /// Depth at which a crosser stops moving along its lane and turns; left and right crossers get
    /// opposite signs through crossSideRoll.
    /// </summary>
    private float CrossPointZLeft;
    private float CrossPointZRight;
    /// <summary>
    /// Targets of the diagonal leg. A left crosser heads for XPointRight and a right crosser for
    /// XPointLeft, 8 units further down in z, so the two swap sides.
    /// </summary>
    private float XPointLeft;
    private float XPointRight;
    /// <summary>
    /// 0 while heading to the cross point, 1 once within 0.5 units of it.
    /// </summary>
    private int crossPointReached = 0;

    //Boss
    public bool isBoss;
    public float bossSpeed;

    //BossHealthbar
    public GameObject HealthBar;

    //BossShoot
    public ParticleSystem Fireball;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        pointA = transform.position;
        // Only the straight and left-right patterns use the rigidbody, by setting its velocity.
        rb = GetComponent<Rigidbody>();

        if (moveSinus)
        {
            moveSpeed = Random.Range(moveSpeedMin, moveSpeedMax);
            frequency = Random.Range(frequencyMin, frequencyMax);
            magnitude = Random.Range(magnitudeMin, magnitudeMax);
            // Clearing randomStraight here, before Start runs, also keeps Start's three-leg setup
            // from running for a sine enemy.
            moveStraight = false;
            randomStraight = false;
        }

        // crossSideRoll is shared by both cross points, so left and right crossers pick opposite
        // sides. A value of exactly 0.5 leaves both cross points at 0.
        crossSideRoll = Random.Range(0f, 1f);

        if (isBoss)
        {
            HealthBar.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

        if (moveSinus)
        {
            // The spawn point becomes the start of the sine centre line.
            pos = transform.position;
            localeScale = transform.localScale;
        }

        if (randomStraight)
        {
            pointbX = Random.Range(pointbXMin, pointbXMax);
            // Random.value picks the side of point C with even odds.
            if (Random.value > 0.5f)
            {
                pointcX = Random.Range(pointcXMin, -10);
            }
            else
            {
                pointcX = Random.Range(10, pointcXMax);
            }
            pointcZ = Random.Range(pointcZMin, pointcZMax);
            pointdX = Random.Range(-20f, 20f);

            // Clearing moveStraight lets Update's else-if chain reach the three-leg branch.
            moveStraight = false;
            moveSinus = false;
        }

        if (canCross)
        {

            // When crossSideRoll > 0.5 the left crosser turns at z -8..-4 and the right at 4..8.
            // Otherwise the left turns at 4..8 and the right at -8..-4.
            if (crossSideRoll > 0.5f)
            {
                CrossPointZLeft = Random.Range(-8f, -4f);
            }
            else if (crossSideRoll < 0.5f)
            {
                CrossPointZLeft = Random.Range(4f, 8f);
            }

            if (crossSideRoll > 0.5f)
            {
                CrossPointZRight = Random.Range(4f, 8f);
            }
            else if (crossSideRoll < 0.5f)
            {
                CrossPointZRight = Random.Range(-8f, -4f);
            }

            // These calls use the float overload of Random.Range, giving any value from -4 to -1.5
            // and from 1.5 to 4.
            XPointLeft = Random.Range(-4, -1.5f);
            XPointRight = Random.Range(1.5f, 4);

        }
    }

    // Update is called once per frame
    void Update()
    {

        // Inside the play area the warning sign is hidden and signLeg is reset. Each later phase
        // change sets signLeg again, so the sign shows only while the enemy is still outside this
        // box.
        if (transform.position.x > -6.5 && transform.position.x < 6.5 && transform.position.z > -13 && transform.position.z < 13)
        {
            signLeg = 0;
            Sign.SetActive(false);
        }

        if (moveStraight)
        {
            // Calling the pair directly runs the out-of-bounds destroy checks every frame.
            // OnBecameVisible then sets enabled back to true, so Update keeps running.
            StraightMovement();
            OnBecameInvisible();
            OnBecameVisible();
        }

        else if (moveSinus)
        {
            SinusMovement();
            OnBecameInvisible();
            OnBecameVisible();
        }

        else if (moveLeftRight)
        {

            if (isLeft)
            {
                Left();
            }
            else if (isRight)
            {
                Right();
            }

            OnBecameInvisible();
            OnBecameVisible();

        }

        else if (randomStraight)
        {

            // The field's border lines and the path's three legs, as direction vectors.
            Vector3 topBorder = new Vector3(8, 0, 11) - new Vector3(-8, 0, 11);
            Vector3 bottomBorder = new Vector3(8, 0f, -11) - new Vector3(-8, 0f, -11);
            Vector3 leftBorder = new Vector3(-4.5f, 0f, 14) - new Vector3(-4.5f, 0f, -14);
            Vector3 rightBorder = new Vector3(4.5f, 0f, 14) - new Vector3(4.5f, 0f, -14);
            // The legs are built from the planned waypoints, not the current position, so each
            // border crossing stays fixed while the leg is flown.
            Vector3 legToB = new Vector3(pointbX, 0, -20) - pointA;
            Vector3 legToC = new Vector3(pointcX, 0, pointcZ) - new Vector3(pointbX, 0, -20);
            Vector3 legToD = new Vector3(pointdX, 0, 16) - new Vector3(pointcX, 0, pointcZ);


            // Random path state machine. Phase B flies to (pointbX, -20), phase C flies to
            // (pointcX, pointcZ), and phase D flies to (pointdX, 16). legBState, legCState and
            // legDState act as phase flags.
            if (legBState == 0 && transform.position.z > -20f)
            {

                transform.rotation = Quaternion.LookRotation(new Vector3(pointbX, 0, -20) - transform.position, new Vector3(0f, 0f, 0f));
                RandomStraightToB();

                // Runs on the first frame of phase B only and arms the Sign for this leg.
                if (!Turn)
                {
                    signLeg = 1;
                    Turn = true;
                }

                if (signLeg == 1)
                {
                    Sign.SetActive(true);
                }

                LineLineIntersection(out var topCrossing, new Vector3(-8f, 0, 11f), topBorder, pointA, legToB);
                LineLineIntersection(out var leftCrossing, new Vector3(-4.5f, 0, -14), leftBorder, pointA, legToB);
                LineLineIntersection(out var rightCrossing, new Vector3(4.5f, 0, -14), rightBorder, pointA, legToB);

                // A top crossing between x = -4.5 and 4.5 means the leg enters through the top
                // edge; otherwise it enters through the side edge it overshoots toward. Example:
                // from (0, 0, 20) toward (-30, 0, -20) the top crossing is at x = -6.75, so the
                // Sign goes to the left crossing, (-4.5, 0, 14). The rotation (0, -1, 0, 0) is a
                // half turn about y.
                if (topCrossing.x >= -4.5 && topCrossing.x <= 4.5)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = topCrossing;
                }
                else if (topCrossing.x < -4.5)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = leftCrossing;
                }
                else if (topCrossing.x > 4.5)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = rightCrossing;
                }

                OnBecameVisible();
            }
            else if (transform.position.z == -20f && legCState == 1)
            {
                // MoveTowards returns the target itself once it is within one step, so z becomes
                // exactly -20. This branch then fires once and hands over from phase B to phase C.
                legBState++;
                legCState = 0;
            }
            else if (legCState == 0)
            {

                transform.rotation = Quaternion.LookRotation(new Vector3(pointcX, 0, pointcZ) - transform.position, Vector3.up);
                RandomStraightToC();

                if (Turn)
                {
                    signLeg = 2;
                    Turn = false;
                }

                if (signLeg == 2)
                {
                    Sign.SetActive(true);
                }

                // Leg C runs up from (pointbX, -20), so it enters through the bottom edge at z =
                // -11 or through a side edge, picked the same way as for leg B.
                LineLineIntersection(out var bottomCrossing, new Vector3(-8f, 0, -11f), bottomBorder, new Vector3(pointbX, 0, -20), legToC);
                LineLineIntersection(out var leftCrossing, new Vector3(-4.5f, 0, -14), leftBorder, new Vector3(pointbX, 0, -20), legToC);
                LineLineIntersection(out var rightCrossing, new Vector3(4.5f, 0, -14), rightBorder, new Vector3(pointbX, 0, -20), legToC);

                if (bottomCrossing.x >= -4.5 && bottomCrossing.x <= 4.5)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = bottomCrossing;
                }
                else if (bottomCrossing.x < -4.5)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = leftCrossing;
                }
                else if (bottomCrossing.x > 4.5)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = rightCrossing;
                }

                // Phase C ends once x reaches or passes pointcX, and the sign of pointcX decides
                // which direction counts as passing.
                if ((transform.position.x >= pointcX && pointcX > 0f) || transform.position.x <= pointcX && pointcX < 0f)
                {
                    legCState = 2;
                    legDState = 0;
                }

                OnBecameVisible();
            }
            else if (legDState == 0)
            {

                transform.rotation = Quaternion.LookRotation(new Vector3(pointdX, 0, 16) - transform.position, Vector3.up);
                RandomStraightToD();

                if (!Turn)
                {
                    signLeg = 3;
                    Turn = true;
                }

                if (signLeg == 3)
                {
                    Sign.SetActive(true);
                }

                // Point C lies to one side of the field, so leg D enters through the side edge on
                // that side. pointcX beyond ±9 picks which crossing the Sign takes.
                LineLineIntersection(out var leftCrossing, new Vector3(-4.5f, 0f, -14), leftBorder, new Vector3(pointcX, 0, pointcZ), legToD);
                LineLineIntersection(out var rightCrossing, new Vector3(4.5f, 0, -14), rightBorder, new Vector3(pointcX, 0, pointcZ), legToD);

                if (pointcX < -9f)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = leftCrossing;
                }
                else if (pointcX > 9f)
                {
                    Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
                    Sign.transform.position = rightCrossing;
                }

                // On this path only phase D calls OnBecameInvisible directly. Its z > 15 exit
                // removes the enemy as it nears (pointdX, 16).
                OnBecameInvisible();
                OnBecameVisible();
            }

        }
        else if (canCross)
        {

            // First cross step: each crosser moves along z to its own cross point. Example: with
            // CrossPointZLeft = -6, the left crosser heads for z = -6 and switches to the diagonal
            // once z ≤ -5.5.
            if (crossPointReached == 0 && isLeftCross && transform.position.z > CrossPointZLeft)
            {
                ToCrossPoint();
                if (transform.position.z <= CrossPointZLeft + 0.5)
                {
                    crossPointReached++;
                }
            }
            else if (crossPointReached == 0 && isRightCross && transform.position.z > CrossPointZRight)
            {
                ToCrossPoint();
                if (transform.position.z <= CrossPointZRight + 0.5)
                {
                    crossPointReached++;
                }
            }
            else if (crossPointReached == 1 && crossLegPending == 1)
            {

                if (isRightCross)
                {
                    transform.rotation = Quaternion.LookRotation(new Vector3(XPointLeft, 0, CrossPointZRight - 8) - transform.position, new Vector3(0f, 0f, 0f));
                }
                else if (isLeftCross)
                {
                    transform.rotation = Quaternion.LookRotation(new Vector3(XPointRight, 0, CrossPointZLeft - 8) - transform.position, new Vector3(0f, 0f, 0f));
                }

                CrossMovement();

                // MoveTowards lands exactly on XPointRight or XPointLeft, so these exact
                // comparisons succeed on arrival. crossLegPending, which starts at 1, then drops
                // to 0 and the final leg begins.
                if (isLeftCross && transform.position.x == XPointRight)
                {
                    crossLegPending = 0;
                }

                if (isRightCross && transform.position.x == XPointLeft)
                {
                    crossLegPending = 0;
                }

            }
            else if (crossLegPending == 0)
            {

                // A fixed half turn about y, then a straight run toward z = -16. The object is
                // destroyed once it passes z = -15, before it reaches that target.
                transform.rotation = new Quaternion(0f, 1f, 0f, 0f);

                ToCrossPointDeath();
                if (transform.position.z < -15)
                {
                    Destroy(gameObject);
                }

            }

        }

        // Runs after whichever pattern moved the enemy, so a boss that also has a pattern flag
        // gets both moves in the same frame; it settles at (0, 0, 9).
        if (isBoss)
        {
            BossMovement();
        }
    }
    /// <summary>
    /// Unity sends this when the object's renderer leaves every camera's view, and Update also
    /// calls it directly. Disabling the component stops Update until OnBecameVisible re-enables it.
    /// The object is destroyed below z = -21, at x ≥ 15 or x ≤ -15, or above z = 15 on the
    /// three-leg path.
    /// </summary>
    private void OnBecameInvisible()
    {
        enabled = false;

        if (randomStraight && transform.position.z > 15)
        {
            Destroy(gameObject);
            return;
        }

        if (transform.position.z < -21)
        {
            Destroy(gameObject);
        }

        if (transform.position.x >= 15)
        {
            Destroy(gameObject);
        }

        if (transform.position.x <= -15)
        {
            Destroy(gameObject);
        }

    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    /// <summary>
    /// The centre point moves along -forward at moveSpeed, and the position is set to it plus a
    /// sideways offset of sin(Time.time × frequency) × magnitude. With frequency 2 and magnitude 3
    /// the enemy swings 3 units to each side, with a period of about 3.14 seconds. Time.time is
    /// global, so enemies with equal frequency swing in step.
    /// </summary>
    void SinusMovement()
    {
        pos -= transform.forward * Time.deltaTime * moveSpeed;
        transform.position = pos + transform.right * Mathf.Sin(Time.time * frequency) * magnitude;
    }
    void StraightMovement()
    {
        rb.velocity = new Vector3(xSpeed, 0, zSpeed * -1);
    }

    /// <summary>
    /// Keeps the current x, sets y to 0 and moves along z toward this side's cross point at
    /// zSpeedCross.
    /// </summary>
    void ToCrossPoint()
    {
        if (isRightCross)
        {
            float step = zSpeedCross * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, CrossPointZRight), step);
        }
        else if (isLeftCross)
        {
            float step = zSpeedCross * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, CrossPointZLeft), step);
        }
    }

    /// <summary>
    /// The diagonal leg, toward the opposite side's x point and 8 units below this side's cross
    /// point.
    /// </summary>
    void CrossMovement()
    {
        if (isRightCross)
        {
            float step = zSpeedCross * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(XPointLeft, 0f, CrossPointZRight - 8), step);
        }
        else if (isLeftCross)
        {
            float step = zSpeedCross * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(XPointRight, 0f, CrossPointZLeft - 8), step);
        }
    }

    void ToCrossPointDeath()
    {
        if (isRightCross)
        {
            float step = zSpeedCross * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, -16), step);
        }
        else if (isLeftCross)
        {
            float step = zSpeedCross * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, -16), step);
        }
    }

    void Right()
    {
        rb.velocity = new Vector3(xxSpeed * -1, 0, 0);
    }

    void Left()
    {
        rb.velocity = new Vector3(xxSpeed * 1, 0f, 0f);
    }

    /// <summary>
    /// MoveTowards does not overshoot and returns the target exactly on arrival, which the z == -20
    /// check in Update depends on.
    /// </summary>
    void RandomStraightToB()
    {
        float step = (maxSpeed * Time.deltaTime);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(pointbX, 0f, -20f), step);
    }
    void RandomStraightToC()
    {
        float step = (maxSpeed * Time.deltaTime);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(pointcX, 0f, pointcZ), step);
    }

    void RandomStraightToD()
    {
        float step = (maxSpeed * Time.deltaTime);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(pointdX, 0, 16), step);
    }

    void BossMovement()
    {
        float step = (bossSpeed * Time.deltaTime);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0f, 0f, 9), step);
    }
    //Return true and out intersection if the 2 lines line1 and line2 intersect, and return false if they disjoint.
    public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
    {

        Vector3 lineVec3 = linePoint2 - linePoint1;
        Vector3 crossVec1and2 = Vector3.Cross(lineVec1, lineVec2);
        Vector3 crossVec3and2 = Vector3.Cross(lineVec3, lineVec2);

        float planarFactor = Vector3.Dot(lineVec3, crossVec1and2);


        if (Mathf.Abs(planarFactor) < 0.0001f && crossVec1and2.sqrMagnitude > 0.0001f)
        {

            //is coplanar, and not parallel
            float s = Vector3.Dot(crossVec3and2, crossVec1and2) / crossVec1and2.sqrMagnitude;
            intersection = linePoint1 + (lineVec1 * s);
            return true;
        }
        else
        {
            intersection = Vector3.zero;
            return false;
        }
    }

    void Boom()
    {
        Debug.Log("Treffer");
    }

    public void TakeDamage(int damage)
    {
        health -= damage;
        // Only the first hit at zero health kills; later hits in the same frame find it dying.
        if (health <= 0f && !isDead)
        {
            isDead = true;
            // Destroy takes effect at the end of the frame, so Boom, the drop roll and
            // transform.position below still work after Die.
            Die();
            Boom();
            dropResult = Random.Range(0, dropChance);
            if (dropResult == 0)
            {
                // The drop is spawned at the enemy's position, turned 90 degrees about x.
                Instantiate(LowDrop, transform.position, Quaternion.Euler(90f, 0, 0));
            }

        }
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is missing, so the first kill stores 1.
    /// </summary>
    void Die()
    {
        Destroy(gameObject);

        Killstreak = PlayerPrefs.GetInt("Killstreak");
        Killstreak++;
        PlayerPrefs.SetInt("Killstreak", Killstreak);
        Debug.Log(Killstreak);
    }

}
