using UnityEngine;

/// <summary>
/// Flying sword: moves toward the player along -z and removes itself once behind the player.
/// </summary>
public class BirdMotor : MonoBehaviour
{
    public float speed;
    private Transform playerTransform;

    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.position = transform.position + Vector3.back * speed * Time.deltaTime;

        if (transform.position.z < playerTransform.position.z - 5f)
        {
            Destroy(gameObject);
        }
    }
}
