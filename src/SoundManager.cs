/*
 * Plays sounds on AudioSources in response to the SoundInit, SoundPlay and SoundStop events, using
 * SoundData and SoundSettingData assets loaded in Awake and indexed by their enums. SoundPlay
 * records the setting for the object's source and starts a coroutine that waits, picks a random
 * clip, applies the setting at zero volume and plays. SoundSetting then puts the source in
 * settingDataDic so FixedUpdate raises its volume. SoundStop moves the source to
 * quitSettingDataDic, where FixedUpdate lowers the volume and then stops it. The per-source
 * dictionaries, keyed by AudioSource, carry state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// 声音系统
/// </summary>
public class SoundManager : SerializedMonoBehaviour
{
    /// <summary>
    /// Filled per asset as loading progresses; an asset whose enum is already present is logged and
    /// skipped, so the first one loaded wins.
    /// </summary>
    private Dictionary<SoundClipEnum, SoundData> _soundData; //声音
    private Dictionary<SoundSettingEnum, SoundSettingData> _soundSettingData; //声音设置
    [Header("声音混合器")] [SerializeField] AudioMixer audioMixer;

    /// <summary>
    /// Sources currently fading in, mapped to the setting whose volume they climb toward;
    /// quitSettingDataDic is the matching map for fade-outs.
    /// </summary>
    private Dictionary<AudioSource, SoundSettingData> settingDataDic;
    private Dictionary<AudioSource, SoundSettingData> quitSettingDataDic;
    private Dictionary<AudioSource, SoundClipEnum> soundClipDataDic;
    /// <summary>
    /// Last setting requested for each source; SoundStop and SoundDelay read it.
    /// </summary>
    private Dictionary<AudioSource, SoundSettingEnum> soundSettingDataDic;
    /// <summary>
    /// Pending delay coroutine for each source, so a new play or a stop can cancel it.
    /// </summary>
    private Dictionary<AudioSource, Coroutine> coroutineDic;



    /// <summary>
    /// Set only when the setting assets finish loading; FixedUpdate does nothing before then.
    /// </summary>
    private bool isBegin = false;
    void Start()
    {

    }

    void Awake()
    {
        _soundData = new Dictionary<SoundClipEnum, SoundData>();
        _soundSettingData = new Dictionary<SoundSettingEnum, SoundSettingData>();

        var handleData = Singleton<ResourceMgr>.instance.LoadAssets<SoundData>("SoundConfigData",
data =>
            {
                if (data == null)
                {
                    DebugHelper.LogError("声音配置资源为空");
                    return;
                }

                if (_soundData.ContainsKey(data.e))
                {
                    DebugHelper.LogError("声音配置资源重复" + data.e);
                    return;
                }

                _soundData.Add(data.e, data);
            });

        handleData.Completed += handle =>
        {
            DebugHelper.Log("声音配置加载完成");
        };


        var handleSettingData = Singleton<ResourceMgr>.instance.LoadAssets<SoundSettingData>("SoundSettingData",
            data =>
            {
                if (data == null)
                {
                    DebugHelper.LogError("声音设置资源为空");
                    return;
                }

                if (_soundSettingData.ContainsKey(data.e))
                {
                    DebugHelper.LogError("声音设置资源重复" + data.e);
                    return;
                }

                _soundSettingData.Add(data.e, data);
            });

        handleSettingData.Completed += handle =>
        {
            DebugHelper.Log("声音设置资源加载完成");
            isBegin = true;
        };
        Subscribe();

        settingDataDic = new Dictionary<AudioSource, SoundSettingData>();
        quitSettingDataDic = new Dictionary<AudioSource, SoundSettingData>();
        soundClipDataDic = new Dictionary<AudioSource, SoundClipEnum>();
        soundSettingDataDic = new Dictionary<AudioSource, SoundSettingEnum>();

        coroutineDic = new Dictionary<AudioSource, Coroutine>();


    }



    private void OnDestroy()
    {
        RemoveSubscribe();
    }

    private void SoundInit(GameObject obj)//声音初始化
    {
        if (obj.GetComponent<AudioSource>() != null)
        {
            DebugHelper.LogWarning("已存在AudioSource组件");
            return;
        }

        AudioSource audioSource = obj.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.Stop();
    }

    void SoundPlay(SoundClipEnum clipEnum, SoundSettingEnum settingEnum, GameObject obj)//播放声音
    {
        if (obj.GetComponent<AudioSource>() == null)
        { //保证使用该类方法之前都会存在AudioSource组件，查找程序中一定没有生成新音源的情况
            SoundInit(obj);
        }

        AudioSource audio = obj.GetComponent<AudioSource>();

        // This entry must be written before the coroutine starts, because SoundDelay reads it
        // before its first yield; StartCoroutine runs the body up to that yield at once, and a
        // setting enum missing from _soundSettingData throws there.
        if (!soundSettingDataDic.ContainsKey(audio))
        {
            soundSettingDataDic.Add(audio, settingEnum);
        }
        else
        {
            soundSettingDataDic[audio] = settingEnum;
        }

        if (!soundClipDataDic.ContainsKey(audio))
        {
            soundClipDataDic.Add(audio, clipEnum);
        }
        else
        {
            soundClipDataDic[audio] = clipEnum;
        }

        // A previous coroutine for the same source is stopped and replaced in coroutineDic.
        Coroutine coroutine = StartCoroutine(SoundDelay(clipEnum, settingEnum, audio));
        if (!coroutineDic.ContainsKey(audio))
        {
            coroutineDic.Add(audio, coroutine);
        }
        else
        {
            // The old coroutine is stopped after the new one starts; they are distinct handles, so
            // only the earlier pending play is cancelled.
            StopCoroutine(coroutineDic[audio]);
            coroutineDic[audio] = coroutine;
        }
    }

    void SoundStop(GameObject obj)//停止声音
    {
        if (obj.GetComponent<AudioSource>() == null)
        {
            DebugHelper.LogWarning("不存在音效组件，无法停止" + obj);
            obj.AddComponent<AudioSource>();
            return;
        }

        AudioSource audio = obj.GetComponent<AudioSource>();

        if (settingDataDic.ContainsKey(audio))
        {
            settingDataDic.Remove(audio);
        }

        // Needs soundSettingDataDic and coroutineDic entries for this source, which are added only
        // by SoundPlay; for a source never played, these lookups throw KeyNotFoundException.
        if (!quitSettingDataDic.ContainsKey(audio))
        {
            quitSettingDataDic.Add(audio, _soundSettingData[soundSettingDataDic[audio]]);
        }
        else//考虑到停止后马上开始的极端情况，还是要检查是否存在相对应的key
        {
            // A second stop during a fade-out ends the sound at once instead of fading.
            quitSettingDataDic.Remove(audio);
            audio.Stop();
            DebugHelper.Log("中断声音渐出");
        }



        // Cancels a delayed play that is still waiting, so a stop inside the delay keeps the new
        // clip from starting.
        StopCoroutine(coroutineDic[audio]);
    }

    IEnumerator SoundDelay(SoundClipEnum clipEnum, SoundSettingEnum settingEnum, AudioSource audio)//延时播放
    {
        SoundSettingData settingdata = _soundSettingData[settingEnum];
        // soundSettingDataDic already holds settingEnum when this runs, so both lookups return the
        // same asset; for example, playDelay 0.2 and quitTime 0.5 give a 0.7 second wait, covering
        // a fade-out of that setting.
        SoundSettingData settingdataQuit = _soundSettingData[soundSettingDataDic[audio]];

        yield return new WaitForSeconds(settingdata.playDelay + settingdataQuit.quitTime);
        // Removing the source from the fade-out map keeps FixedUpdate from lowering the new
        // sound's volume.
        if (quitSettingDataDic.ContainsKey(audio))
        {
            quitSettingDataDic.Remove(audio);
        }
        SoundClipSetting(clipEnum, audio);
        SoundSetting(settingEnum, audio);
        DebugHelper.Log("播放音效  " + clipEnum.ToString() + "   " + settingEnum.ToString());
        audio.Play();
    }

    private void SoundClipSetting(SoundClipEnum e, AudioSource audio)//声音片段设置
    {
        // Integer Random.Range excludes the upper bound, giving an index from 0 to Count-1; an
        // empty list gives 0 and the indexer throws.
        int i = UnityEngine.Random.Range(0, _soundData[e].effectSound.Count);
        audio.clip = _soundData[e].effectSound[i];
    }
    private void SoundSetting(SoundSettingEnum e, AudioSource audio)//声音设置
    {
        SoundSettingData data = _soundSettingData[e];
        audio.outputAudioMixerGroup = data.mixerGroup;
        // Starting at zero lets FixedUpdate fade in to data.volume over enterTime.
        audio.volume = 0;
        if (!settingDataDic.ContainsKey(audio))
        {
            settingDataDic.Add(audio, data);
        }
        else
        {
            settingDataDic[audio] = data;
        }
        audio.rolloffMode = AudioRolloffMode.Linear;
        if (data.playModeEnum == SoundPlayModeEnum.again)
        {
            audio.loop = true;
        }
        else if (data.playModeEnum == SoundPlayModeEnum.single)
        {
            audio.loop = false;
        }
        else
        {
            DebugHelper.LogError("不存在该声音播放方式" + data.playModeEnum.ToString());
        }

        if (data.areaModeEnum == SoundAreaModeEnum.global)
        {
            audio.minDistance = 100;
            audio.maxDistance = 100;
            audio.spatialBlend = 0;
        }
        else if (data.areaModeEnum == SoundAreaModeEnum.area)
        {
            audio.minDistance = data.minDistance;
            audio.maxDistance = data.maxDistance;
            audio.spatialBlend = 1;
        }
        else
        {
            DebugHelper.LogError("不存在该播放区域" + data.areaModeEnum.ToString());
        }

    }


    private void FixedUpdate()
    {
        if (!isBegin) return;
        if (settingDataDic.Count != 0)
        {
            List<AudioSource> finishedSources = new List<AudioSource>();

            foreach (var source in settingDataDic.Keys)
            {
                if (settingDataDic[source].enterTime == 0)
                {
                    source.volume = settingDataDic[source].volume;
                    finishedSources.Add(source);
                }
                else if (source.volume < settingDataDic[source].volume)
                {
                    // The step is one full unit of volume per enterTime seconds: with
                    // fixedDeltaTime 0.02 and enterTime 2, each step adds 0.01, so reaching 0.5
                    // takes 50 steps, or one second.
                    source.volume += Time.fixedDeltaTime / settingDataDic[source].enterTime;
                }
                else
                {
                    DebugHelper.Log("音量渐入完成，移除增加方法");
                    if (!finishedSources.Contains(source))
                    {
                        finishedSources.Add(source);
                    }
                }
            }

            // Removal waits until after the loop because changing a Dictionary during enumeration
            // throws InvalidOperationException.
            foreach (var item in finishedSources)
            {
                settingDataDic.Remove(item);
            }
        }

        if (quitSettingDataDic.Count != 0)
        {
            List<AudioSource> finishedSources = new List<AudioSource>();
            foreach (var source in quitSettingDataDic.Keys)
            {
                if (quitSettingDataDic[source].quitTime == 0)
                {
                    source.volume = 0;
                    finishedSources.Add(source);
                }
                else if (source.volume > 0)
                {
                    // With quitTime 0.5 and fixedDeltaTime 0.02, each step removes 0.04, so a
                    // source at 1 reaches 0 in 25 steps and is stopped and removed on the next
                    // step.
                    source.volume -= Time.fixedDeltaTime / quitSettingDataDic[source].quitTime;
                }
                else
                {
                    DebugHelper.Log("音量渐出完成，移除增加方法");
                    if (!finishedSources.Contains(source))
                    {
                        finishedSources.Add(source);
                    }
                }
            }

            foreach (var item in finishedSources)
            {
                item.Stop();
                quitSettingDataDic.Remove(item);
            }
        }

    }


    #region Event
    private void Subscribe()
    {
        EventManager.SoundInit.Subscribe(SoundInit);
        EventManager.SoundPlay.Subscribe(SoundPlay);
        EventManager.SoundStop.Subscribe(SoundStop);
    }

    private void RemoveSubscribe()
    {
        EventManager.SoundInit.RemoveEventHandler(SoundInit);
        EventManager.SoundPlay.RemoveEventHandler(SoundPlay);
        EventManager.SoundStop.RemoveEventHandler(SoundStop);
    }
    #endregion

}
