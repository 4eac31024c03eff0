using UnityEngine;

/// <summary>
/// The player entering the trigger starts the animation.
/// </summary>
public class ClockInGroundControl : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("动画控制器")]
    [SerializeField]
    private Animator _animator;

    // Start is called before the first frame update
    void Start()
    {
        EventManager.SoundInit.BroadcastEvent(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            DebugHelper.Log("地面钟动画");
            // Setting the bool repeatedly has no further effect, but the sound plays on every entry.
            _animator.SetBool("birdAppear", true);
            EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.clock, SoundSettingEnum.normalEffect, gameObject);
        }
    }
}
