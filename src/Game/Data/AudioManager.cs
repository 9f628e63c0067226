/*
 * Keeps one static instance, set in Awake and kept across scene loads. Each play method first puts
 * its clip on the shared audioSource and then plays it, so the clip left on the source is the last
 * sound asked for.
 */
using UnityEngine;

/// <summary>
/// Plays the menu sound effects on its AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource audioSource;
    public AudioClip buttonSFX;
    public AudioClip claimButtonSFX;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayButtonSFX()
    {
        audioSource.clip = buttonSFX;
        audioSource.Play();
    }

    public void PlayClaimButtonSFX()
    {
        audioSource.clip = claimButtonSFX;
        audioSource.Play();
    }
}
