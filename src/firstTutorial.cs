using UnityEngine;

/// <summary>
/// The counter starts from the serialized value and goes up once on Start.
/// </summary>
public class firstTutorial : MonoBehaviour
{
    public int countTutorial;

    // Start is called before the first frame update
    void Start()
    {
        countTutorial += 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
