/*
 * Fires fireballs at any present enemy once the Space key has switched on ultimate.
 */
using UnityEngine;

public class fireballTty : MonoBehaviour
{
    public GameObject fireball;
    public bool ultimate;

    void Start()
    {
    }

     void Update()
     {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            for(int i=0;i<5;i++)
            fireballShoot();
        }

        // ultimate never goes back to false, so from then on every frame with any Enemy-tagged
        // object present spawns a fireball.
        if (ultimate== true)
        {
            GameObject target = GameObject.FindGameObjectWithTag("Enemy");
            Vector3 spawnPosition = new Vector3(transform.position.x, transform.position.y + 10f, transform.position.z+5);
            if (target != null)
            {
                GameObject newFireball = Instantiate(fireball, spawnPosition, Quaternion.identity);
                // The push is 300 forward and an int upward force of 0 to 4, since Range(0, 5)
                // excludes 5.
                newFireball.GetComponent<Rigidbody>().AddForce(0, Random.Range(0, 5), 300);
            }
        }
        
        
	 }

    public void fireballShoot()
    {

        ultimate= true;
    }

}
