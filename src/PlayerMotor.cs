/*
 * Moves a forward-running player with a CharacterController. Each Update checks for death and the
 * end sequence, pins x to 0, and moves the player forward at speed under scaled gravity. It then
 * plays the chosen character's ultimate, sets jump animations and landing dust, and counts down
 * the shield, super-speed, wing-item and cloud-attack timers. Jump is the one source of upward
 * impulses and its rules change with gmScript.dificultLevel (up to 9, 10 to 19, 20 to 30, 31 and
 * up). Fields carry the shared state: currentJump counts jumps since the last grounded frame,
 * max_jump and countFly limit air jumps, and coolDownUltimate arms the ultimate. The flags
 * shieldActive, SSActive, FlySkillItem and attackFly are never set true in this class, but Update
 * lowers them when their timers run out. OnTriggerEnter only sets flags such as died,
 * endGamePlayer, animTextPlay and a giant's die, and Update acts on them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class PlayerMotor : MonoBehaviour {

    public CharacterController controller;
    /// <summary>
    /// Multiplies Physics.gravity.y for falling. Update resets it to 2 whenever currentJump is 0,
    /// and on levels up to 9 raises it to 4 above y 5 on a second jump, so high double jumps come
    /// down faster.
    /// </summary>
    private float gravityScale = 2.0f;
    public Vector3 moveVector;
    /// <summary>
    /// The y velocity that a grounded, falling moveVector is reset to; Update sets it to 0 on every
    /// grounded frame, so landing drops the fall speed built up in the air.
    /// </summary>
    private float verticalVelocity = 0.0f;
    public float speed = 7.0f;
    /// <summary>
    /// Base run speed for the current level; speedUp writes it, the speed power-ups add their bonus
    /// to it, and speed is restored from it when they end.
    /// </summary>
    public float currentSpeed;

    public float jumpForce = 11.0f;
    /// <summary>
    /// Weaker impulse used from the third jump on, on levels 10 to 30 and with the wing item.
    /// </summary>
    private float minJumpForce = 5.0f;
    /// <summary>
    /// Copy of jumpForce from Start, so the grounded branch of Update can restore jumpForce after
    /// air jumps lowered it to minJumpForce.
    /// </summary>
    public float currentJumpforce = 0.0f;
    private float moveForce = 10.0f;


    public bool died;
    private Animator animator;
    private float currentposZ;
    [SerializeField]
    public GameObject jumpEffect;
    public GameObject litleJumpEffect;
    private bool goJump = false;
    private float timeJump;

    public GameObject runEffect;
    public GameObject superRunEffect;
    private float runEffTime = 0.0f;
    private Vector3 runEffPos;
    private bool onGround;

    //Jump Setup
    public int currentJump = 1;
    /// <summary>
    /// Caps the jumps Jump allows before the next grounding, with currentJump counting them. Start
    /// sets 2, plus canFly on levels 10 to 19 (with canFly 5 that is 7); the Jump path for levels
    /// up to 9 forces it back to 2.
    /// </summary>
    public int max_jump = 0;
    /// <summary>
    /// Counts Jump calls since currentJump was last 0. At a landing, 1 or more spawns little dust
    /// and 2 or more also spawns big dust; values below 3 and below 2 also pick the jump sound and
    /// its pitch.
    /// </summary>
    public int jumpEffectTime = 0;

    /// <summary>
    /// Counts down from durationShield while shieldActive; in this class only Start sets it back to
    /// durationShield, and the card ring shows it as a fraction of 5 seconds.
    /// </summary>
    public float timeShield;
    public TextMeshPro durationShieldText;
    public float durationShield;
    public bool shieldActive = false;
    public GameObject shieldEffect;

    //Camera Effect
    GameObject mainCamera;
    public CameraShake cameraShake;
    CameraFollow mainCameraFollow;

    GameObject gameManager;
    GameManager gmScript;
    public GameObject giantEnemy;
    EnemyGiant giantEnemyScript;
    public bool shotGiant = false;

    //IncreaseWeight
    GameObject pointText;
    Animator animPoint;
    float timeTextAnim = 0.0f;
    bool animTextPlay = false;

    //Shield Animation
    Animator shieldAnim;
    bool shieldExpired = false;

    //wings animation
    Animator wingsAnim;
    public bool wingsAnimExpired = false;
    Vector3 newPosBuble = new Vector3(0, 1, 2);
    /// <summary>
    /// UI cards for each active power-up. Update drops destroyed entries every frame (a destroyed
    /// Unity object compares equal to null), so element 0 is the live card whose fill is updated
    /// and which is destroyed when its timer ends.
    /// </summary>
    public List<GameObject> listWingslNotif = new List<GameObject>();
    public List<GameObject> listShieldlNotif = new List<GameObject>();
    public List<GameObject> listBootlNotif = new List<GameObject>();
    public List<GameObject> listCloudlNotif = new List<GameObject>();
    GameObject enemy;

    GameObject soundMngrObj;
    SoundManager soundManager;

    //Power ups
    public float superSpeed;
    public bool SSActive = false;
    public float superSpeedTimer;
    public float superSpeedDuration;

    CloudBurnPoint cloudScript;
    public bool FlySkill = false;
    public bool attackFly = false;
    public float getFlyTimer;
    public float attackDuration;
    public float flySpeed = 3.0f;

    public bool FlySkillItem = false;
    public float itemFlyTimer;

    public GameObject bubleWings;
    public float decreaseSpeed;

    GameObject displaySpell;

    /// <summary>
    /// Element 0 becomes displaySpell on levels from 10 up. Its child 4 switches between a ready
    /// icon (child 0, holding the flight count text) and a spent icon (child 1).
    /// </summary>
    public List<GameObject> haveSpell = new List<GameObject>();

    /// <summary>
    /// Extra air jumps per grounding on levels 10 to 19. countFly is what remains: it drops by one
    /// from the third jump and refills to canFly on the ground or once every jump has been used.
    /// </summary>
    public int canFly = 5;
    public int countFly;

    private string countFlyText;

    public int countCloud;

    public bool endGamePlayer = false;
    public GameObject wallEnd;

    public GameObject bublePoint;

    //get chracter num
    public int choosedNumCharacter = 0;
    /// <summary>
    /// True while the ultimate plays. timerUltimate holds its elapsed scaled time and is parked at
    /// 2.0 when it ends, which is outside every timing window.
    /// </summary>
    private bool ultimate = false;
    public bool autoFillUltimate = false;
    private float timerUltimate;

    public GameObject[] unltimateButtons;
    public Image[] countDownUltimateUI;
    public GameObject[] countDownUltimateUIAnim;

    //sound
    public GameObject ultimateSoundNotif;
    /// <summary>
    /// Charge from 0 to 1, shown as the button fill. At 1, Space starts the ultimate; each frame
    /// the ultimate plays sets it back to 0.
    /// </summary>
    public float coolDownUltimate = 0.0f;
    public float coolDownUlti = 0.0f;
    public GameObject thunderEffect;
    public GameObject soundThunder;
    public GameObject lightUltimate;
    public GameObject fireball;
    public GameObject soundFireball;

    // Use this for initialization
    void Start () {

        // Reads the saved character index (0 and 1 choose the wings animator and the ultimate).
        // Caches camera, game manager, sound and UI objects by tag, name or child index. Copies
        // the base values that later restores rely on, then sets the jump limit for the level.
        // Child indices used here and in Update (0 shown with the shield, 3 holding wings, 4 shown
        // with super speed, 7 shown when the charge is full) must match the hierarchy.
        choosedNumCharacter = PlayerPrefs.GetInt("CHOOSED_CHARACTER");

        // The shield timer starts full; once it runs out, Update leaves it at 0.
        timeShield = durationShield;
    	controller = GetComponent<CharacterController>();

		animator = GetComponent<Animator>();


        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        cameraShake = mainCamera.GetComponent<CameraShake>();
        mainCameraFollow = mainCamera.GetComponent<CameraFollow>();

        gameManager = GameObject.Find("GameManager");
        gmScript = gameManager.GetComponent<GameManager>();
        cloudScript = transform.Find("StormCloudEffect").gameObject.GetComponent<CloudBurnPoint>();

        runEffPos = new Vector3(transform.position.x, -0.8f, transform.position.x);


        //GiantEnemy Check Position
        shotGiant = false;
        //Give points when defeates the enemy
        pointText = GameObject.Find("PointKilled");
        animPoint = pointText.GetComponent<Animator>();
        // Play false and Stop true leave the killed-points text idle; animTextPlay later flips
        // both for 0.2 seconds.
        animPoint.SetBool("Play", false);
        animPoint.SetBool("Stop", true);
        //shield
        shieldAnim = transform.GetChild(0).gameObject.GetComponent<Animator>();
        //Wings
        if(choosedNumCharacter == 0)
        {
            wingsAnim = transform.GetChild(3).transform.GetChild(0).gameObject.GetComponent<Animator>();
        }

        if (choosedNumCharacter == 1)
        {
            wingsAnim = transform.GetChild(3).transform.GetChild(1).gameObject.GetComponent<Animator>();
        }

        wingsAnim.SetBool("Play", false);
        wingsAnim.SetBool("Stop", true);
        shieldExpired = false;

        enemy = GameObject.FindGameObjectWithTag("Enemy");
        wallEnd = GameObject.FindGameObjectWithTag("WALL_END");

        
        // The shield child starts hidden and Update shows it only while shieldActive.
        transform.GetChild(0).gameObject.SetActive(false);

        soundMngrObj = GameObject.Find("Sounds");
        soundManager = soundMngrObj.GetComponent<SoundManager>();



        // Seeds the base speed from the inspector value; on any level of 1 or more, speedUp
        // overwrites both values every frame unless a power-up flag is set.
        currentSpeed = speed;
        superSpeedTimer = superSpeedDuration;

        currentJumpforce = jumpForce;

        // The cloud-attack timer is filled only here, so it counts down from attackDuration.
        getFlyTimer = attackDuration;

        //jump
        max_jump = 2;
        // Flight charges are added to max_jump only on levels 10 to 19.
        if (gmScript.dificultLevel >= 10 && gmScript.dificultLevel <= 19)
        {
            countFly = canFly;
            max_jump += countFly;
        }
    }

    // Update is called once per frame
    void Update () {

        // Order matters here. Death and end checks come first. Movement then uses the speed set by
        // the previous frame's speedUp. After that come the ultimate, the grounding resets,
        // animations and power-up timers, and last the difficulty rules that set jumpForce and the
        // wing state for the next Jump.
        if (died == true)
        {
            // Plays the death sound, deactivates the player so no further Update runs, stops the
            // points text and saves the score; the return skips the rest of this frame.
            soundManager.deadPlayerSound();


            this.gameObject.SetActive(false);

            animPoint.SetBool("Play", false);
            animPoint.SetBool("Stop", true);
            //storeData point
            gmScript.savePoint();


            return;
        }


        if(endGamePlayer == true)
        {

            // While the end sequence runs, Jump is called every frame and time slows to 0.2. Below
            // y -0.6, dust spawns every frame, forward speed drops to 0 and time returns to 1.
            // Below y -7 the end panel opens; clearing endGamePlayer means it opens only once.
            Jump();
            Time.timeScale = 0.2f;
            animator.SetBool("run", false);
            animator.SetBool("jump", true);


            if (transform.position.y <= -0.6f)
            {
                Instantiate(jumpEffect, transform.position, Quaternion.identity);
                speed = 0.0f;
                Time.timeScale = 1f;
            }


            if (transform.position.y <= -7.0f)
            {
                gmScript.endPanelShow();
                Debug.Log("EndScene");
                endGamePlayer = false;
            }
        }

        //Restrict the position of X
        if(transform.position.x > 0.1f)
        {
            // Both branches write x = 0 and keep y and z, so the player stays on the x = 0 lane
            // whatever pushed it sideways.
            Vector3 newposition = new Vector3(0.0f, transform.position.y, transform.position.z);
            transform.position = newposition;
        }
        else
        {
            Vector3 newposition = new Vector3(0.0f, transform.position.y, transform.position.z);
            transform.position = newposition;
        }

        //Remove the Enemy from the list
        listWingslNotif.RemoveAll(list_item => list_item == null);
        listShieldlNotif.RemoveAll(list_item => list_item == null);
        listBootlNotif.RemoveAll(list_item => list_item == null);
        listCloudlNotif.RemoveAll(list_item => list_item == null);

        // Forward speed is read before speedUp runs, so a level change reaches moveVector.z one
        // frame later.
        moveVector.z = speed;
        speedUp();

        //X - Forward Axis | Y - Upward Axis
        // On the ground the fall speed starts again from verticalVelocity, so it does not build up.
        if (controller.isGrounded && moveVector.y < 0)
        {
            moveVector.y = verticalVelocity;
        }
        // Each frame y changes by gravity times gravityScale times deltaTime. With gravity -9.81,
        // scale 2 and a 0.02 s frame that is about -0.39, so an 11 jump peaks after about 28
        // frames.
        moveVector.y = moveVector.y + Physics.gravity.y * gravityScale * Time.deltaTime;
		// Move takes a displacement, hence the deltaTime scale; the isGrounded reads later in this
		// Update reflect this move.
		controller.Move (moveVector * Time.deltaTime);

        if(autoFillUltimate)
        {
            // Adds 0.001 per frame, not per second, so filling 0 to 1 takes 1000 frames, about 17
            // seconds at 60 frames per second.
            coolDownUltimate += 0.001f;
        }


        //FOR ZEUS 
        if(choosedNumCharacter == 0)
        {
            // Once the tutorial count saved in PlayerPrefs reaches 2, only this character's
            // ultimate button is shown.
            if (PlayerPrefs.GetInt("PlayTutorial") >= 2)
            {
                unltimateButtons[0].gameObject.SetActive(true);
                unltimateButtons[1].gameObject.SetActive(false);
            }

            // Space starts the ultimate if the charge is full and otherwise jumps. When no
            // ultimate is playing, the timer is zeroed again.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                zeusUltimate();
                if (ultimate == false)
                {
                    timerUltimate = 0;
                }
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                Jump();
            }

            countDownUltimateUI[0].fillAmount = coolDownUltimate;
            // A full charge is clamped to exactly 1 and shows the ready animation and child 7; any
            // lower value hides both.
            if (coolDownUltimate >= 1.0f)
            {
                coolDownUltimate = 1.0f;
                countDownUltimateUIAnim[0].SetActive(true);
                transform.GetChild(7).gameObject.SetActive(true);
            }
            else
            {
                countDownUltimateUIAnim[0].SetActive(false);
                transform.GetChild(7).gameObject.SetActive(false);
            }

            //Play Ultimate (Fire Attack - Fire Ball Attac - One Hit Attack - Call Zeus)
            if (ultimate)
            {
                // Uses scaled deltaTime, so the half-speed window below stretches the ultimate in
                // real time.
                timerUltimate += Time.deltaTime;
                

                coolDownUltimate = 0.0f;

                //FIND ENEMIES
                GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
                // Only one enemy is looked up per frame, so enemies are cleared one at a time
                // across frames; each one destroyed adds a coin.
                if (enemy != null)
                {
                    int countPts = 1;

                    // At 60 fps the first enemy found gets a thunder bolt on each frame from 0 to
                    // 0.1 s, about 6 bolts, and is destroyed on the first frame past 0.1 s. Each
                    // later enemy is destroyed on the frame it is found, at most one per frame,
                    // until 1.0 s.
                    Vector3 pointPosition = new Vector3(enemy.transform.position.x, 14.0f, enemy.transform.position.z);
                    //thunder
                    Instantiate(thunderEffect, pointPosition, Quaternion.identity);

                    // Enemies are destroyed, and paid for, from 0.1 s on.
                    if (timerUltimate >= 0.1f)
                    {
                        gmScript.countCoin += countPts;
                        Vector3 bublePointOffsetPos = new Vector3(2, 1, 0);
                        GameObject newBubble = Instantiate(bublePoint, enemy.transform.position + bublePointOffsetPos, Quaternion.identity);
                        newBubble.transform.GetChild(0).transform.GetChild(0).transform.gameObject.GetComponent<TextMeshPro>().text = "+" + countPts.ToString();
                        Destroy(newBubble, 2);

                        Instantiate(jumpEffect, enemy.transform.position, Quaternion.identity);

                        Destroy(enemy);
                    }

                    //light
                    if (timerUltimate >= 0.2f && timerUltimate <= 0.4f)
                    {
                        Vector3 lightPos = new Vector3(0, 17, 0);
                        GameObject lightEffect = Instantiate(lightUltimate, transform.position + lightPos, Quaternion.identity);
                        Destroy(lightEffect, 0.1f);
                    }
                }



                // From 0.1 to 0.3 s time runs at half speed, and from 0.31 s it runs at 1. A frame
                // that falls between 0.3 and 0.31 leaves the scale unchanged.
                if(timerUltimate >= 0.1f && timerUltimate <= 0.3f)
                {
                    Time.timeScale = 0.5f;
                }
                else if(timerUltimate >= 0.31f || ultimate == false)
                {
                    Time.timeScale = 1f;
                }
                
                

                // After 1 s of scaled time the ultimate stops.
                if (timerUltimate >= 1.0f)
                {
                    ultimate = false;
                    timerUltimate = 2.0f;
                }
            }
        }

            //FOR POSIEDON
        if(choosedNumCharacter == 1 )
        {

            if (PlayerPrefs.GetInt("PlayTutorial") >= 2)
            {
                unltimateButtons[1].gameObject.SetActive(true);
                unltimateButtons[0].gameObject.SetActive(false);
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                fireBallUltimate();
                if (ultimate == false)
                {
                    timerUltimate = 0;
                }
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                Jump();
            }

            countDownUltimateUI[1].fillAmount = coolDownUltimate;
            if (coolDownUltimate >= 1.0f)
            {
                coolDownUltimate = 1.0f;
                countDownUltimateUIAnim[1].SetActive(true);
                transform.GetChild(7).gameObject.SetActive(true);
            }
            else
            {
                countDownUltimateUIAnim[1].SetActive(false);
                transform.GetChild(7).gameObject.SetActive(false);
            }

            //Play Ultimate (Fire Attack - Fire Ball Attac - One Hit Attack - Call Zeus)
            if (ultimate)
            {
                timerUltimate += Time.deltaTime;

                coolDownUltimate = 0.0f;

                GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");

                if(enemy != null)
                {

                    int countPts = 1;

                    // The fireball sound plays on every frame inside the windows 0.1 to 0.3, 0.7
                    // to 0.8 and 1.1 to 1.3 s, each with a random pitch from 0.5 to 1.2, but only
                    // while an enemy exists.
                    if ((timerUltimate >= 0.1f && timerUltimate <= 0.3f) || (timerUltimate >= 0.7f && timerUltimate <= 0.8f) || (timerUltimate >= 1.1f && timerUltimate <= 1.3f))
                    {

                        GameObject fireballSound = Instantiate(soundFireball, transform.position, Quaternion.identity);
                        fireballSound.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.5f, 1.2f);
                    }

                    // This ultimate destroys enemies only from 0.5 s, one per frame with one coin
                    // each, until it ends at 1.5 s.
                    if(timerUltimate >= 0.5f)
                    {
                        gmScript.countCoin += countPts;
                        Vector3 bublePointOffsetPos = new Vector3(2, 1, 0);
                        GameObject newBubble = Instantiate(bublePoint, enemy.transform.position + bublePointOffsetPos, Quaternion.identity);
                        newBubble.transform.GetChild(0).transform.GetChild(0).transform.gameObject.GetComponent<TextMeshPro>().text = "+" + countPts.ToString();
                        Destroy(newBubble, 2);

                        Instantiate(jumpEffect, enemy.transform.position, Quaternion.identity);

                        Destroy(enemy);

                    }


                }



                // A fireball spawns on every frame of the ultimate, enemy or not. The integer
                // Range excludes its upper bound, so x offsets run -4 to 3 and z offsets -15 to
                // 14. The ball starts 15 above the player, is shifted along z and pushed down and
                // forward.
                int posX = UnityEngine.Random.Range(-4, 4); //randomize position x
                int posZ = UnityEngine.Random.Range(-15, 15); //randomize position z

                Vector3 spawnPosition = new Vector3(transform.position.x + posX, transform.position.y + 15.0f, transform.position.z);
                GameObject fireBall = Instantiate(fireball, spawnPosition, Quaternion.identity);
                fireBall.transform.position = spawnPosition + (Vector3.forward * posZ);
                fireBall.GetComponent<Rigidbody>().AddForce(0, -1300f, 1000f);

                if (timerUltimate >= 0.1f && timerUltimate <= 0.3f)
                {
                    Time.timeScale = 0.5f;
                }
                else if (timerUltimate >= 0.31f || ultimate == false)
                {
                    Time.timeScale = 1f;
                }



                if (timerUltimate >= 1.5f)
                {
                    ultimate = false;
                    timerUltimate = 2.0f;
                }
            }
        }
        //END ULTI PLAYING

        //Speedup
        #region Speedup
        if (controller.isGrounded)
        {
            // On grounded frames: spawn run dust, clear the fall speed and jump count, and restore
            // jumpForce. The difficulty block below may still change jumpForce before the next
            // Jump.
            runEffectActive();

            verticalVelocity = 0.0f;
            currentJump = 0;

            jumpForce = currentJumpforce;
        }


        // Holds on every grounded frame, because gravity was already added this frame, unless a
        // Jump earlier in this Update set y positive.
        if (controller.isGrounded && moveVector.y < 0)
        {
            animator.SetBool("run", true);
            animator.SetBool("jump", false);
            animator.SetBool("jumpFly", false);
            soundManager.PlaySound("RUN");
            soundManager.audioSource.volume = 0.8f;
            soundManager.audioSource.pitch = 1.1f;
        }

        // A rising first jump plays the jump animation and clears shotGiant. A rising second jump
        // plays the flying jump and sets shotGiant, so the giant's head trigger kills only after a
        // second jump.
        if (moveVector.y > 0 && currentJump == 1)
        {
            shotGiant = false;
            animator.SetBool("run", false);
            animator.SetBool("jumpFly", false);
            animator.SetBool("jump", true);
        }

        if (moveVector.y > 0 && currentJump == 2 )
        {
            shotGiant = true;
            animator.SetBool("run", false);
            animator.SetBool("jumpFly", true);
            animator.SetBool("jump", false);
        }



        // Both checks run on the same landing frame, so two or more jumps spawn big and little
        // dust together. The counter is cleared just below because currentJump is 0 on this
        // grounded frame, so dust spawns once per landing.
        if (controller.isGrounded && moveVector.y < 0 && jumpEffectTime >= 2)
        {
            jumpDust();
        }

        if (controller.isGrounded && moveVector.y < 0 && jumpEffectTime >= 1)
        {
            litleJumpDust();
        }

        if (currentJump == 0)
        {
            jumpEffectTime = 0;
            gravityScale = 2.0f;
        }

		if(currentJump >= 1)
		{
			// While airborne, runEffTime is held at 0.1, so on the first grounded frame
			// runEffectActive passes 0.1 and spawns dust at once.
			runEffTime = 0.1f;
		}


        //Play Shield Expire
        if(shieldExpired == true)
        {
            shieldAnim.SetBool("Play", false);
            shieldAnim.SetBool("Stop", false);
            shieldAnim.SetBool("Expired", true);
        }

        //wings
        if (wingsAnimExpired == true)
        {
            // Uses wingsAnimExpired from the previous frame, because the difficulty block later in
            // Update sets it.
            wingsAnim.SetBool("Play", true);
            wingsAnim.SetBool("Stop", false);
            
        }
        else
        {
            wingsAnim.SetBool("Play", false);
            wingsAnim.SetBool("Stop", true);
        }

        if (shieldActive == true)
        {
            // The card fill is timeShield / 5, so with durationShield 5 it drains from 1 to 0. The
            // animation plays at 3 s or more, shows expiring at 2 s or less, and keeps its state
            // in between. At 0 the child hides, the card is destroyed and the flag clears.
            // listShieldlNotif must hold a card while the shield is on.
            transform.GetChild(0).gameObject.SetActive(true);

            timeShield -= Time.deltaTime;


            GameObject newShield = listShieldlNotif[0].gameObject;
            newShield.transform.GetChild(5).transform.gameObject.GetComponent<Image>().fillAmount = timeShield / 5.0f;

            //animation expire
            if (timeShield <= 2.0f)
            {
                shieldAnim.SetBool("Play", false);
                shieldAnim.SetBool("Stop", false);
                shieldAnim.SetBool("Expired", true);
            }

            if (timeShield >= 3.0f)
            {
                shieldAnim.SetBool("Play", true);
                shieldAnim.SetBool("Stop", false);
                shieldAnim.SetBool("Expired", false);
            }

            if (timeShield <= 0.0f)
            {

                transform.GetChild(0).gameObject.SetActive(false);
                timeShield = 0.0f;


                Destroy(newShield);
                shieldActive = false;
            }
        }


        if (SSActive == true)
        {
            // Same countdown for super speed, with child 4 and the boot card. At 0, speed returns
            // to the base speed, and on levels up to 4 the camera zooms back in.
            transform.GetChild(4).gameObject.SetActive(true);

            

            superSpeedTimer -= Time.deltaTime;

            GameObject newBoot = listBootlNotif[0].gameObject;
            newBoot.transform.GetChild(5).transform.gameObject.GetComponent<Image>().fillAmount = superSpeedTimer / 5.0f;

            if (superSpeedTimer <= 0.0f)
            {
                speed = currentSpeed;
                superSpeedTimer = 0.0f;

                transform.GetChild(4).gameObject.SetActive(false);

                if (gmScript.dificultLevel <= 4)
                {
                    mainCameraFollow.zoomIn = true;
                }

                Destroy(newBoot);

                SSActive = false;
            }
        }

        if (FlySkillItem == true)
        {
            // countFly copies max_jump every frame. While attackFly is true the item stays on with
            // its timer held at 0 and its icon swapped. Its card is cleared only after attackFly
            // ends and the else branch sees the timer at 0.
            itemFlyTimer -= Time.deltaTime;

            GameObject newFly = listWingslNotif[0].gameObject;
            newFly.transform.GetChild(5).transform.gameObject.GetComponent<Image>().fillAmount = itemFlyTimer / 5.0f;

            countFly = max_jump;

            if(attackFly == true)
            {
                itemFlyTimer = 0.0f;
               

                newFly.transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(false);
                newFly.transform.GetChild(4).transform.GetChild(1).gameObject.SetActive(true);

            }
            else if (itemFlyTimer <= 0.0f)
            {
                speed = currentSpeed;

                Destroy(newFly);
                itemFlyTimer = 0.0f;
                FlySkillItem = false;
            }

        }
        #endregion
        //End Speedup


        //ATTACK
        if(attackFly == true)
        {
            // The cloud attack counts down, and its card shows the fill and countCloud as "Nx".
            // Any rising motion clears FlySkill. At 0, speed is restored, the card destroyed and
            // countCloud zeroed, and max_jump grows by countFly, for example 2 plus 5 gives 7.
            getFlyTimer -= Time.deltaTime;


            wingsAnimExpired = false;

            displaySpell.transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(false);
            displaySpell.transform.GetChild(4).transform.GetChild(1).gameObject.SetActive(true);

            GameObject newFly = listCloudlNotif[0].gameObject;
            newFly.transform.GetChild(5).transform.gameObject.GetComponent<Image>().fillAmount = getFlyTimer / 5.0f;
            newFly.transform.GetChild(3).transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = countCloud.ToString() + "x";

            if(moveVector.y > 0)
            {
                FlySkill = false;
            }

            if (getFlyTimer <= 0.0f)
            {
                speed = currentSpeed;
                Destroy(newFly);
                countCloud = 0;
                getFlyTimer = 0.0f;

                max_jump += countFly;

                attackFly = false;
            }
        }

        //Animation fire
        if(gmScript.dificultLevel >= 31)
        {
            // From level 31, wings stay off and one enemy per frame is removed with a dust effect,
            // without coins.
            wingsAnim.SetBool("Play", false);
            wingsAnim.SetBool("Stop", true);

            GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");

            if (enemy != null)
            {
                Instantiate(jumpEffect, enemy.transform.position, Quaternion.identity);

                Destroy(enemy);
            }
        }

        //DIFFICULTY
        if (gmScript.dificultLevel <= 9)
        {

            // On the ground currentJump is 0, so the first jump uses 11. After it currentJump is 1
            // and the force becomes 13, so the second jump is stronger. These fixed values replace
            // the one restored on the ground.
            if (FlySkillItem == false)
            {
                wingsAnimExpired = false;
                if (transform.position.y > 5.0f && currentJump == 2)
                {
                    gravityScale = 4.0f;
                }

                //Give jump Height to sibol
                if (currentJump == 1)
                {
                    jumpForce = 13.0f;
                }
                else
                {
                    jumpForce = 11.0f;
                }
            }

            else
            {

                wingsAnimExpired = true;
            }
            
        }
        else
        {
            // haveSpell must hold a card on levels from 10 up.
            displaySpell = haveSpell[0].gameObject;

            if (gmScript.dificultLevel >= 10 && gmScript.dificultLevel <= 19)
            {
                // Shows the text that the else branch below built on the previous frame.
                displaySpell.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = countFlyText;
            }

            if (gmScript.dificultLevel >= 20)
            {
                displaySpell.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            }

            if (attackFly == false)
            {

                // Wings show from the second jump onward while no cloud attack runs.
                if (currentJump >= 2)
                {
                    wingsAnimExpired = true;
                }
                else
                {
                    wingsAnimExpired = false;
                }


                if (gmScript.dificultLevel >= 10 && gmScript.dificultLevel <= 19)
                {

                    // Once all max_jump jumps are used, countFly refills to canFly and the spent
                    // icon shows. Otherwise the ready icon shows the count left, which refills on
                    // the ground.
                    if (currentJump == max_jump)
                    {

                        countFly = canFly;
                        displaySpell.transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(false);
                        displaySpell.transform.GetChild(4).transform.GetChild(1).gameObject.SetActive(true);
                    }
                    else
                    {
                        countFlyText = countFly.ToString() + "x";

                        displaySpell.transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(true);
                        displaySpell.transform.GetChild(4).transform.GetChild(1).gameObject.SetActive(false);
                        if (controller.isGrounded)
                        {
                            countFly = canFly;
                        }
                    }
                }
            }
        }


        //Increase Weight of player - EnemyKilled Text
        if (animTextPlay == true)
        {
            // Plays the points text for 0.2 s of scaled time after an enemy trigger, then returns
            // it to idle. A new trigger during that time does not restart the timer.
            animPoint.SetBool("Play", true);
            animPoint.SetBool("Stop", false);

            timeTextAnim += Time.deltaTime;

            if (timeTextAnim >= 0.2f)
            {
                animPoint.SetBool("Play", false);
                animPoint.SetBool("Stop", true);

                timeTextAnim = 0.0f;
                animTextPlay = false;
            }
        }
    }

    public void flySpeedActive()
    {
        // Adds flySpeed to the base speed, but not during a cloud attack. speedUp leaves speed
        // alone only while SSActive, FlySkillItem or attackFly is set; otherwise the next frame's
        // speedUp resets it.
        if(attackFly == false)
        {
            speed = currentSpeed + flySpeed;
        }

    }

    public void SuperSpeedActive()
    {
        // Same rule as flySpeedActive, with the superSpeed bonus.
        if (attackFly == false)
        {
            speed = currentSpeed + superSpeed;
        }
    }

    public void decreaseSpeedActive()
    {

        // Ignores attackFly and adds decreaseSpeed to the base speed, so a negative value slows
        // the run; speedUp may overwrite it on the next frame in the same way.
        speed = currentSpeed + decreaseSpeed;

    }


    /// <summary>
    /// Maps the level to the base speed: 1 to 2 gives 8, 3 to 4 gives 9, 5 to 6 gives 10, 7 to 8
    /// gives 11, 9 to 10 gives 12, and 11 up gives 13. Level 0 or below leaves speed unchanged. It
    /// also writes currentSpeed, so ending power-ups restore the level's speed.
    /// </summary>
    public void speedUp()
    {
        //DIFFICULTY------------------
        if (SSActive == false && FlySkillItem == false && attackFly == false)
        {
            if (gmScript.dificultLevel == 1 || gmScript.dificultLevel == 2)
            {
                speed = 8.0f;
                currentSpeed = speed;
            }
            if (gmScript.dificultLevel == 3 || gmScript.dificultLevel == 4)
            {
                speed = 9.0f;
                currentSpeed = speed;
            }
            if (gmScript.dificultLevel == 5 || gmScript.dificultLevel == 6)
            {
                speed = 10.0f;
                currentSpeed = speed;
            }
            if (gmScript.dificultLevel == 7 || gmScript.dificultLevel == 8)
            {
                speed = 11.0f;
                currentSpeed = speed;
            }

            if (gmScript.dificultLevel == 9 || gmScript.dificultLevel == 10)
            {
                speed = 12.0f;
                currentSpeed = speed;
            }


            //Continous Start Speed
            if (gmScript.dificultLevel >= 11)
            {
                speed = 13.0f;
                currentSpeed = speed;
            }
        }

    }

    private void runEffectActive()
    {
        // Spawns dust every 0.1 s on grounded frames. The spawn point is then moved to 0.4 below
        // the player, and for super-speed dust also 0.5 ahead.
        runEffTime += Time.deltaTime;

        if (SSActive == false)
        {
            if(runEffTime > 0.1f)
            {
                GameObject runDust = Instantiate(runEffect, transform.position + runEffPos, Quaternion.identity);
                runDust.transform.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
                runEffTime = 0.0f;
            }
        }
        else
        {
            if(runEffTime > 0.1f)
            {
                GameObject runDust = Instantiate(superRunEffect, transform.position + runEffPos, Quaternion.identity);
                runDust.transform.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z + 0.5f);
                runEffTime = 0.0f;
            }
        }
    }

	/// <summary>
	/// The three branches are separate ifs. On levels up to 9 or during a cloud attack the first
	/// one runs, and with the wing item the third runs as well. onGround starts false and is only
	/// ever set false, so the gate is max_jump &gt; currentJump.
	/// </summary>
	public void Jump()
    {
        if(gmScript.dificultLevel <= 9 || gmScript.dificultLevel >= 31 || attackFly == true)
        {
            
            // Allows two jumps per grounding: currentJump goes 0 to 1 to 2, and a third press
            // fails because 2 is not greater than 2.
            max_jump = 2;
            jumpEffectTime++;

            if (onGround || max_jump > currentJump)
            {
                currentJump += 1;
                moveVector.y = jumpForce;

                onGround = false;
            }

        }



        if (gmScript.dificultLevel >= 10 && gmScript.dificultLevel <= 19)
        {
            if (attackFly == false)
            {
                // With max_jump 7, presses raise currentJump up to 7. The first two jumps use the
                // full force; after the second, jumpForce drops to 5. Each press from the third on
                // takes one from countFly unless the wing item is on.
                FlySkill = true;

                if (FlySkill == true)
                {

                    jumpEffectTime++;

                    if (onGround || max_jump > currentJump)
                    {
                        currentJump += 1;
                        moveVector.y = jumpForce;

                        onGround = false;
                    }

                    // Air jumps after the first are weaker, minJumpForce instead of the full force; the
                    // grounded branch of Update restores jumpForce from currentJumpforce.
                    if (currentJump >= 2)
                    {
                        jumpForce = minJumpForce;
                    }

                    if (currentJump >= 3 && FlySkillItem == false)
                    {
                        countFly--;
                    }
                }
            }
        }

        if ((gmScript.dificultLevel >= 20 && gmScript.dificultLevel <= 30) || FlySkillItem == true)
        {
            if (attackFly == false)
            {
                FlySkill = true;

                if (FlySkill == true)
                {

                    // There is no gate here: every press sets y to jumpForce, so the player can
                    // keep flapping. From the second press currentJump and jumpEffectTime stay at
                    // 2 and the force is 5. With the wing item on level 5, one press from the
                    // ground passes the first branch and this one, reaching currentJump 2.
                    moveVector.y = jumpForce;

                    currentJump += 1;

                    jumpEffectTime++;

                    if (currentJump >= 2)
                    {
                        jumpForce = minJumpForce;
                        currentJump = 2;
                        jumpEffectTime = 2;
                    }
                }
            }
        }

        //sounds
        if (jumpEffectTime < 3)
        {
            // jumpEffectTime 2 plays the sound at pitch 0.9 to 1.0, 1 reassigns pitch to 0.7 to
            // 0.8 after PlaySound, and 3 or more plays no jump sound.
            soundManager.audioSource.pitch = UnityEngine.Random.Range(0.9f, 1.0f);
            soundManager.PlaySound("JUMP");
        }

        if(jumpEffectTime < 2)
        {
            soundManager.audioSource.pitch = UnityEngine.Random.Range(0.7f, 0.8f);
            
        }

    }


    public void SetSpeed(float modifier)
    {

    }

    public void litleJumpDust()
    {
        // Parented to the player so it moves along, and placed at y -1.8, 1 unit ahead.
        GameObject newJump = Instantiate(litleJumpEffect, transform.position, Quaternion.identity);
        newJump.transform.parent = this.transform;
        newJump.transform.position = new Vector3(transform.position.x, -1.8f, transform.position.z + 1.0f);
    }


    public void jumpDust()
	{
        GameObject newJump = Instantiate(jumpEffect, transform.position
            , Quaternion.identity);
        newJump.transform.parent = this.transform;
        newJump.transform.position = new Vector3(transform.position.x, -1.8f, transform.position.z + 1.0f);
    }


    public void zeusUltimateEffect()
    {

        // The thunder sound object is destroyed after 2.8 s and the light after 0.1 s.
        GameObject thunderSound = Instantiate(soundThunder, transform.position, Quaternion.identity);

        Vector3 lightPos = new Vector3(0, 14, 0);
        GameObject lightEffect = Instantiate(lightUltimate, transform.position + lightPos, Quaternion.identity);
        Destroy(lightEffect, 0.1f);


        Destroy(thunderSound, 2.8f);
        

    }

    public void zeusUltimate()
    {
        // Only a full charge starts the ultimate; otherwise Space acts as a jump.
        if (coolDownUltimate >= 1.0f)
        {
            ultimate = true;
            timerUltimate = 0.0f;

            zeusUltimateEffect();
        }
        else
        {
            Jump();
        }
    }

    public void fireBallUltimateEffect()
    {
        Debug.Log("Fireball");
        // Sets ultimate again; the fireballs and enemy removal come from Update.
        ultimate = true;
    }
    public void fireBallUltimate()
    {
        if (coolDownUltimate >= 1.0f)
        {
            ultimate = true;
            timerUltimate = 0.0f;

            fireBallUltimateEffect();
        }
        else
        {
            Jump();
        }
   
    }


    public void OnTriggerEnter(Collider other)
    {

        // A head hit kills the parent giant only while shotGiant is set, and clearing it means one
        // second jump kills at most one giant.
        if (other.gameObject.tag == "HitHeadGiant" && shotGiant == true)
        {
            giantEnemyScript = other.transform.parent.GetComponent<EnemyGiant>();
            giantEnemyScript.die = true;

            shotGiant = false;
        }
        if (other.gameObject.tag == "HitBodyGiant")
        {
            // Body and crystal hits only set died; Update then runs the death steps.
            died = true;
        }
        





        //Crystal
        if(other.gameObject.tag == "TRAP_CRYSTAL")
        {
            died = true;
        }
        //Check if Player kill the enemy or Obstacles
        if (other.gameObject.tag == "Enemy")
        {
            //Point Anim
            animTextPlay = true;
        }

        if(other.gameObject.tag == "WALL_END")
        {
            // Starts the end sequence that Update runs.
            endGamePlayer = true;
        }
    }
}
