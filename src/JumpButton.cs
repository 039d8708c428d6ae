using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// UI button that fires OnJump as soon as the pointer goes down, not when it is released.
/// </summary>
public class JumpButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    [Header("Events")]
    [Space]
    public UnityEvent OnJump;

    private void Awake()
    {
        // Makes sure Invoke has a UnityEvent to call even when nothing was assigned in the
        // inspector.
        if (OnJump == null)
            OnJump = new UnityEvent();

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnJump.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }
}
