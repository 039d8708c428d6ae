/*
 * Drives a giant enemy straight toward the player along -z at a random speed. Each frame it
 * updates a distance readout on a notification entry that it takes from ListNotifiationsHorizontal
 * in Start. The readout is the z gap to the player divided by 20 and passed through SmoothStep
 * toward maxValue. The notification is removed once the giant is within 13 units ahead of the
 * player. The giant itself is destroyed when it passes the player or falls below y = -2. Touching
 * a Shield kills it, which awards 2 coins and shows a "+2" bubble.
 */
using UnityEngine;
using TMPro;

public class EnemyGiant: MonoBehaviour
{
    GameManager gameManager;
    GameObject obj;
    PlayerMotor _player;
    GameObject player;
    CharacterController controller;
    private Vector3 moveVector;
    [SerializeField] float speed;
    private Transform playerTransform;
    public bool die;
    public GameObject deadEffect;
    public GameObject deadSound;
    Collider targetChildCol;
    public float giantPos;
    float smoothCount;
    public GameObject giantPosObj;
    string giantPosText;
    [SerializeField] float maxValue;
    float t;
    float calculatePos;
    Animator animatorDistance;
    int pointHelmet;
    public GameObject bublePoint;
    Vector3 bublePointOffsetPos;
    GameObject parentNotifEnemies;
    ListNotifiationsHorizontal getNotif;
    public GameObject getNotifObj;
    public int getListCountNotif;

    void Awake(){
       
    }
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        _player = player.GetComponent<PlayerMotor>();
        controller = GetComponent<CharacterController>();
        // Each giant gets its own speed between 2 and 3 units per second.
        speed = Random.Range(2f, 3f);
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        die = false;
        
        giantPosObj = GameObject.Find("distanceGiantText");
        animatorDistance = giantPosObj.GetComponent<Animator>();
        
        obj = GameObject.Find("GameManager");
        gameManager = obj.GetComponent<GameManager>();

        parentNotifEnemies = GameObject.FindWithTag("NotifEnemies");
        getNotif = parentNotifEnemies.GetComponent<ListNotifiationsHorizontal>();

        pointHelmet = 2;
        bublePointOffsetPos = new Vector3(2f,1.5f, 0);
        // CloneUiInformation is called before listNotif[0] is read, so the entry this giant takes
        // is the one at index 0 after cloning. Child 2 is switched on and child 3 off to show the
        // giant variant of the entry.
        getNotif.CloneUiInformation();
        getListCountNotif = getNotif.listCount;
        if(getNotif.listNotif[0]){
            getNotifObj = getNotif.listNotif[0].gameObject;
            getNotifObj.transform.GetChild(2).gameObject.SetActive(true);
            getNotifObj.transform.GetChild(3).gameObject.SetActive(false);
        }
        
    }

    // Update is called once per frame
    void Update()
    {  
		Moving();

    }

    private void Moving(){

        if (die)
        {
            Died();
        }
        else
        {
            moveVector.z = -speed;
        }
        
        controller.Move(moveVector * Time.deltaTime);
        giantPos = transform.position.z - playerTransform.position.z;
        // For example, a giant at z = 60 with the player at z = 20 gives giantPos = 40 and
        // calculatePos = 2.0, which SmoothStep then blends toward maxValue by t.
        calculatePos = giantPos / 20f;
        giantPosText = Mathf.SmoothStep(calculatePos, maxValue, t).ToString("0.0")+ "m"; 

        if(transform.position.z < playerTransform.position.z){
            giantPos = 0;
            // Once the giant is behind the player it is removed after a 2-second delay rather than
            // at once.
            Destroy(gameObject, 2f);
        }
        if(transform.position.y <= -2){
            Destroy(getNotifObj);
            Destroy(gameObject);
        }
        // The notification entry goes away 13 units before the giant reaches the player, so the
        // readout stops before the pass.
        if(transform.position.z < playerTransform.position.z + 13 ){
            Destroy(getNotifObj);
        }
        else if (getNotifObj != null){
            getNotifObj.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text =  giantPosText;
        }

    }

    public void Died(){

        Instantiate(deadEffect, transform.position, Quaternion.identity);
        // pointHelmet is fixed at 2 in Start, so a kill adds 2 to the GameManager coin count.
        gameManager.countCoin += pointHelmet;
        GameObject newBubble = Instantiate(bublePoint, transform.position +bublePointOffsetPos, Quaternion.identity);
        // The bubble prefab must have its TextMeshPro on its first child's first child.
        newBubble.transform.GetChild(0).transform.GetChild(0).transform.gameObject.GetComponent<TextMeshPro>().text = "+"+pointHelmet.ToString();
		Destroy(newBubble, 2f);
		Destroy(gameObject);
    }

    public void OnTriggerEnter(Collider other){
        if (other.gameObject.tag == "Shield")
		{
			Died();
		}
    }



}
