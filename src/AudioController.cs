using UnityEngine;

/// <summary>
/// Plays the game's sound effects while the sound setting is on.
/// </summary>
public class AudioController : SingletonBehaviour<AudioController>
{
    public AudioClip winTouchClip;
    public AudioClip lostTouchClip;
    public AudioClip gameWinClip;
    public AudioClip gameOverClip;

    public void PlayWinTouchSoundEffect()
    {
        PlaySoundEffect(winTouchClip);
    }

    public void PlayLostTouchSoundEffect()
    {
        PlaySoundEffect(lostTouchClip);
    }

    public void PlayGameWinSoundEffect()
    {
        PlaySoundEffect(gameWinClip);
    }

    public void PlayGameOverSoundEffect()
    {
        PlaySoundEffect(gameOverClip);
    }

    private void PlaySoundEffect(AudioClip clip)
    {
        // Sound is on by default, as SoundBtn reads it.
        if (PlayerPrefs.GetInt("SoundState", 1) == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
