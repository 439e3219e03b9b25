/*
 * Holds the sound source and its two clips and plays either once on request; only the first
 * AudioController made becomes the static instance.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController instance;

    public AudioSource audioSource;
    public AudioClip flipCard;
    public AudioClip win;

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void sound_FlipCard()
    {
        audioSource.PlayOneShot(flipCard);
    }

    public void sound_Win()
    {
        audioSource.PlayOneShot(win);
    }
}
