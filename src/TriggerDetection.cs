/*
 * On each trigger entry, searches TagType's id-to-tag dictionary for the collider's tag and raises
 * TriggerEnterDetection once with that id cast to TagEnum. A tag that is not listed raises
 * nothing, and if two ids share a tag, the first one found wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 触发检测器，把进入物体的tag转换为TagEnum后通知订阅者
/// </summary>
public class TriggerDetection : MonoBehaviour
{
    public event Action<TagEnum> TriggerEnterDetection;

    private void OnTriggerEnter(Collider other)
    {
        foreach (KeyValuePair<int, string> pair in TagType.instance.tagDictionary)
        {
            if (pair.Value == other.tag)
            {
                TriggerEnterDetection?.Invoke((TagEnum)pair.Key);
                return;
            }
        }
    }
}
