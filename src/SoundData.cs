/*
 * Editor-created asset linking one SoundClipEnum to its clips; SoundManager indexes loaded assets
 * by e and plays a random entry of effectSound.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "_SoundConfig", menuName = "创建声音资源配置")]
[ShowOdinSerializedPropertiesInInspector]
/// <summary>
/// 声音资源配置数据
/// </summary>
public class SoundData : ScriptableObject
{
    [Header("声音资源代表的类型")]
    public SoundClipEnum e;

    [Header("声音资源")]
    public List<AudioClip> effectSound;
}
