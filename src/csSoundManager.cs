using UnityEngine;

/// <summary>
/// Plays clip N of the list one shot, silent while csData's SFX flag is set; the background music
/// is muted while its MUSIC flag is set. The settings panel's two toggles land here.
/// </summary>
public class csSoundManager : MonoBehaviour
{
    public AudioClip[] clips;
    public AudioSource sfxSource;
    public AudioSource bgmSource;

    void Start()
    {
        bgmSource.loop = true;
        bgmSource.mute = csData.Inst.isMscMute;
        bgmSource.Play();
    }

    public void PlaySound(int index)
    {
        PlaySound(index, false, 1f);
    }

    public void PlaySound(int index, bool loop, float volume)
    {
        if (csData.Inst.isSFXMute) return;
        if (loop)
        {
            sfxSource.clip = clips[index];
            sfxSource.loop = true;
            sfxSource.Play();
        }
        else
        {
            sfxSource.PlayOneShot(clips[index], volume);
        }
    }

    public void OnSFX(bool boolean)
    {
        csData.Inst.isSFXMute = boolean;
        csData.Inst.Set(csWords.SFX, boolean);
        sfxSource.mute = boolean;
    }

    public void OnMusic(bool boolean)
    {
        csData.Inst.isMscMute = boolean;
        csData.Inst.Set(csWords.MUSIC, boolean);
        bgmSource.mute = boolean;
    }
}
