/*
 * Central audio control. It owns the background-music AudioSource, a cache of AudioClips loaded by
 * key through Game.Resource, and a registry of SoundPlayer components that take pause, resume and
 * volume changes together. Init must run first: it finds the AudioListener on the main camera and
 * the music source on a child of Main.Instance, applies the saved volume and enables the listener.
 * UI clicks, UI sounds and dialog voice lines all go through the single uiSound player. Music
 * volume is set from the product of the main and music settings, and music plays only when
 * Game.Setting.BGM equals 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_Sound : MonoBehaviour
{
    /// <summary>
    /// Clip cache keyed by resource key. ChangeBGM and GetAudioClip load a clip on first request
    /// and return the cached one afterwards, so each key is loaded once.
    /// </summary>
    private Dictionary<string, AudioClip> mSoundResourceIndex = new Dictionary<string, AudioClip>();

    private AudioSource BGMAudioSource;

    /// <summary>
    /// Filled through AddSoundPlayer, which rejects duplicates so Pause, Continue and UpdateVolume
    /// reach each player once.
    /// </summary>
    private List<SoundPlayer> mSoundPlayerList = new List<SoundPlayer>();

    private AudioListener listener;

    public SoundPlayer uiSound;

    public void Init()
    {
        listener = Camera.main.GetComponent<AudioListener>(); ;
        // The music source is found by position, as the third child of Main.Instance's transform,
        // so reordering those children changes what this finds.
        BGMAudioSource = Main.Instance.transform.GetChild(2).GetComponent<AudioSource>();

        // The two settings multiply: mainVolume 0.5 and musicVolume 0.8 give a music volume of
        // 0.4.
        SetBGMVolume(Game.Setting.mainVolume * Game.Setting.musicVolume);

        uiSound.Init();
        OpenListener();
    }

    public void OnFrameUpdate(float deltaTime)
    {
       
    }

    /// <summary>
    /// 切换背景音乐
    /// </summary>
    public void ChangeBGM(string resourceKey)
    {
        if (!mSoundResourceIndex.ContainsKey(resourceKey))
        {
            AudioClip clip= Game.Resource.LoadSound(resourceKey);
            mSoundResourceIndex.Add(resourceKey, clip);
        }
        PlayBGM(mSoundResourceIndex[resourceKey]);
    }

    public AudioClip GetAudioClip(string resourceKey)
    {
        if (!mSoundResourceIndex.ContainsKey(resourceKey))
        {
            AudioClip clip = Game.Resource.LoadSound(resourceKey);
            mSoundResourceIndex.Add(resourceKey, clip);
        }
        return mSoundResourceIndex[resourceKey];
    }

    public bool AddSoundPlayer(SoundPlayer soundPlayer)
    {
        if (mSoundPlayerList.Contains(soundPlayer))
        {
            return false;
        }
        mSoundPlayerList.Add(soundPlayer);
        return true;
    }

    public void Pause()
    {
        int count = mSoundPlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            mSoundPlayerList[i].Pause();
        }
    }

    public void Continue()
    {
        int count = mSoundPlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            mSoundPlayerList[i].Continue();
        }
    }

    public void UpdateVolume()
    {
        SetBGMVolume(Game.Setting.mainVolume * Game.Setting.musicVolume);
        int count = mSoundPlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            mSoundPlayerList[i].UpdateVolume();
        }
    }


    #region API: 背景音Player
    /// <summary>
    /// 播放点击音效
    /// </summary>
    public void PlayClickSound()
    {
        uiSound.PlaySound("Sound_DianJi.mp3", false, SoundType.UI);
    }
    public void PlayUISound(string soundID)
    {
        // This one key is replaced by the click sound, so asking for it plays Sound_DianJi.mp3
        // instead.
        if (soundID == "Sound_GuanBi.mp3")
        {
            PlayClickSound();
            return;
        }
        uiSound.PlaySound(soundID, false, SoundType.UI);
    }
    public void PlayDialogSound(string soundID)
    {
        uiSound.PlayDialogSound(soundID);
    }
    public float PlayAndGetDialogSoundLength(string soundID)
    {
        return uiSound.PlayAndGetDialogSoundLength(soundID);
    }
    public void PlayDialogSound(AudioClip sound)
    {
        uiSound.PlayDialogSound(sound);
    }
    public void StopDialogSound()
    {
        uiSound.StopSound("SoundMessage");
    }
    #endregion
    #region API: BGM
    public void PlayBGM(AudioClip bgmClip)
    {
        Debug.Log(bgmClip);
        // The clip and volume are assigned even when music is switched off, so a later BGMCoutiune
        // starts the right track at the current volume.
        BGMAudioSource.clip = bgmClip;
        BGMAudioSource.volume = Game.Setting.mainVolume * Game.Setting.musicVolume;

        if (Game.Setting.BGM != 1)
            return;

        BGMAudioSource.Play();
    }

    /// <summary>
    /// Resumes by calling Play on the assigned clip, which starts it from the beginning after
    /// BGMStop. It does nothing unless the BGM setting is 1.
    /// </summary>
    public void BGMCoutiune()
    {
        if (Game.Setting.BGM != 1)
            return;
        BGMAudioSource.Play();
    }

    public void BGMStop()
    {
        BGMAudioSource.Stop();
    }

    public void SetBGMVolume(float volume)
    {
        BGMAudioSource.volume = volume;
    }

    public void OpenListener()
    {
        listener.enabled = true;
    }

    public void CloseListener()
    {
        listener.enabled = false;
    }
    #endregion
}
