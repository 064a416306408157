/*
 * Plays the game's sound effects through one AudioSource. Play uses PlayOneShot, so overlapping
 * effects do not cut each other off.
 */
using UnityEngine;

public class CSoundManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip SoundBounce;
    public AudioClip SoundDead;
    public AudioClip SoundExplode;
    public AudioClip SoundFire;
    public AudioClip SoundLog;
    public AudioClip SoundPickup;
    public AudioClip SoundStar;

    public void Play(AudioClip audioClip)
    {
        audioSource.PlayOneShot(audioClip);
    }
}
