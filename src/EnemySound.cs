/*
 * Gives a hit-sound object its own audio source on the effects mixer group and plays one random
 * clip from hitEnemySounds at a random pitch, once, as soon as the object starts. The object then
 * removes itself after one second.
 */
using UnityEngine;
using UnityEngine.Audio;

public class EnemySound : MonoBehaviour
{
    public AudioMixerGroup audioEffectMaster;
    public AudioClip[] hitEnemySounds;
    AudioClip ChoosedSoundEnemy;
    int soundCount;
    public AudioSource audioSourceEnemy;

    void Start()
    {
        gameObject.AddComponent<AudioSource>();
        audioSourceEnemy = gameObject.GetComponent<AudioSource>();
        audioSourceEnemy.outputAudioMixerGroup = audioEffectMaster;
        audioSourceEnemy.volume = 0.25f;
        hitEnemySound();
        
    }
    
    // Update is called once per frame
    void Update()
    {
       
    }

    public void hitEnemySound()
    {
        // The int overload of Random.Range excludes its maximum, so the index is always valid;
        // hitEnemySounds must hold at least one clip, because Range(0, 0) returns 0 and indexing
        // the empty array throws.
        soundCount = Random.Range(0, hitEnemySounds.Length);
		ChoosedSoundEnemy = hitEnemySounds[soundCount];
        audioSourceEnemy.clip = ChoosedSoundEnemy;
        audioSourceEnemy.playOnAwake = true;
        audioSourceEnemy.loop = false;
        audioSourceEnemy.pitch = Random.Range(0.7f, 1.2f);
        if (!audioSourceEnemy.isPlaying)
        {
            audioSourceEnemy.Play();
        }
        // The whole object goes one second after the play starts, so a clip longer than that is
        // cut off.
        Destroy(gameObject,1f);


    }
}
