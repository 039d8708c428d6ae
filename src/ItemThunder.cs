/*
 * Pickup that, when a Player-tagged collider enters its trigger, adds fillPower to the player's
 * ultimate cooldown, spawns two effects and destroys itself.
 */
using UnityEngine;

public class ItemThunder : MonoBehaviour
{

    public GameObject thunderEffect;
    public GameObject thunderEffect2;
    public float fillPower = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            //hit
            other.gameObject.GetComponent<PlayerMotor>().coolDownUltimate += fillPower;
            GameObject clonedOverTimeEffect = Instantiate(thunderEffect, transform.position, Quaternion.identity);
            // Random pitch between 0.8 and 1.5 so repeated pickups don't sound identical.
            clonedOverTimeEffect.gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.8f,1.5f);
                    Instantiate(thunderEffect2, transform.position, transform.rotation);


            // Only the first effect is timed out here, after one second.
            Destroy(clonedOverTimeEffect, 1.0f);
            Destroy(gameObject);
        }

    }
}
