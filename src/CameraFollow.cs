using UnityEngine;

/// <summary>
/// Follows the player along z at the offset the camera starts with.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public bool zoomIn;
    private Transform lookAt;
    private Vector3 startOffset;

    void Start()
    {
        lookAt = GameObject.FindGameObjectWithTag("Player").transform;
        startOffset = transform.position - lookAt.position;
    }

    void LateUpdate()
    {
        Vector3 moveVector = transform.position;
        moveVector.z = lookAt.position.z + startOffset.z;

        // Zooming in brings the camera back to its starting offset.
        if (zoomIn)
        {
            moveVector = lookAt.position + startOffset;
            zoomIn = false;
        }
        transform.position = moveVector;
    }
}
