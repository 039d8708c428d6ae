using UnityEngine;

/// <summary>
/// Spawns a dust effect whenever this trigger touches an object tagged Ground.
/// </summary>
public class jumpDust : MonoBehaviour
{

    public GameObject jumpEffect;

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
        if (other.gameObject.tag == "Ground")
        {


            Debug.Log("jumpeffect");
            // The clone is never destroyed here.
            Instantiate(jumpEffect, transform.position, Quaternion.identity);


        }

    }
}
