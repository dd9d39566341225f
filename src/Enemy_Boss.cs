/*
 * Drives one enemy each frame along whichever movement mode its flags select, checked in the order
 * straight, sinus, left/right, random three-leg path, then cross, with the boss approach applied
 * on top of any of them. Awake and Start roll the random values each mode needs, so a mode's
 * targets stay fixed for the enemy's life. On the random path, Update also projects the current
 * leg onto the play-field edges and puts the warning sign where that leg enters. TakeDamage lowers
 * health and, on death, destroys the object, may spawn a drop and, for a boss, stores a death flag
 * in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Boss : MonoBehaviour
{
    /// <summary>
    /// Drop odds are one in dropChance. TakeDamage rolls Random.Range(0, dropChance), whose integer
    /// upper bound is exclusive, and drops only on 0, so 3 gives rolls of 0, 1 or 2.
    /// </summary>
    public int dropChance = 3;
    /// <summary>
    /// A boss writes it to PlayerPrefs "BossIsDeath" every frame, so it stays 0 until Die sets it
    /// to 1; other enemies leave the key alone.
    /// </summary>
    private int BossIsDeath;
    private int dropResult;
    private bool isDead;

    public float health = 500f;
    public GameObject LowDrop;

    /// <summary>
    /// Spawn position, captured in Awake before any movement; it is the start of the first random
    /// leg when the sign is placed.
    /// </summary>
    private Vector3 pointA;

    [SerializeField] public GameObject Sign;

	private Rigidbody rb;


	

	//Move Straight
	[Space(10)]
	[SerializeField] public bool moveStraight;
    [SerializeField] public float xSpeed;
    [SerializeField] public float zSpeed;
	[SerializeField] public bool canShoot;

	//Move Left/Right
	[Space(10)]
	[SerializeField] public bool moveLeftRight;
	[SerializeField] public bool isLeft;
	[SerializeField] public bool isRight;
	[SerializeField] public float xxSpeed;

	//Move Sinus
	[Space(10)]
	[SerializeField] public bool moveSinus;
    [SerializeField] private float moveSpeedMin;
    [SerializeField] private float moveSpeedMax;
    [SerializeField] private float frequencyMin;
    [SerializeField] private float frequencyMax;
    [SerializeField] private float magnitudeMin;
    [SerializeField] private float magnitudeMax;
    private float moveSpeed;
    private float frequency;
    private float magnitude;
    /// <summary>
    /// Baseline of the sinus path, advanced each frame without the sideways offset so the wave does
    /// not build up.
    /// </summary>
    private Vector3 pos;
    private Vector3 localeScale;
	
	


	//Move Random
    [Space(10)]
	[SerializeField] public bool randomStraight;
	[SerializeField] private float pointbXMin;
    [SerializeField] private float pointbXMax;

    [SerializeField] private float pointcXMin;
    [SerializeField] private float pointcXMax;

    [SerializeField] private float pointcZMin;
    [SerializeField] private float pointcZMax;

    private Vector3 sign;
    /// <summary>
    /// legBState, legCState, legDState step the random path through its legs to B, C and D in turn.
    /// </summary>
    private int legBState = 0;
    private int legCState = 1;
    private int legDState = 1;
	private int crossLegPending = 1;
	/// <summary>
	/// signLeg records which leg showed the warning sign; Update sets it back to 0 once the enemy is
	/// inside the field.
	/// </summary>
	private int signLeg = 0;
	/// <summary>
	/// Turn flips on each leg change, so signLeg is set only once per leg.
	/// </summary>
	private bool Turn;

	

    /// <summary>
    /// Distance per second on all three random legs, passed to Vector3.MoveTowards.
    /// </summary>
    [SerializeField] private float maxSpeed;

    private float pointbX;
    private float pointcX;
    private float pointcZ;
    private float pointdX;

    //CrossMovement
    [Space(10)]
    [SerializeField] public bool canCross;
    [SerializeField] public bool isLeftCross;
    [SerializeField] public bool isRightCross;

    [SerializeField] private int zSpeedCross;

    /// <summary>
    /// crossPointReached becomes 1 when the cross point on z is reached; crossLegPending becomes 0
    /// once the diagonal leg is done.
    /// </summary>
    private int crossPointReached = 0;
    /// <summary>
    /// Rolled once in Awake for every enemy; Start reads it only when canCross is set.
    /// </summary>
    private float crossSideRoll = 1f;
    private float CrossPointZLeft;
    private float CrossPointZRight;
    private float XPointLeft;
    private float XPointRight;

    
    

	//Boss machine
    public bool isBoss;
    public float bossSpeed;
    

    //Healthbar
    public GameObject HealthBar;

    //Particle
    public ParticleSystem Fireball;

    private Text text;



    private void Awake() 
	{	
		pointA = transform.position;
        rb = GetComponent<Rigidbody>();
		

		
		// Sinus wins over straight and random because Awake runs before Start: with both moveSinus
		// and randomStraight set, randomStraight is already false by the time Start checks it.
		if (moveSinus) {
			moveSpeed = Random.Range(moveSpeedMin, moveSpeedMax);
			frequency = Random.Range(frequencyMin, frequencyMax);
			magnitude = Random.Range(magnitudeMin, magnitudeMax);
			moveStraight = false;
			randomStraight = false;
		}

        crossSideRoll = Random.Range(0f, 1f);
	}
		
    private void Start()
    {
		//Sinus
        if (moveSinus)
        {
            pos = transform.position;

            localeScale = transform.localScale;
        }

		
		//Random Movement
        if (randomStraight)
        {
            pointbX = Random.Range(pointbXMin, pointbXMax);
            // With pointcXMin at or below -10 and pointcXMax at or above 10, pointcX lies in
            // [pointcXMin, -10] or [10, pointcXMax], each side with even odds, so leg C ends
            // outside the ±4.5 side edges.
            pointcX = Random.value > .5f ? Random.Range(pointcXMin, -10f) : Random.Range(10, pointcXMax);
            pointcZ = Random.Range(pointcZMin, pointcZMax);
            // Leg D ends at z 16 at this x, past the z 15 line where random-path enemies are
            // destroyed.
            pointdX = Random.Range(-20f, 20f);
            moveStraight = false;
            moveSinus = false;
        }

        //Cross Movement
        if (canCross) {


            // crossSideRoll above 0.5 puts the left cross point at negative z and the right one at
            // positive z; below 0.5 swaps them.
            if (crossSideRoll > 0.5f)
            {
                CrossPointZLeft = Random.Range(-8f, -4f);
            }
            else if (crossSideRoll < 0.5f)
            {
                CrossPointZLeft = Random.Range(4f, 8f);
            }

            // A roll of exactly 0.5 matches neither branch, so both cross points keep their
            // default of 0.
            if (crossSideRoll > 0.5f)
            {
                CrossPointZRight = Random.Range(4f, 8f);
            }
            else if (crossSideRoll < 0.5f)
            {
                CrossPointZRight = Random.Range(-8f, -4f);
            }

            // Each cross enemy ends its diagonal on the opposite side: a right-cross enemy heads
            // for XPointLeft and a left-cross one for XPointRight.
            XPointLeft = Random.Range(-4f, -1.5f);
            XPointRight = Random.Range(1.5f, 4f);
        }

        text = GetComponent<Text>();
        // HealthBar is read only when isBoss is set; the bar's maximum is health truncated to int.
        if (isBoss) HealthBar.GetComponent<HealthBar>().SetMaxHealth((int)health);
    }
		

    private void Update()
    {
        // A boss overwrites the saved value each frame with its flag.
        if (isBoss) PlayerPrefs.SetInt("BossIsDeath", BossIsDeath);

        Debug.Log(health);

		//Sign
        if(this.transform.position.x > -6.5 && this.transform.position.x < 6.5 && this.transform.position.z > -13 && this.transform.position.z < 13 )
        {
            signLeg = 0;
            Sign.SetActive(false);
        }

		//Move Straight
        if (moveStraight)
        {
            // Calling the two visibility handlers in this order runs the off-field destroy checks
            // each frame and leaves the component enabled.
            StraightMovement();
            OnBecameInvisible();
			OnBecameVisible();
		}

        //Move Sinus
        else if (moveSinus)
        {            
            SinusMovement();
            OnBecameInvisible();
			OnBecameVisible();
		}

        //Move Left/Right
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

        //Move Random
        else if (randomStraight)
        {
            // Infinite lines along the field edges: top at z 11, bottom at z -11, left at x -4.5
            // and right at x 4.5. LineLineIntersection uses only their direction plus one point on
            // each.
            Vector3 lineA1 = new Vector3(8f, 0f, 11f) - new Vector3(-8f, 0f, 11f); //Top/ Obere Begrenzung
			Vector3 lineA2 = new Vector3(8f, 0f, -11f) - new Vector3(-8f, 0f, -11f); //Bottom/ Untere Begrenzung
            Vector3 lineA3 = new Vector3(-4.5f, 0f, 14f) - new Vector3(-4.5f, 0f, -14f); //Left/ Linke Begrenzung
            Vector3 lineA4 = new Vector3(4.5f, 0f, 14f) - new Vector3(4.5f, 0f, -14f); //Right/ Rechte Begrenzung

            // The three random legs as direction vectors: spawn to B at (pointbX, -20), B to C at
            // (pointcX, pointcZ), and C to D at (pointdX, 16).
            Vector3 line1 = new Vector3(pointbX, 0f, -20f) - pointA; //Top left line
            // Starts at z -20, the real leg target, where line1 ends.
            Vector3 line2 = new Vector3(pointcX, 0f, pointcZ) - new Vector3(pointbX, 0f, -20f); //Bottom left line
            Vector3 line3 = new Vector3(pointdX, 0f, 16f) - new Vector3(pointcX, 0f, pointcZ); //Right line
            

            // Leg A runs until z reaches -20. Vector3.MoveTowards returns the target exactly once
            // it is within one step, so the exact z == -20 test on the next branch does succeed.
            if (legBState == 0 && transform.position.z > -20) //Linie A
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(pointbX, 0, -20) - transform.position, new Vector3(0, 0, 0));
                RandomStraightToB();

				if (!Turn)
				{
					signLeg = 1;
					Turn = true;
				}
				if (signLeg == 1)
				{
					Sign.SetActive(true);
				}

				//Top
				LineLineIntersection(out Vector3 LineA1inter, new Vector3(-8f, 0f, 11f), lineA1, pointA, line1);
				//Left
				LineLineIntersection(out Vector3 LineA3inter, new Vector3(-4.5f, 0f, -14f), lineA3, pointA, line1);
				//Right
				LineLineIntersection(out Vector3 LineA4inter, new Vector3(4.5f, 0f, -14f), lineA4, pointA, line1);
				// Example: a spawn at (0, 0, 16) with pointbX 8 gives line1 (8, 0, -36). It meets
				// z 11 after 5/36 of its length, at x about 1.11, inside ±4.5, so the sign sits on
				// the top edge. A crossing beyond ±4.5 means the leg enters through a side
				// instead. If spawn x equals pointbX, line1 is parallel to both side lines, and
				// those give Vector3.zero.
				if (LineA1inter.x >= -4.5 && LineA1inter.x <= 4.5)
				{
					// (0, -1, 0, 0) is a half turn about the y axis.
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA1inter;
				}
				else if (LineA1inter.x < -4.5)
				{
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA3inter;
				}
				else if (LineA1inter.x > 4.5)
				{
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA4inter;
				}


				OnBecameVisible();
			}
            else if (transform.position.z == -20 && legCState == 1)
            {
                // Advances to leg B once; moving legCState from 1 to 0 keeps this branch from
                // firing again.
                legBState ++;
                legCState = 0;
            }
            else if (legCState == 0) //Linie B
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

				//Bottom
				LineLineIntersection(out Vector3 LineA2inter, new Vector3(-8f, 0f, -11f), lineA2, 
                    new Vector3(pointbX, 0f, -20f), line2);
				//Left
				LineLineIntersection(out Vector3 LineA3inter2, new Vector3(-4.5f, 0f, -14f), lineA3,
                    new Vector3(pointbX, 0f, -20f), line2);
				//Right
				LineLineIntersection(out Vector3 LineA4inter2, new Vector3(4.5f, 0f, -14f), lineA4,
                    new Vector3(pointbX, 0f, -20f), line2);
				// Same placement as leg A, but against the bottom edge at z -11, because leg B
				// starts below it at z -20.
				if (LineA2inter.x >= -4.5 && LineA2inter.x <= 4.5)
				{
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA2inter;
				}
				else if (LineA2inter.x < -4.5)
				{
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA3inter2;
				}
				else if (LineA2inter.x > 4.5)
				{
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA4inter2;
				}


				// && binds tighter than ||, so each half pairs the position test with the sign of
				// pointcX. Leg C ends once x passes pointcX in that direction; pointcZ is not
				// checked.
				if (transform.position.x >= pointcX && pointcX > 0f || transform.position.x <= pointcX && pointcX < 0) //Linie C
                {
                    legCState = 2;
                    legDState = 0;
                }

				OnBecameVisible();
			}
            else if (legDState == 0)
            {
                // Leg D heads for z 16 and ends only through the destroy check in
                // OnBecameInvisible once z passes 15.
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

				//Left
				LineLineIntersection(out Vector3 LineA3inter3, new Vector3(-4.5f, 0f, -14f), lineA3,
                    new Vector3(pointcX, 0f, pointcZ), line3);
				//Right
				LineLineIntersection(out Vector3 LineA4inter3, new Vector3(4.5f, 0f, -14f), lineA4,
                    new Vector3(pointcX, 0f, pointcZ), line3);
				// Leg D starts at pointcX, outside a side edge, so the sign goes on the left edge
				// when pointcX is below -9 and on the right edge when it is above 9.
				if (pointcX < -9f)
                {
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA3inter3;
				}
                else if (pointcX > 9f)
				{
					Sign.transform.rotation = new Quaternion(0f, -1f, 0f, 0f);
					Sign.transform.position = LineA4inter3;
				}

				OnBecameInvisible();
				OnBecameVisible();
            }
        }

		//Move in a Cross
		else if (canCross) {

            // Cross phase 1 slides along z, keeping x, down to this side's cross point. Within 0.5
            // of it crossPointReached becomes 1, and the diagonal covers the rest.
            if (isLeftCross && transform.position.z > CrossPointZLeft && crossPointReached == 0)
            {
                ToCrossPoint();
                if (transform.position.z <= CrossPointZLeft + 0.5)
                {
                    crossPointReached ++;
                }
            }
            else if (isRightCross && transform.position.z > CrossPointZRight && crossPointReached == 0)
            {
                ToCrossPoint();
                if (transform.position.z <= CrossPointZRight + 0.5)
                {
                    crossPointReached ++;
                }
            }

            else if (crossPointReached == 1 && crossLegPending == 1)
            {
                // Example: with a roll of 0.7, a right-cross enemy stops near a z between 4 and 8,
                // say 6, then moves diagonally to (XPointLeft, 0, -2), for instance (-3, 0, -2).
                if (isRightCross)
                {
                    transform.rotation = Quaternion.LookRotation(new Vector3(XPointLeft, 0, CrossPointZRight - 8) - transform.position, new Vector3(0, 0, 0));
                }
                else if (isLeftCross)
                {
                    transform.rotation = Quaternion.LookRotation(new Vector3(XPointRight, 0, CrossPointZLeft - 8) - transform.position, new Vector3(0, 0, 0));
                }
                CrossMovement();

                // The exact x comparison works because MoveTowards lands exactly on the target,
                // and x matches the target x only at the end of the diagonal.
                if (isLeftCross && transform.position.x == XPointRight)
                {
                    crossLegPending = 0;
                }
                else if (isRightCross && transform.position.x == XPointLeft)
                {
                    crossLegPending = 0;
                }
            }

            else if (crossLegPending == 0)
            {
                // Phase 3 turns a half turn about y and moves straight down in z; the object is
                // destroyed below z -15, one unit before the -16 target.
                transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
                ToCrossPointDeath();

                if (transform.position.z < -15)
                {
                    Destroy(gameObject);
                }

               
            }
    }

    
		//State Machine
		if (isBoss) {
            // This runs outside the else-if chain, so a boss also runs whichever mode flag is set,
            // and both can write the position in the same frame.
            BossMovement();
		}
	}


    /// <summary>
    /// Unity calls this when the renderer leaves every camera, and Update also calls it directly.
    /// The enabled = false set here is undone by the OnBecameVisible call that follows it.
    /// </summary>
    private void OnBecameInvisible()
    {
        enabled = false;

        // Random-path enemies leave by the top once z is above 15. Any other enemy, or a
        // random-path one not yet past 15, is destroyed below z -21 or at |x| of 15 or more. Leg
        // B's target of z -20 sits just inside -21, so the turn there survives.
        if (randomStraight && transform.position.z > 15)//Case Random Movement
        {
            Destroy(gameObject);
        }
        else if (transform.position.z < -21  || transform.position.x >= 15 || transform.position.x <= -15)
        {
            Destroy(gameObject);
        }
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }
    
    private void SinusMovement()
    {
        // Moves the baseline backwards along the object's facing at moveSpeed units per second.
        pos -= transform.forward * Time.deltaTime * moveSpeed;
        // The offset along transform.right swings between -magnitude and +magnitude with a period
        // of 2π/frequency seconds. It is driven by Time.time, so enemies with the same frequency
        // share a phase.
        transform.position = pos + transform.right * Mathf.Sin(Time.time * frequency) * magnitude;
    }

    private void StraightMovement()
    {
        // Sets the Rigidbody velocity each frame; a positive zSpeed moves the enemy toward
        // negative z.
        rb.velocity = new Vector3(xSpeed, 0, -zSpeed);
    }

    private void ToCrossPoint()
    {
        if (isRightCross) { 
        var stepToCrossPoint = zSpeedCross * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, CrossPointZRight), stepToCrossPoint);
        }
        else if (isLeftCross)
        {
            var stepToCrossPoint = zSpeedCross * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, CrossPointZLeft), stepToCrossPoint);
        }
    }

    private void CrossMovement()
    {
        if (isRightCross)
        {
            var stepOnCross = zSpeedCross * Time.deltaTime;

            // The diagonal's target is the opposite side's x, 8 units below this side's cross
            // point.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(XPointLeft, 0f, CrossPointZRight - 8f), stepOnCross);
        }
        else if (isLeftCross)
        {
            var stepOnCross = zSpeedCross * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(XPointRight, 0f, CrossPointZLeft - 8f), stepOnCross);
        }
    }

    private void ToCrossPointDeath()
    {
        if (isRightCross)
        {
            var stepOnCross = zSpeedCross * Time.deltaTime;

            // Keeps x and heads for z -16 at zSpeedCross.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, -16), stepOnCross);
        }
        else if (isLeftCross)
        {
            var stepOnCross = zSpeedCross * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0f, -16), stepOnCross);
        }
    }

    private void Right()
	{
		// Right drives toward negative x and Left toward positive x, both at xxSpeed.
		rb.velocity = new Vector3(-xxSpeed, 0, 0);
	}

	private void Left()
	{
		rb.velocity = new Vector3(xxSpeed, 0, 0);
	}

    private void RandomStraightToB() 
    {
        var step = maxSpeed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(pointbX, 0, -20), step);
    }

    private void RandomStraightToC()
    {
        var step = maxSpeed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(pointcX, 0, pointcZ), step);
    }

    private void RandomStraightToD()
    {
        var step = maxSpeed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(pointdX, 0, 16), step);
    }

    private void BossMovement()
    {
        var Bossstep = bossSpeed * Time.deltaTime; // calculate distance to move
        // Approaches (0, 0, 9) at bossSpeed units per second and holds there, since MoveTowards
        // does not overshoot.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, 9), Bossstep);
    }


    //Line line intersection

    public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
    {
        Vector3 lineVec3 = linePoint2 - linePoint1;
        Vector3 crossVec1and2 = Vector3.Cross(lineVec1, lineVec2);
        Vector3 crossVec3and2 = Vector3.Cross(lineVec3, lineVec2);

        // planarFactor near zero means the lines are coplanar, and a non-zero cross product means
        // they are not parallel. Both must hold for a single meeting point.
        float planarFactor = Vector3.Dot(lineVec3, crossVec1and2);

        //Is coplanar and not parallel
        if ( Mathf.Abs(planarFactor) < 0.0001f && crossVec1and2.sqrMagnitude > 0.0001f)
        {
            // s counts how many lineVec1 lengths from linePoint1 the meeting point lies. Example:
            // the top edge from (-8, 0, 11) along (16, 0, 0) and line1 from (0, 0, 16) along (8,
            // 0, -36) give s of about 0.57, at x about 1.11.
            float s = Vector3.Dot(crossVec3and2, crossVec1and2) / crossVec1and2.sqrMagnitude;
            intersection = linePoint1 + (lineVec1 * s);
            return true;
        }
        else
        {
            // Parallel or non-coplanar lines return false with Vector3.zero as the point.
            intersection = Vector3.zero;
            return false;
        }
    }

    //Die/ Destroy

    private void Boom()
    {
        Debug.Log("Treffer");
    }
    public void TakeDamage(int damage)
    {
        // Health is a float that takes int damage. For example, 500 health and three hits of 200
        // leave 300, then 100, then -100, and the third hit kills.
        health -= damage;
        // The boss bar gets health truncated to int, which can be negative on the killing hit.
        if (isBoss) HealthBar.GetComponent<HealthBar>().SetHealth((int)health);

        // Only the first hit at zero health kills; later hits in the same frame find it dying.
        if (health <= 0f && !isDead)
        {
            isDead = true;
            // Destroy takes effect at the end of the frame, so Boom and the drop roll below still
            // run on this object.
            Die();
            Boom();

            dropResult = Random.Range(0, dropChance);

            if (dropResult == 0)
            {
                // The drop spawns at the death position, rotated 90 degrees about x.
                Instantiate(LowDrop, transform.position, Quaternion.Euler(90, 0, 0));
            }
        }

        
    }
    void Die()
    {
        if (isBoss)
        {
            BossIsDeath = 1;
            // Written at once because Update, which otherwise rewrites the key each frame, stops
            // running after the object is destroyed.
            PlayerPrefs.SetInt("BossIsDeath", BossIsDeath);
        }
        
        Destroy(gameObject);
    }
}
