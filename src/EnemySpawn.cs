/*
 * Spawns hazards ahead of the player, with waves that grow with the GameManager's difficulty
 * level, and shows a one-time description panel when some of them first appear. Each frame, unless
 * the player has died, Update advances one timer per hazard kind, recomputes the spawn points from
 * the player's position and resets the spike and cloud layout offsets. It then runs the level
 * blocks, which call the spawn helpers in loops. The first giant, flying sword and black cloud
 * instantiate a description panel that slows the game through GameManager, and its button later
 * calls closeNotifDesc to resume.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;



public class EnemySpawn : MonoBehaviour
{
    public GameObject giantEnemy;
    GameObject newGiantEnemy;
    public GameObject enemy;
    GameObject newEnemy;

    int enemies;

    int giantEnemies = 1;

    Transform playerTransform;
    float spawnZ;
    public float spawnZgiant;
    public float enemyDistance;
    float enemyGiantDistance;
    public float playerDistance;
    /// <summary>
    /// Every spawn point is measured from the player's z plus this value. A player at z 100 gets
    /// regular enemies at z 135, giants from 138, clouds from 139, spikes from 141, the bird base
    /// at 145 and the end wall at 147, before each helper adds its own offset.
    /// </summary>
    float longDistance = 35f;
    public int amountEnemy;


    public float spawnTimer;
    public float spawnTimerGiant;

    Vector3 spawnPos;
    Vector3 spawnPosGiant;

    GameObject player;
    PlayerMotor _player;
    float posX;

    GameManager gmScript;


    //spike
    public GameObject spikeToSpawn;
    Vector3 spawnSpikePos;
    public float spawnTimerSpike;
    public int countSpike;
    float newposspikeZ;

    //cloud
    public GameObject cloudToSpawn;
    Vector3 spawnCloudPos;
    public float spawnTimerCloud;
    public int countCloud;
    float newposCloudZ;
    /// <summary>
    /// First cloud interval at levels 15 to 30; each cloud wave there draws the next one.
    /// </summary>
    float spawnTimeCloud = 7f;
    
    //bird
    public GameObject birdToSpawn;
    Vector3 spawnBirdPos;
    public float spawnTimerBird;
    public int countBird;
    float newposBirdZ;
    /// <summary>
    /// Offset that spawnBird adds to spawnBirdPos; it keeps its last value between calls.
    /// </summary>
    Vector3 newPosBird;

    //it gives the notif of the enemies 



    GameObject parentNotifEnemies;
    ListNotifiationsHorizontal addNotif;

    public GameObject parentNotifEnemyDesc;
    public GameObject notifEnemyDesc;
    /// <summary>
    /// Each counter below is incremented before it is compared with this limit, so each description
    /// shows at most once per instance. The first call counts 1 &lt; 2 and shows; the second counts
    /// 2 and does not.
    /// </summary>
    int maxShowNed = 2;

    int countShowNedGiant;
    int countShowNedBird;
    int countShowNedCloud;

    /// <summary>
    /// Time since a description panel appeared; Update reads it only while playnotifEnemyDesc is
    /// true.
    /// </summary>
    public float playTimerNed;

    /// <summary>
    /// Set by notifDesc and cleared by Update once the close listener is attached, or by
    /// closeNotifDesc.
    /// </summary>
    bool playnotifEnemyDesc;

    /// <summary>
    /// Latest description panel; Update and the notifDesc variants read its children, so notifDesc
    /// must have set it first.
    /// </summary>
    GameObject newNotif;
    public Button okayButton;


    //end wall
    public GameObject endWallSpawn;
    Vector3 spawnEndWallPos;
    public float spawnTimerEndWalld;
    float newposEndWallZ;
    public int countEndWall = 1;

    bool sp;

    int shownotifSave;
    

    void Start()
    {
       
        player = GameObject.FindGameObjectWithTag("Player");
        _player = player.GetComponent<PlayerMotor>();
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        gmScript = transform.GetComponent<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {

        // Returning before the timers advance freezes every spawn clock while the player is dead,
        // so no wave builds up.
        if(_player.died == true)
        {
            return;
        }

        // One random x per frame, so every regular enemy spawned in the same frame shares it.
        posX = UnityEngine.Random.Range(-1f, 1f);
        spawnTimer += Time.deltaTime;
        spawnTimerGiant += Time.deltaTime;
        spawnTimerSpike += Time.deltaTime;
        spawnTimerCloud += Time.deltaTime;
        spawnTimerBird += Time.deltaTime;

        // Recomputed every frame so waves follow the player; giants, spikes, clouds and birds use
        // x 0 and follow only z.
        spawnPos = new Vector3(playerTransform.position.x + posX, playerTransform.position.y + 7f, playerTransform.position.z + longDistance);
        spawnPosGiant = new Vector3(0, playerTransform.position.y + 7f, playerTransform.position.z + longDistance + 3f);
        spawnSpikePos = new Vector3(0, 0, playerTransform.position.z + longDistance + 6f);
        spawnCloudPos = new Vector3(0, 0, playerTransform.position.z + longDistance + 4f);
        spawnBirdPos = new Vector3(0, 0, playerTransform.position.z + longDistance + 10f);
        spawnEndWallPos= new Vector3(0, 0, playerTransform.position.z + longDistance + 12f);
        // Each wave of spikes or clouds is laid out from its spawn position.
        newposspikeZ = 0;
        newposCloudZ = 0;

      


        // Runs only in the frames after notifDesc has shown a panel.
        if (playnotifEnemyDesc)
        {
            playTimerNed+= Time.deltaTime;

            // The panel's child at index 5 is taken to hold the close Button.
            okayButton = newNotif.transform.GetChild(5).transform.GetComponent<Button>();


            // With Time.timeScale at 0.05 from notifDesc, and if it stays there, 0.1 scaled
            // seconds take about two real seconds.
            if (playTimerNed >=0.1f)
            {
                // Clearing the flag in the same step attaches closeNotifDesc once per panel; the
                // value 1 is not read again until a notifDesc variant resets it to 0.
                playTimerNed = 1;
                playnotifEnemyDesc = false;
                //close button
                okayButton.onClick.AddListener(closeNotifDesc);  
            }
        }


        // From level 31 upward nothing spawns. The blocks below do not exclude each other: level 4
        // runs both the 2–4 block and the level-4 block, and level 12 runs both the 10+ block and
        // the 12–14 block, and blocks for one hazard share its timer.
        if (gmScript.dificultLevel < 31)
        {
           
            //spawning enemies
            //level 1
            
            if (gmScript.dificultLevel == 1 )
            {
              
                // Level 1 has spikes every 6 s. Range(1, 2) on ints excludes 2, so countSpike is
                // always 1.
                if (spawnTimerSpike >= 6f)
                {
                    
                    countSpike = UnityEngine.Random.Range(1, 2);

                    for (int i = 0; i < countSpike; i++)
                        {
                            spawnSpike(countSpike);
                        }
                        spawnTimerSpike = 0;
                }

                if (spawnTimer >= 2)
                {
                    // Three to five regular enemies every 2 s.
                    enemies = UnityEngine.Random.Range(3, 6);

                    for (int i = 0; i < enemies; i++)
                    {
                        spawnEnemy(enemies);
                    }

                    
                    spawnTimer = 0;
                }         
            }


            //level 2

            if (gmScript.dificultLevel == 2)
            {
                // Level 2 runs this before the 2–4 block, which resets spawnTimerGiant in the same
                // frame, so the giant description and the first giant appear together at the 7 s
                // mark.
                if(gmScript.levelUpPanel == false)
                {
                    // GetInt returns 0 for a missing key, so on a first run 0 <= 1 passes;
                    // notifDescGiant stores 3, which fails this check in later frames and
                    // sessions.
                    if (PlayerPrefs.GetInt("SHOW_NOTIF_ENEMY_1") <= 1)
                    {
                        if (spawnTimerGiant >= 7f)
                        {
                            notifDescGiant();
                        }
                    }
                }
                
            }


            // Levels 2 to 4 get one or two spikes every 7 s and three to five enemies every 2 s.
            // One giant comes every 7 s, since Range(1, 2) always gives 1.
            if (gmScript.dificultLevel == 2 || gmScript.dificultLevel == 3 || gmScript.dificultLevel ==4)
            {
                if (spawnTimerSpike >= 7f)
                {
                    countSpike = UnityEngine.Random.Range(1, 3);

                    for (int i = 0; i < countSpike; i++)
                    {
                         spawnSpike(countSpike);
                    }
                    spawnTimerSpike = 0;
                }

                if (spawnTimer >= 2)
                {
                    enemies = UnityEngine.Random.Range(3, 6);

                    for (int i = 0; i < enemies; i++)
                    {
                        spawnEnemy(enemies);
                    }

                    spawnTimer = 0;
                }

                // The giant timer is not reset while the level-up panel is open, so if 7 s have
                // gathered a giant comes in the first frame after it closes.
                if(gmScript.levelUpPanel == false)
                {
                    if (spawnTimerGiant >= 7f)
                    {
                        giantEnemies = UnityEngine.Random.Range(1, 2);

                        for (int i = 0; i < giantEnemies; i++)
                        {
                            spawnGiantEnemy(giantEnemies);
                        }
                        spawnTimerGiant = 0;
                    }
                }
                
               
            }



            //level 4

            if (gmScript.dificultLevel == 4)
            {
                if(gmScript.levelUpPanel == false)
                {
                    // Level 4 adds one sword every 18 s. On a first run its description is shown
                    // in the same frame, just before the spawn.
                    if(spawnTimerBird >= 18)
                    {

                        if(PlayerPrefs.GetInt("SHOW_NOTIF_ENEMY_2") <= 1)
                        {
                            notifDescBird();
                        }

                        countBird = UnityEngine.Random.Range(1, 2);

                        for (int i = 0; i < countBird; i++)
                        {
                            spawnBird(countBird);
                        }

                        spawnTimerBird = 0;
                    }
                }
               
            }






            // Level 5 has one or two spikes every 7 s and five to seven enemies every 2 s. It adds
            // one bird every 17 s and one or two giants every 7 s, with no level-up panel check.
            if (gmScript.dificultLevel == 5)
            {

                if (spawnTimerSpike >= 7f)
                {
                    countSpike = UnityEngine.Random.Range(1, 3);

                    for (int i = 0; i < countSpike; i++)
                    {
                        spawnSpike(countSpike);
                    }
                    spawnTimerSpike = 0;
                }

                if (spawnTimer >= 2)
                {
                    enemies = UnityEngine.Random.Range(5, 8);

                    for (int i = 0; i < enemies; i++)
                    {
                        spawnEnemy(enemies);
                    }

                    spawnTimer = 0;
                }

                if (spawnTimerBird >= 17)
                {
                    countBird = UnityEngine.Random.Range(1, 2);

                    for (int i = 0; i < countBird; i++)
                    {
                        spawnBird(countBird);
                    }

                    spawnTimerBird = 0;
                }

                if (spawnTimerGiant >= 7f)
                {
                    giantEnemies = UnityEngine.Random.Range(1, 3);

                    for (int i = 0; i < giantEnemies; i++)
                    {
                        spawnGiantEnemy(giantEnemies);
                    }
                    spawnTimerGiant = 0;
                }
            }



            // Levels 6 and 7 always get two spikes, since Range(2, 3) gives 2. They have five to
            // eight enemies, one or two giants every 7 s and one bird every 15 s.
            if (gmScript.dificultLevel == 6 || gmScript.dificultLevel == 7)
            {

                if (spawnTimerSpike >= 7f)
                {
                    countSpike = UnityEngine.Random.Range(2, 3);
                    for (int i = 0; i < countSpike; i++)
                    {
                        spawnSpike(countSpike);
                    }
                    spawnTimerSpike = 0;
                }

               

                if (spawnTimer >= 2)
                {
                    enemies = UnityEngine.Random.Range(5, 9);
                    for (int i = 0; i < enemies; i++)
                    {
                        spawnEnemy(enemies);
                    }

                    spawnTimer = 0;
                }

                if (spawnTimerGiant >= 7f)
                {
                    giantEnemies = UnityEngine.Random.Range(1, 3);

                    for (int i = 0; i < giantEnemies; i++)
                    {
                        spawnGiantEnemy(giantEnemies);
                    }
                    spawnTimerGiant = 0;
                }

                if (spawnTimerBird >= 15)
                {
                    countBird = UnityEngine.Random.Range(1, 2);

                    for (int i = 0; i < countBird; i++)
                    {
                        spawnBird(countBird);
                    }

                    spawnTimerBird = 0;
                }
            }



            // From level 10 the >= 10 block below takes over these waves.
            if (gmScript.dificultLevel >= 8 && gmScript.dificultLevel <= 9)
            {
                if (spawnTimer >= 2)
                {
                    // Levels 8 and 9 have five to nine enemies every 2 s.
                    enemies = UnityEngine.Random.Range(5, 10);

                    for (int i = 0; i < enemies; i++)
                    {
                        spawnEnemy(enemies);
                    }

                    spawnTimer = 0;
                }


                if (spawnTimerSpike >= 7f)
                {
                    countSpike = UnityEngine.Random.Range(2, 3);
                    for (int i = 0; i < countSpike; i++)
                    {
                        spawnSpike(countSpike);
                    }
                    spawnTimerSpike = 0;
                }
                if (spawnTimerGiant >= 7f)
                {
                    // One to three giants every 7 s.
                    giantEnemies = UnityEngine.Random.Range(1, 4);

                    for (int i = 0; i < giantEnemies; i++)
                    {
                        spawnGiantEnemy(giantEnemies);
                    }
                    spawnTimerGiant = 0;
                }
                if (spawnTimerBird >= 13)
                {
                    // Range(1, 1) returns its minimum when both bounds match, so one bird comes
                    // every 13 s.
                    countBird = UnityEngine.Random.Range(1, 1);

                    for (int i = 0; i < countBird; i++)
                    {
                        spawnBird(countBird);
                    }

                    spawnTimerBird = 0;
                }
            }


            // The level 15-19 giants and the level 20-30 spikes come from their own blocks below.
            if (gmScript.dificultLevel >= 10)
            {       

                // Three to seven spikes every 7 s, only for levels 10 to 19.
                if (spawnTimerSpike >= 7f && gmScript.dificultLevel < 20)
                {
                    countSpike = UnityEngine.Random.Range(3, 8);
                    for (int i = 0; i < countSpike; i++)
                    {
                        spawnSpike(countSpike);
                    }
                    spawnTimerSpike = 0;
                }

                // One bird every 10 s. At levels 20 to 30 the block below resets this shared timer
                // at 8 s, so this check never reaches 10 there.
                if(spawnTimerBird >= 10)
                {
                    countBird = UnityEngine.Random.Range(1, 2);

                    for (int i = 0; i < countBird; i++)
                    {
                        spawnBird(countBird);
                    }

                    spawnTimerBird = 0;
                }

                //enemies level 10
                if (spawnTimer >= 2)
                {
                    // Seven to fourteen enemies every 2 s, for every level from 10 to 30.
                    enemies = UnityEngine.Random.Range(7, 15);

                    for (int i = 0; i < enemies; i++)
                    {
                        spawnEnemy(enemies);
                    }

                    spawnTimer = 0;
                }

                // Two giants every 4 s, since Range(2, 3) gives 2, at levels 10–14 and 20–30.
                if (spawnTimerGiant >= 4f && (gmScript.dificultLevel < 15 || gmScript.dificultLevel > 19))
                {
                    giantEnemies = UnityEngine.Random.Range(2, 3);

                    for (int i = 0; i < giantEnemies; i++)
                    {
                        spawnGiantEnemy(giantEnemies);
                    }
                    spawnTimerGiant = 0;
                }

               


            }





            // Clouds start at level 11, not at 10. Two clouds come every 8 s, and on a first run
            // the description is shown just before them.
            if (gmScript.dificultLevel == 11)
            {
                if(gmScript.levelUpPanel == false)
                {
                    if (spawnTimerCloud >= 8)
                    {
                        if (PlayerPrefs.GetInt("SHOW_NOTIF_ENEMY_3") <= 1)
                        {
                            notifDescCloud();
                        }

                        countCloud = UnityEngine.Random.Range(2, 3);

                        for (int i = 0; i < countCloud; i++)
                        {
                            spawnCloud(countCloud);
                        }


                        spawnTimerCloud = 0;
                    }
                }
                
                   
            }



            // Levels 12 to 14 repeat level 11's clouds without the description.
            if (gmScript.dificultLevel >= 12 && gmScript.dificultLevel <=14 )
            {
                if(gmScript.levelUpPanel == false)
                {
                    if (spawnTimerCloud >= 8)
                    {
                        countCloud = UnityEngine.Random.Range(2, 3);

                        for (int i = 0; i < countCloud; i++)
                        {
                            spawnCloud(countCloud);
                        }


                        spawnTimerCloud = 0;
                    }
                }
               
            }




            if (gmScript.dificultLevel >= 15 && gmScript.dificultLevel <=19 )
            {
                // The next wave's time is drawn at each wave, so the cloud interval varies
                // between 7 and 19 seconds.
                if (spawnTimerCloud >= spawnTimeCloud)
                {
                    // Three to five clouds per wave.
                    countCloud = UnityEngine.Random.Range(3, 6);

                    for (int i = 0; i < countCloud; i++)
                    {
                        spawnCloud(countCloud);
                    }

                    spawnTimerCloud = 0;
                    spawnTimeCloud = UnityEngine.Random.Range(7, 20);
                }

                // Three or four giants every 6 s; the 4-second giants of the 10+ block are
                // excluded at these levels.
                if (spawnTimerGiant >= 6)
                {
                    giantEnemies = UnityEngine.Random.Range(3, 5);

                    for (int i = 0; i < giantEnemies; i++)
                    {
                        spawnGiantEnemy(giantEnemies);
                    }
                    spawnTimerGiant = 0;
                }
            }



            if (gmScript.dificultLevel >= 20  && gmScript.dificultLevel <= 30)
            {
                // Cloud waves of five to nine. spawnTimeCloud carries over from the 15–19 block,
                // so the first interval here can be any value it drew there.
                if (spawnTimerCloud >= spawnTimeCloud)
                {
                    countCloud = UnityEngine.Random.Range(5, 10);

                    for (int i = 0; i < countCloud; i++)
                    {
                        spawnCloud(countCloud);
                    }

                    spawnTimerCloud = 0;
                    spawnTimeCloud = UnityEngine.Random.Range(7, 20);
                }

              

                if (spawnTimerBird >= 8)
                {
                    // Two or three birds every 8 s; this is the only bird source at these levels.
                    countBird = UnityEngine.Random.Range(2, 4);

                    for (int i = 0; i < countBird; i++)
                    {
                        spawnBird(countBird);
                    }

                    spawnTimerBird = 0;
                }

                if (spawnTimerSpike >= 7f)
                {
                    // Ten to fourteen spikes every 7 s, the only spikes at these levels. With z
                    // gaps of 1 to 9, a wave of 10 stretches up to 81 units past its first spike.
                    countSpike = UnityEngine.Random.Range(10, 15);
                    for (int i = 0; i < countSpike; i++)
                    {
                        spawnSpike(countSpike);
                    }
                    spawnTimerSpike = 0;
                }



            }



  

        }
    }


     void notifDesc()
    {
        // UI draws later siblings on top, so index 8 raises the panel above its siblings;
        // closeNotifDesc moves it back to 0.
        parentNotifEnemyDesc.transform.SetSiblingIndex(8);
        for (int i = 0; i < 1; i++)
        {
            newNotif = Instantiate(notifEnemyDesc, notifEnemyDesc.transform.position, Quaternion.identity);
            // Passing false keeps the prefab's local layout under the parent instead of its world
            // position.
            newNotif.transform.SetParent(parentNotifEnemyDesc.transform, false);

            newNotif.GetComponent<Animator>().SetBool("Play", true);
            newNotif.GetComponent<AudioSource>().Play();
            

            playnotifEnemyDesc = true;


            // Time.timeScale is set after pauseGame, so 0.05 is the scale that remains when this
            // method returns.
            gmScript.pauseGame();
            Time.timeScale = 0.05f;
            gmScript.countPaused = true;
        }
    }


    void notifDescGiant()
    {
        // Stored before anything else, so the PlayerPrefs check in Update fails from the next
        // frame and in later sessions.
        PlayerPrefs.SetInt("SHOW_NOTIF_ENEMY_1", 3);
        parentNotifEnemyDesc.transform.SetSiblingIndex(8);
        playTimerNed = 0;
       




        countShowNedGiant += 1;


        if (countShowNedGiant < maxShowNed)
        {
            notifDesc();

            // Child 2 takes the title and child 3 the body text. The giant panel leaves the icon
            // group at child 4 as the prefab has it.
            newNotif.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = "GIANT";
            newNotif.transform.GetChild(3).gameObject.GetComponent<TextMeshProUGUI>().text = "Don't hit that giant, it will destroy you !! Double jump to destroy it.";
        }                                                                                                                                                                 
    }



    void notifDescBird()
    {
        PlayerPrefs.SetInt("SHOW_NOTIF_ENEMY_2", 3);
        parentNotifEnemyDesc.transform.SetSiblingIndex(8);
        playTimerNed = 0;

        countShowNedBird += 1;

        if (countShowNedBird < maxShowNed)
        {
            notifDesc();

            newNotif.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = "FLYING SWORD";
            newNotif.transform.GetChild(3).gameObject.GetComponent<TextMeshProUGUI>().text = "Careful, flying sword will destroy you, avoid them!!";
            // The sword panel shows icon 0 of child 4 and hides icon 3.
            newNotif.transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(true);
            newNotif.transform.GetChild(4).transform.GetChild(3).gameObject.SetActive(false);
        }
    }

    void notifDescCloud()
    {
        PlayerPrefs.SetInt("SHOW_NOTIF_ENEMY_3", 3);
        parentNotifEnemyDesc.transform.SetSiblingIndex(8);
        playTimerNed = 0;
        
        countShowNedCloud += 1;

        if (countShowNedCloud < maxShowNed)
        {
            notifDesc();

            newNotif.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = "BLACK CLOUD";
            newNotif.transform.GetChild(3).gameObject.GetComponent<TextMeshProUGUI>().text = "Careful, black cloud will decrease your speed and helmet!!";
            // The cloud panel shows icon 2 of child 4 and hides icon 3.
            newNotif.transform.GetChild(4).transform.GetChild(2).gameObject.SetActive(true);
            newNotif.transform.GetChild(4).transform.GetChild(3).gameObject.SetActive(false);
        }
    }

    public void closeNotifDesc()
    {
        parentNotifEnemyDesc.transform.SetSiblingIndex(8);
        Debug.Log("clicked");
        // countPaused is cleared before pauseGame runs, so that call sees it false.
        gmScript.countPaused = false;
        gmScript.pauseGame();
        playnotifEnemyDesc = false;
        // Index 0 places the panel behind its siblings again.
        parentNotifEnemyDesc.transform.SetSiblingIndex(0);
        parentNotifEnemyDesc.transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("Play", false);
        parentNotifEnemyDesc.transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("Hide", true);
        // The 0.5 s delay leaves time for the Hide animation. Child 0 is taken to be the open
        // panel.
        Destroy(parentNotifEnemyDesc.transform.GetChild(0).gameObject, 0.5f);
    }


    public void spawnEnemy(int amount)
    {

        

            // Each call places one enemy at this frame's spawnPos, so the enemies of one wave
            // start at the same point.
            newEnemy = Instantiate(enemy, spawnPos, Quaternion.identity);
        
    }



    public void spawnGiantEnemy(int amountGiant)
    {

        
            newGiantEnemy = Instantiate(giantEnemy, spawnPos, Quaternion.identity);
            Vector3 newPos = new Vector3(0, 5, spawnPosGiant.z);


            float newGiantPosZ = UnityEngine.Random.Range(1f, 9f);
            // The giant is created at spawnPos, then moved to x 0, y 5 and 1 to 9 units past
            // spawnPosGiant; a player at z 100 puts it between z 139 and 147.
            newGiantEnemy.transform.position = (newPos) + (Vector3.forward * newGiantPosZ);

    }



    public void spawnSpike(int amountSpike)
    {
        GameObject spike = Instantiate(spikeToSpawn, spawnSpikePos, Quaternion.identity);
        Vector3 newSpikePos = new Vector3(0, -1.6f, spawnSpikePos.z);

        // The z offset grows with each spike of a wave and starts again at 0 in the next frame.
        spike.transform.position = (newSpikePos) + (Vector3.forward * newposspikeZ);

        // For example, draws of 4 and 7 place a three-spike wave at offsets 0, 4 and 11.
        newposspikeZ += UnityEngine.Random.Range(1f, 9f);
    }


    public void spawnCloud(int amountCloud)
    {
        
        GameObject cloud = Instantiate(cloudToSpawn, spawnCloudPos, Quaternion.identity);
        // Each cloud gets its own height between 4 and 11.
        Vector3 newCloudPos = new Vector3(0, UnityEngine.Random.Range(4f,11f), spawnCloudPos.z);

        cloud.transform.position = (newCloudPos) + (Vector3.forward * newposCloudZ);

        // Gaps of 3 to 13 units; a three-cloud wave with draws 5 and 10 sits at offsets 0, 5 and
        // 15.
        newposCloudZ += UnityEngine.Random.Range(3f, 13f);

        
    }


    public void spawnBird(int amount)
    {
        // Levels 1 to 9 keep birds at heights 0 to 4, and from level 10 they range up to 10.
        if (gmScript.dificultLevel >= 1 && gmScript.dificultLevel <= 9)
        {
            newPosBird = new Vector3(0, UnityEngine.Random.Range(0f, 4f), 80);
        }

        if (gmScript.dificultLevel >= 10)
        {
            newPosBird = new Vector3(0, UnityEngine.Random.Range(0f, 10f), 80);
        }

       
        
            // The extra 80 on z puts birds at the player's z plus 125, well beyond the other
            // hazards.
            GameObject birdy = Instantiate(birdToSpawn, spawnBirdPos + newPosBird, Quaternion.identity);

        // Each bird gets a random speed between 15 and 20 on its BirdMotor.
        birdy.gameObject.GetComponent<BirdMotor>().speed = UnityEngine.Random.Range(15f, 20f);
    }


}
