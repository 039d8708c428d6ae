/*
 * Moves a regular enemy toward the player along -z, with its own simple gravity, and freezes it
 * once the player has died. When die is set, the enemy is thrown up and backward with a spin and
 * destroyed a second later. An enemy that gets behind the player is also destroyed after one
 * second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyMotor: MonoBehaviour
{

    private CharacterController controller;
    private Vector3 moveVector;
    private float speed;
    private float gravity = 1f;
    private float jumpForce = 10f;
    public bool die;
    private float verticalVelocity;
    public float maxSpeed;
    GameObject player;
    float breaked;
    PlayerMotor _player;
    private Transform playerTransform;
 

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        _player = player.GetComponent<PlayerMotor>();
        controller = GetComponent<CharacterController>();
        // The speed is chosen per enemy, between 0.2 and maxSpeed.
        speed = Random.Range(0.2f, maxSpeed);
        // With int arguments, Random.Range excludes the maximum, so breaked is a whole number from
        // -3 to 2. It sets the sideways speed on death.
        breaked = Random.Range(-3, 3);
        // Objects on layer 11 stop colliding with each other, so enemies on that layer pass
        // through one another.
        Physics.IgnoreLayerCollision(11, 11);
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update(){

        if (_player.died){
            return;
        }

        gravityControl();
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
        
        moveVector.y = verticalVelocity;
        controller.Move(moveVector * Time.deltaTime);

        if(transform.position.z < playerTransform.position.z){
            Destroy(gameObject, 1f);
        }


    }

    private void gravityControl(){

        if (controller.isGrounded) // when on the ground, verticalVelocity stays near zero
				verticalVelocity = -gravity * Time.deltaTime;
        else
        {
				// This subtracts the full gravity value every frame in the air, without scaling by
				// deltaTime.
				verticalVelocity -= gravity;// apply gravity in the air
        }

    }

    /// <summary>
    /// Died runs every frame while die is true. It resets the vertical velocity to jumpForce each
    /// time and adds more spin each frame, until the 1-second Destroy takes effect.
    /// </summary>
    private void Died(){

        verticalVelocity = jumpForce;
        // The forward motion is reversed to twice the speed, so the body flies away from the
        // player.
        moveVector.z = speed*2;
        moveVector.x = speed * breaked;
        transform.Rotate(new Vector3(speed, speed, speed));
        Destroy(gameObject, 1f);
        
    }



}
