/*
 * Broadcasts the inspector-set jumpForceWeaken through BottleJumpForceWeaken each time an object
 * tagged as the player leaves this trigger.
 */
using UnityEngine;

public class BottleJumpWeaken : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("跳跃减弱力度")]
    [SerializeField]
    private float jumpForceWeaken;

    void OnTriggerExit(Collider other)
    {
        if (other.tag == playerTag)
        {
            DebugHelper.Log("减弱跳跃力度");
            EventManager.BottleJumpForceWeaken.BroadcastEvent(jumpForceWeaken);
        }
    }
}
