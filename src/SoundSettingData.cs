/*
 * Per-category playback settings that SoundManager applies when a SoundSettingEnum is played:
 * mixer group, looping, 2D or distance-based 3D output, start delay, target volume and fade
 * durations in seconds.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(menuName = "创建声音设置资源", fileName = "_SoundSettingData")]

public class SoundSettingData : ScriptableObject
{
    [Header("声音设置资源代表的类型")]
    public SoundSettingEnum e;

    [Header("播放模式")]
    public SoundPlayModeEnum playModeEnum;

    [Header("区域")]
    public SoundAreaModeEnum areaModeEnum;

    [Header("混音器")]
    public AudioMixerGroup mixerGroup;

    [Header("最近距离")]
    public float minDistance;

    [Header("最远距离")]
    public float maxDistance = 100f;

    [Header("播放延时")]
    public float playDelay;

    [Header("默认音量")]
    [Range(0, 1)]
    public float volume = 1f;

    /// <summary>
    /// A zero here or in quitTime makes the change instant.
    /// </summary>
    [Header("渐入时间")]
    public float enterTime;

    [Header("渐出时间")]
    public float quitTime;
}
