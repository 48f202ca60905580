/*
 * Owns two AudioSources on the GameManager object and keeps the music and effects switches in
 * PlayerPrefs, both on by default; the music switch mutes its source at once, while the effects
 * switch is checked at each play.
 */
using UnityEngine;

public enum SoundNames { ButtonOk, ButtonBack, ButtonPlay }

/// <summary>
/// Plays the music and the sound effects; each can be switched off, and the choice is saved.
/// </summary>
public class SoundLoader : MonoBehaviour
{
    AudioSource music;
    AudioSource effects;

    void Awake()
    {
        music = gameObject.AddComponent<AudioSource>();
        effects = gameObject.AddComponent<AudioSource>();
        music.mute = !GetMusicStatus();
    }

    /// <summary>
    /// Static, so it needs GameManager's Awake to have added the loader; a sound plays from Sounds/
    /// plus its name, for example Sounds/ButtonOk.
    /// </summary>
    public static void AddFxSound(SoundNames sound)
    {
        SoundLoader loader = GameManager.Instance.SoundLoader;
        if (loader.GetFxStatus())
        {
            loader.effects.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + sound));
        }
    }

    public bool GetMusicStatus()
    {
        return PlayerPrefs.GetInt("Music", 1) == 1;
    }

    public void ChangeMusicState()
    {
        // Flips the saved value between 1 and 0; an unset key counts as 1, so the first call turns
        // music off.
        PlayerPrefs.SetInt("Music", GetMusicStatus() ? 0 : 1);
        PlayerPrefs.Save();
        music.mute = !GetMusicStatus();
    }

    public bool GetFxStatus()
    {
        return PlayerPrefs.GetInt("Fx", 1) == 1;
    }

    public void ChangeFxState()
    {
        PlayerPrefs.SetInt("Fx", GetFxStatus() ? 0 : 1);
        PlayerPrefs.Save();
    }
}
