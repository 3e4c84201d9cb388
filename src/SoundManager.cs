/*
 * Plays one-shot clips, found by name, on one source and looping music on another. Both switches
 * are read and written through GameManager.Current's dataManager on every access, so
 * GameManager.Current must be set before Start or any call here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene's clips by name. Mute and music are stored; no sound plays while muted.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource soundSource;
    public AudioSource musicSource;
    public List<AudioClip> clips;

    public bool isMute
    {
        get { return GameManager.Current.dataManager.GetBool("isMute", false); }
        private set { GameManager.Current.dataManager.SetBool("isMute", value); }
    }

    public bool isMusic
    {
        get { return GameManager.Current.dataManager.GetBool("isMusic", true); }
        private set { GameManager.Current.dataManager.SetBool("isMusic", value); }
    }

    void Start()
    {
        if (isMusic) musicSource.Play();
    }

    public void Play_Sound(string name, float volume)
    {
        if (isMute) return;

        // The first clip with this name is used; an unknown name plays nothing.
        AudioClip clip = clips.Find(c => c.name == name);
        if (clip != null) soundSource.PlayOneShot(clip, volume);
    }

    public void PlaySoundWithDelay(float delay, string name, float volume)
    {
        StartCoroutine(PlayDelayed(delay, name, volume));
    }

    private IEnumerator PlayDelayed(float delay, string name, float volume)
    {
        yield return new WaitForSeconds(delay);
        // Mute is checked when the delay ends, so muting in the meantime silences the sound.
        Play_Sound(name, volume);
    }

    public void ToggleMute()
    {
        // Muting leaves the music playing; only ToggleMusic stops it.
        isMute = !isMute;
    }

    public void ToggleMusic()
    {
        isMusic = !isMusic;
        if (isMusic) musicSource.Play();
        else musicSource.Stop();
    }
}
