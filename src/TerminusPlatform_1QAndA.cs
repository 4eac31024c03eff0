using UnityEngine;

/// <summary>
/// Only the platform whose own object is broadcast reacts. Its trigger gets the finish tag when
/// correct and the ground tag when incorrect.
/// </summary>
public class TerminusPlatform_1QAndA : MonoBehaviour
{
    [Header("需要更改Tag的触发器")]
    [SerializeField]
    private GameObject trigger = null;
    private void CorrectPlatformSetting(GameObject obj)
    {
        
        if (obj == this.gameObject)
        {
            
            trigger.tag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.finish];
        }
        
    }

    private void InCorrectPlatformSetting(GameObject obj)
    {
        if (obj == this.gameObject)
        {
            trigger.tag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.ground];
        }
    }
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Subscribed from Awake until OnDestroy, so the platform also reacts while disabled.
    /// </summary>
    private void Awake()
    {
        EventManager.QAndACorrectSetting.Subscribe(CorrectPlatformSetting);
        EventManager.QAndAInCorrectSetting.Subscribe(InCorrectPlatformSetting);
    }

    private void OnDestroy()
    {
        EventManager.QAndACorrectSetting.RemoveEventHandler(CorrectPlatformSetting);
        EventManager.QAndAInCorrectSetting.RemoveEventHandler(InCorrectPlatformSetting);
    }
}
