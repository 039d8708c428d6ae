using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the click clip when the pointer goes down on this button.
/// </summary>
public class clickSound : MonoBehaviour, IPointerDownHandler
{
    public AudioSource audioSource;
    public AudioClip sound;

    public void OnPointerDown(PointerEventData eventData)
    {
        audioSource.clip = sound;
        audioSource.Play();
    }
}
