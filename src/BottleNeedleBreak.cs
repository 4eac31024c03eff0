/*
 * Logs, then broadcasts BottleNeedleBreak with no arguments each time an object tagged as the
 * player enters this trigger.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BottleNeedleBreak : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            DebugHelper.Log("瓶子被扎碎");
            EventManager.BottleNeedleBreak.BroadcastEvent();
        }
    }
}
