/*
 * Spins a fan and sends the player toward the camera. Each frame, rotateTran's local Y angle grows
 * by rotateSpeed times frame time, so rotateSpeed is in degrees per second at any frame rate.
 * Start begins a looping fan sound, and a player entering the trigger broadcasts
 * BottleFlyToCamera.
 */
using UnityEngine;
using DG.Tweening;

public class CeiliingFan : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("吊扇旋转速度")]
    [SerializeField]
    private float rotateSpeed;

    [Header("旋转中心")]
    [SerializeField]
    private Transform rotateTran;

    private void Start()
    {
        EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.fans, SoundSettingEnum.loopEffect, gameObject);
    }

    private void Update()
    {
        RotateMotion();
    }

    private void RotateMotion()
    {
        rotateTran.localEulerAngles
            += new Vector3(0, rotateSpeed * Time.deltaTime, 0);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            EventManager.BottleFlyToCamera.BroadcastEvent();
        }
    }
}
