/*
 * Broadcasts BottleJumpBathtub when the player collider enters this trigger; the bottle component
 * handles that event by deactivating itself and reporting a failed run.
 */
using UnityEngine;

public class Bathtub : MonoBehaviour
{
    string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];
    #region start-update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion
    #region 注册和事件

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            EventManager.BottleJumpBathtub.BroadcastEvent();
        }
    }
    #endregion
}
