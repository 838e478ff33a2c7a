/*
 * Holds two audio sources, one for music and one for effects, with a mute toggle for each.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    //Ссылка на биту
    public AudioSource _music;

    //Ссылка на звуки
    public AudioSource _sounds;

    void Awake()
    {
    }

    public void PlaySounds(AudioClip _clip)
    {
        // Reassigning the clip on the single shared source stops any effect still playing, so the
        // newest sound replaces it.
        _sounds.clip = _clip;
        _sounds.Play();
    }

    public void InsertSoundStatus()
    {
        if (_sounds.mute)
        {
            _sounds.mute = false;
        }
        else
        {
            _sounds.mute = true;
        }

    }

    public void InsrtMusicStatus()
    {
        if (_music.mute)
        {
            _music.mute = false;
        }
        else
        {
            _music.mute = true;
        }
    }

}
