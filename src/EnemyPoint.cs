/*
 * Runs a one-hit point enemy. Touching the Player or a Shield sets a flag, and on the next Update
 * the enemy adds 1 coin. It then spawns its death effect, sound and a "+1" bubble and destroys
 * itself. Because the object is destroyed in the same Update that pays out, the reward is given
 * only once.
 */
using UnityEngine;
using TMPro;

public class EnemyPoint: MonoBehaviour
{
    GameManager gameManager;
    GameObject obj;
    public GameObject deadEffect;
    public GameObject deadSound;
    int timeAnim;
    bool Died;
    int pointHelmet;
    public GameObject bublePoint;
    Vector3 bublePointOffsetPos;
    // Start is called before the first frame update
    void Start()
    {
        obj = GameObject.Find("GameManager");
        gameManager = obj.GetComponent<GameManager>();
        Died = false;
        bublePointOffsetPos = new Vector3(2f,1f, 0);
        pointHelmet = 1;
        
    }

    void Update()
    {
        // The reward is handled here rather than in the trigger, so it happens at most once per
        // Update even if several triggers fire in one frame.
        if (Died){
            gameManager.countCoin += pointHelmet;
            Instantiate(deadEffect, transform.position, Quaternion.identity);
            Instantiate(deadSound, transform.position, Quaternion.identity);
            GameObject newBubble = Instantiate(bublePoint, transform.position +bublePointOffsetPos, Quaternion.identity);
            newBubble.transform.GetChild(0).transform.GetChild(0).transform.gameObject.GetComponent<TextMeshPro>().text = "+"+pointHelmet.ToString();
			// The bubble is kept for 2 seconds. The enemy is removed at once.
			Destroy(newBubble, 2f);
            Destroy(gameObject);
        }
        
    }

    

    

    public void OnTriggerEnter(Collider other){
        if (other.gameObject.tag == "Player")
		{
			Died = true;
		}

        if (other.gameObject.tag == "Shield")
		{
			Died = true;
		}

    }

}
