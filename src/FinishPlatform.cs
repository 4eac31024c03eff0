using UnityEngine;

/// <summary>
/// Plays the finish effects only if the finish trigger carries the finish tag when the level ends.
/// </summary>
public class FinishPlatform : MonoBehaviour
{
    ParticleSystem particleSystem;

    [Header("过关触发器获取")]
    [SerializeField]
    private GameObject trigger;
    private void Start()
    {
        particleSystem = gameObject.GetComponent<ParticleSystem>();
        EventManager.LevelFinish.Subscribe(ParticlePlay);
    }

    private void ParticlePlay()
    {
        if (trigger.gameObject.tag == TagType.instance.tagDictionary[(int)TagEnum.finish])
        {
            particleSystem.Play();
            // Depends on the scene having an object named Canvas with at least five children.
            GameObject.Find("Canvas").transform.GetChild(4).gameObject.SetActive(true);
            PlayerPrefs.SetString("redpacketType", "通关");
            EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.bottleFinish, SoundSettingEnum.globalTrigger, gameObject);
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the event from calling into a destroyed object.
        EventManager.LevelFinish.RemoveEventHandler(ParticlePlay);
    }
}
