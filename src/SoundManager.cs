using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Plays the game's sounds through the AudioSource on its GameObject, at the saved sound level.
/// </summary>
public class SoundManager : SingletonComponent<SoundManager>
{
    public List<AudioClip> SystemSounds;
    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void SystemSound(int index)
    {
        audioSource.PlayOneShot(SystemSounds[index], Entity.IsSoundSave);
    }
}
