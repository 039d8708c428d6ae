using UnityEngine;

/// <summary>
/// Plays the player's sounds on one AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip jumpSound;
    public AudioClip runSound;
    public AudioClip deadSound;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(string sound)
    {
        if (sound == "JUMP")
        {
            audioSource.clip = jumpSound;
            audioSource.Play();
        }

        // The run clip is not restarted while it is already playing.
        if (sound == "RUN" && !(audioSource.isPlaying && audioSource.clip == runSound))
        {
            audioSource.clip = runSound;
            audioSource.Play();
        }
    }

    public void deadPlayerSound()
    {
        audioSource.clip = deadSound;
        audioSource.Play();
    }
}
