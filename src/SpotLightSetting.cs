/*
 * Sets the light's GameObject active at Start to match defaultState, then broadcasts SoundInit
 * with this object. For lights off by default, each player entry turns the light on and plays a
 * low trigger sound, so repeated entries replay the sound. Nothing here turns the light off again.
 */
using UnityEngine;

public class SpotLightSetting : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("聚光灯组件")]
    [SerializeField]
    private Light _light;

    [Header("是否默认启动")]
    [SerializeField]
    private bool defaultState;

    // Start is called before the first frame update
    void Start()
    {
        if (defaultState == true)
        {
            _light.gameObject.SetActive(true);
        }
        else
        {
            _light.gameObject.SetActive(false);
        }
        EventManager.SoundInit.BroadcastEvent(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        // Lights that start on ignore the player entirely, because the check needs defaultState to
        // be false.
        if (other.tag == playerTag && defaultState == false)
        {
            _light.gameObject.SetActive(true);
            DebugHelper.Log("聚光灯启动");
            EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.lightTriggerLow, SoundSettingEnum.normalEffect, gameObject);
        }
    }
}
