/*
 * Moves a skateboard along world +X at slideSpeed units per second. It starts when the player
 * enters its trigger, which also broadcasts SkateboardSlide with this object and starts a looping
 * sound. A child TriggerDetection reports what the board meets; anything not tagged player,
 * ground, playerTouch or wall marks it bound, stopping movement and sound. Once bound, player
 * entries keep it stopped. The player leaving broadcasts BottleCancelFather.
 */
using UnityEngine;
using DG.Tweening;

public class PlateSlide : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];
    string groundTag = TagType.instance.tagDictionary[(int)TagEnum.ground];
    string playerTriggerTag = TagType.instance.tagDictionary[(int)TagEnum.playerTouch];

    string platformTag = TagType.instance.tagDictionary[(int)TagEnum.platform];
    string wallTag = TagType.instance.tagDictionary[(int)TagEnum.wall];

    [Header("滑动速度")]
    [SerializeField]
    private float slideSpeed;

    [Header("停止触发器")]
    [SerializeField]
    private TriggerDetection stopTrigger;

    GameObject obj;

    private bool isBeginMove = false;

    /// <summary>
    /// Never cleared, so a board that has hit an obstacle stays stopped for good.
    /// </summary>
    bool isBound = false;

    // Start is called before the first frame update
    void Start()
    {
        obj = transform.gameObject;
        // Replaces the inspector value with the TriggerDetection on child index 2, so the board
        // needs at least three children and that component there.
        stopTrigger = gameObject.transform.GetChild(2).GetComponent<TriggerDetection>();
        stopTrigger.TriggerEnterDetection += StopTriggerFunc;
        EventManager.SoundInit.BroadcastEvent(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (isBeginMove == true)
        {
            SkateboardSlide(slideSpeed);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            if (isBound == true)
            {
                isBeginMove = false;
            }
            else
            {
                isBeginMove = true;
                EventManager.SkateboardSlide.BroadcastEvent(gameObject);
            }
            if (isBound == false)
            {
                EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.skateboard, SoundSettingEnum.loopEffect, gameObject);
            }
        }
    }

    void StopTriggerFunc(TagEnum e)
    {
        if (e != TagEnum.player && e != TagEnum.ground && e != TagEnum.playerTouch && e != TagEnum.wall)
        {
            DebugHelper.Log("滑板撞到物体" + e.ToString());
            isBound = true;
            isBeginMove = false;
            EventManager.SoundStop.BroadcastEvent(gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == playerTag)
        {
            EventManager.BottleCancelFather.BroadcastEvent();
        }
    }

    /// <summary>
    /// 本物体运动
    /// </summary>
    private void SkateboardSlide(float s)
    {
        // Moves the transform directly, not via physics: slideSpeed 2 at 60 fps moves about 0.033
        // units per frame.
        obj.transform.position += new Vector3(1, 0, 0) * s * Time.deltaTime;
    }
}
