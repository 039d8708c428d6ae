/*
 * Tumbles a fireball and handles what it touches. Hitting ground or an obstacle leaves an
 * explosion effect and sound and removes the fireball. Hitting an enemy adds one coin to the
 * GameManager and shows a "+1" bubble.
 */
using UnityEngine;
using TMPro;

public class fireballMotor : MonoBehaviour
{
    public GameObject effectDestroy;
    public GameObject effectHit;
    public GameObject bublePoint;

    GameObject gameManager;
    GameManager gmScript;

    public GameObject soundExplode;

    // Start is called before the first frame update
    void Start()
    {
        // Requires an object named exactly GameManager in the scene; without it the next line
        // throws.
        gameManager = GameObject.Find("GameManager");
        gmScript = gameManager.GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rotating by random angles from 1 to 5 degrees per axis each frame makes the spin
        // irregular.
        transform.Rotate(Random.Range(1f, 5f), Random.Range(1f, 5f), Random.Range(1f, 5f), Space.Self);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Ground" || other.gameObject.tag == "obstacle")
        {
            for (int i = 0; i <1;i++)
            {
                GameObject exp = Instantiate(effectDestroy, transform.position, Quaternion.identity);

                GameObject explodeSound = Instantiate(soundExplode, transform.position, Quaternion.identity);
                if (!explodeSound.GetComponent<AudioSource>().isPlaying)
                {
                    explodeSound.GetComponent<AudioSource>().Play();
                }
                // Pitch is set after Play, so it changes the sound while it plays.
                explodeSound.GetComponent<AudioSource>().pitch = Random.Range(0.1f, 0.5f);
                Destroy(explodeSound, 2f);
                Destroy(exp, 3f);
                // The fireball lingers 0.5 s after the impact, so triggers in that window still
                // run this method.
                Destroy(gameObject, 0.5f);
            }    
        }

        if (other.gameObject.tag == "Enemy")
        {
            int countPts = 1;
            // Each enemy hit adds one coin. The fireball itself is not destroyed here, so one
            // fireball can strike several enemies.
            gmScript.countCoin += countPts;
            Vector3 offset = new Vector3(2f, 1f, 0);
            GameObject newBubble = Instantiate(bublePoint, transform.position + offset, Quaternion.identity);

            newBubble.transform.GetChild(0).transform.GetChild(0).transform.gameObject.GetComponent<TextMeshPro>().text = "+" + countPts.ToString();

            Destroy(newBubble, 2f);



            


           GameObject ex = Instantiate(effectHit, other.transform.position, Quaternion.identity);
           Destroy(ex, 3f);
            Destroy(other.gameObject);


           

        }
    }
}
