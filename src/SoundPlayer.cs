/*
 * Plays sounds through a pool of AudioSource components on this GameObject. Each playing source is
 * tracked under a sound ID in mPlayingList, with its SoundType in mPlayingType. The two
 * dictionaries are added to, removed from and cleared together, so they always share the same
 * keys. OnFrameUpdate returns finished sources to the pool, and GetIdleAudioSource takes from the
 * pool before adding a new component. Volume is the main setting times the setting for the sound's
 * type.
 */
using System.Collections.Generic;

using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
      /// <summary>
      /// When false, Pause does nothing.
      /// </summary>
      public bool canStop = true;
      private bool mSoundPause;
      /// <summary>
      /// Disabled sources waiting for reuse.
      /// </summary>
      private Queue<AudioSource> mAudioSourcePool = new Queue<AudioSource>();
      private Dictionary<string, AudioSource> mPlayingList = new Dictionary<string, AudioSource>();
      private Dictionary<string, SoundType> mPlayingType = new Dictionary<string, SoundType>();
      /// <summary>
      /// Keys are gathered during enumeration and removed afterward, because a dictionary cannot
      /// change while it is being enumerated.
      /// </summary>
      private List<string> mRemoveList = new List<string>();

      public void Init()
      {
            //释放正在播放的声音
            if (mPlayingList.Count > 0)
            {
                  // Stops and pools every tracked source so Init starts from an empty play list.
                  foreach (string key in mPlayingList.Keys)
                  {
                        AudioSource audioS = mPlayingList[key];
                        audioS.Stop();
                        audioS.enabled = false;
                        mAudioSourcePool.Enqueue(audioS);
                        mRemoveList.Add(key);
                  }
            }
            //释放enabled为false的AudioSource
            if (mRemoveList.Count > 0)
            {
                  foreach (string key in mRemoveList)
                  {
                        mPlayingList.Remove(key);
                        mPlayingType.Remove(key);
                  }
                  mRemoveList.Clear();
            }
            // Init also registers this player with the controller's sound manager.
            Controller.Instance.sound.AddSoundPlayer(this);
      }

      public void OnFrameUpdate()
      {
            // While paused, sources report not playing, so recycling is skipped to keep paused
            // sounds from being taken as finished.
            if (mSoundPause)
            {
                  return;
            }
            if (mPlayingList.Count == 0)
            {
                  return;
            }
            //释放播放完毕的声音
            foreach (string key in mPlayingList.Keys)
            {
                  AudioSource audioS = mPlayingList[key];
                  // The same guard applies while the whole game is in the Pause state.
                  if (!audioS.isPlaying && Game.State.gameState != GameState.Pause)
                  {
                        audioS.enabled = false;
                        mAudioSourcePool.Enqueue(audioS);
                        mRemoveList.Add(key);
                  }
            }
            //释放enabled为false的AudioSource
            if (mRemoveList.Count > 0)
            {
                  foreach (string key in mRemoveList)
                  {
                        mPlayingList.Remove(key);
                        mPlayingType.Remove(key);
                  }
                  mRemoveList.Clear();
            }
      }

      public void UpdateVolume()
      {
            if (mPlayingList.Count == 0)
            {
                  return;
            }

            foreach (string key in mPlayingList.Keys)
            {
                  AudioSource playerS = mPlayingList[key];
                  // Types outside the four cases keep the main volume alone.
                  float dest = Game.Setting.mainVolume;
                  switch (mPlayingType[key])
                  {
                        case SoundType.Music:
                              dest = Game.Setting.mainVolume * Game.Setting.musicVolume;
                              break;
                        case SoundType.Effect:
                              dest = Game.Setting.mainVolume * Game.Setting.soundVolume;
                              break;
                        case SoundType.UI:
                              dest = Game.Setting.mainVolume * Game.Setting.UIVolume;
                              break;
                        case SoundType.Dialog:
                              dest = Game.Setting.mainVolume * Game.Setting.dialogVolume;
                              break;
                        default:
                              break;
                  }
                  // Overwrites any per-call volume given to PlaySound. For example volume 0.5,
                  // main 1 and effect 0.8 give 0.4 at play time, but 0.8 after this runs.
                  playerS.volume = dest;
            }
      }

      public void Pause()
      {
            if (!this.canStop)
            {
                  return;
            }

            mSoundPause = true;
            foreach (string item in mPlayingList.Keys)
            {
                  // UI sounds keep playing through a pause, and Continue skips them in turn.
                  if (mPlayingType[item] != SoundType.UI)
                        mPlayingList[item].Pause();
            }
      }

      public void Continue()
      {
            if (!mSoundPause)
            {
                  return;
            }

            mSoundPause = false;
            foreach (string item in mPlayingList.Keys)
            {
                  // Only sources on an active GameObject with the component enabled are started
                  // again.
                  if (mPlayingType[item] != SoundType.UI && mPlayingList[item].gameObject.activeSelf && mPlayingList[item].enabled)
                        mPlayingList[item].Play();
            }
      }

      //read from table
      public void PlayDialogSound(string soundID)
      {
            AudioClip sound = Controller.Instance.sound.GetAudioClip(soundID);
            if (sound == null)
            {
                  Debug.LogError("没有配置‘" + soundID + "’的语音");
                  return;
            }
            PlayDialogSound(sound);
      }

      /// <summary>
      /// Returns the clip length, or 0 when the ID has no clip.
      /// </summary>
      public float PlayAndGetDialogSoundLength(string soundID)
      {
            AudioClip sound = Controller.Instance.sound.GetAudioClip(soundID);
            if (sound == null)
            {
                  Debug.LogError("没有配置‘" + soundID + "’的语音");
                  return 0;
            }

            PlayDialogSound(sound);
            return sound.length;
      }

      //read from sound
      public void PlayDialogSound(AudioClip sound)
      {
            // All dialog shares the single SoundMessage slot, so a new line replaces the one
            // playing.
            AudioSource audioS;
            //为了防止播放多个转场动画语音
            if (mPlayingList.ContainsKey("SoundMessage"))
            {
                  audioS = mPlayingList["SoundMessage"];
            }
            else
            {
                  audioS = GetIdleAudioSource();
                  mPlayingList.Add("SoundMessage", audioS);
                  mPlayingType.Add("SoundMessage", SoundType.Dialog);
            }
            audioS.clip = sound;
            audioS.volume = Game.Setting.mainVolume * Game.Setting.dialogVolume;
            audioS.loop = false;
            // The dialog path does not check the sEffect setting that the PlaySound overloads
            // require.
            audioS.clip = sound;
            audioS.enabled = true;

            audioS.Play();
      }

      public void PlaySound(string soundID, SoundType type)
      {
            AudioClip sound = Controller.Instance.sound.GetAudioClip(soundID);
            if (sound == null)
            {
                  Debug.LogWarning("没有配置‘" + soundID + "’的声音");
                  return;
            }
            // Defaults are volume 1, range 2 and no looping.
            PlaySound(soundID, sound, 1, 2, false, type);
      }

      public void PlaySound(string soundID, bool loop, SoundType type)
      {
            AudioClip sound = Controller.Instance.sound.GetAudioClip(soundID);
            if (sound == null)
            {
                  Debug.LogWarning("没有配置‘" + soundID + "’的声音");
                  return;
            }
            PlaySound(soundID, sound, 1f, 2f, loop, type);
      }

      public void PlaySound(string soundID, float volume, float range, bool loop, SoundType type)
      {
            AudioClip sound = Controller.Instance.sound.GetAudioClip(soundID);
            if (sound == null)
            {
                  Debug.LogWarning("没有配置‘" + soundID + "’的声音");
                  return;
            }
            PlaySound(soundID, sound, volume, range, loop, type);
      }

      public void PlaySound(AudioClip audioClip, SoundType type)
      {
            // The clip's name serves as its sound ID.
            PlaySound(audioClip.name, audioClip, 1, 2, false, type);
      }

      private void PlaySound(string soundID, AudioClip audioClip, float volume, float range, bool loop, SoundType type)
      {
            // Nothing plays unless sEffect equals 1; every PlaySound overload passes through here.
            if (Game.Setting.sEffect != 1)
            {
                  return;
            }

            // An ID that is already tracked is not added again: a looping sound is left as it is,
            // any other is restarted with its existing clip and volume.
            if (mPlayingList.Count > 0 && mPlayingList.ContainsKey(soundID))
            {
                  //已经在播放了“循环播放”的声音，那么再次调用不再播放声音
                  if (mPlayingList[soundID].loop)
                  {
                        return;
                  }
                  mPlayingList[soundID].Play();
                  return;
            }
            AudioSource audioS = GetIdleAudioSource();

            // For example volume 1, main 0.8 and music 0.5 give 0.4.
            volume *= Game.Setting.mainVolume;
            switch (type)
            {
                  case SoundType.Music:
                        volume *= Game.Setting.musicVolume;
                        break;
                  case SoundType.Effect:
                        volume *= Game.Setting.soundVolume;
                        break;
                  case SoundType.UI:
                        volume *= Game.Setting.UIVolume;
                        break;
                  case SoundType.Dialog:
                        volume *= Game.Setting.dialogVolume;
                        break;
                  default:
                        break;
            }

            audioS.volume = volume;
            audioS.clip = audioClip;
            audioS.loop = loop;
            audioS.enabled = true;
            // Keeps minDistance at or below 1 and maxDistance at or above 1. Range 2 gives 1 to 2,
            // and range 0.5 gives 0.5 to 1.
            audioS.minDistance = Mathf.Min(1f, range);
            audioS.maxDistance = Mathf.Max(1f, range);

            mPlayingList.Add(soundID, audioS);
            mPlayingType.Add(soundID, type);

            audioS.Play();
      }

      private AudioSource GetIdleAudioSource()
      {
            AudioSource audioS;
            if (mAudioSourcePool.Count > 0)
            {
                  audioS = mAudioSourcePool.Dequeue();
            }
            else
            {
                  // A new component is added only when the pool is empty, with playOnAwake off so
                  // it stays silent until Play.
                  audioS = this.gameObject.AddComponent<AudioSource>();
                  audioS.playOnAwake = false;
            }
            return audioS;
      }

      public void StopSound(string soundID)
      {
            if (mPlayingList.Count == 0)
            {
                  return;
            }

            if (mPlayingList.ContainsKey(soundID))
            {
                  AudioSource audioS = mPlayingList[soundID];
                  // Stopping, disabling and pooling here matches what OnFrameUpdate does to a
                  // finished sound.
                  audioS.Stop();
                  audioS.enabled = false;
                  mAudioSourcePool.Enqueue(audioS);
                  mPlayingList.Remove(soundID);
                  mPlayingType.Remove(soundID);
            }
      }

      public void StopAll()
      {
            if (mPlayingList.Count > 0)
            {
                  // Every source is pooled before both dictionaries are cleared together.
                  foreach (string key in mPlayingList.Keys)
                  {
                        AudioSource audioS = mPlayingList[key];
                        audioS.Stop();
                        audioS.enabled = false;
                        mAudioSourcePool.Enqueue(audioS);
                  }
            }
            mPlayingList.Clear();
            mPlayingType.Clear();
      }
}
