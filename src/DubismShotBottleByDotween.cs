/*
 * Runs a bin whose lid opens while it reacts to a player lingering in its trigger. Each reaction
 * happens only while isOpen is false. In jump mode it broadcasts the jump target, height and time
 * plus BottleInertiaSetting; otherwise it broadcasts BottleFlyToCamera. Either way it plays a shot
 * sound and opens the lid. How the lid reopens and closes depends on dubismTriggerEnum, read in
 * Start: a TriggerDetection callback opens or closes it, or Update keeps restarting a timed
 * open-close coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;


public class DubismShotBottleByDotween : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("运动模式（true：动画跳跃；false：死亡触发）")]
    [SerializeField]
    private bool isJump = true;

    [Header("垃圾桶的触发方式（动画跳跃运动模式下）")]
    [SerializeField]
    private DubismTriggerEnum dubismTriggerEnum;

    [Header("跳跃终点位置")]
    [SerializeField]
    private Transform jumpTrans;

    [Header("跳跃高度")]
    [SerializeField]
    private float jumpHight;

    [Header("持续时间")]
    [SerializeField]
    private float jumpTime;

    [Header("旋转角度")]
    [SerializeField]
    private float rotateAngle;

    [Header("旋转时间")]
    [SerializeField]
    private float rotateTime;

    [Header("旋转的垃圾桶盖子")]
    [SerializeField]
    private GameObject CubismCover;

    [Header("自动开闭触发方式；开闭之间的时间间隔")]
    [SerializeField]
    private float autoRotateTime;

    [Header("触发器延时方式（触发探测器和延时时间）")]
    [SerializeField]
    private TriggerDetection detection;
    [SerializeField]
    private float waitTime;

    /// <summary>
    /// Acts as the latch that makes OnTriggerStay react once per closed period; it is cleared only
    /// after the lid has finished closing.
    /// </summary>
    bool isOpen = false;

    private float initRotateAngle;

    /// <summary>
    /// Keeps Update from starting a second AutoOpenAndClose while one is still running.
    /// </summary>
    bool inAutoRotate = false;

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == playerTag)
        {
            if (isOpen == false)
            {
                if (isJump)
                {
                    DebugHelper.Log("垃圾桶反弹");
                    EventManager.DubismShotBottleByDotween.BroadcastEvent(jumpTrans.position, jumpHight, jumpTime);
                    EventManager.BottleInertiaSetting.BroadcastEvent(0.2f, 0);
                    isOpen = true;
                }
                else
                {
                    isOpen = true;
                    EventManager.BottleFlyToCamera.BroadcastEvent();
                }
                EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.shot, SoundSettingEnum.normalEffect, gameObject);
                DubismShot();
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
    }

    private void Start()
    {
        // Stores the lid's starting world X angle, which DubismRecover and TriggerClose later use
        // as the local X target when closing.
        initRotateAngle = CubismCover.transform.eulerAngles.x;
        // Only the two trigger modes subscribe to detection, so it must be assigned for those
        // modes.
        if (dubismTriggerEnum == DubismTriggerEnum.triggerOpen)
        {
            detection.TriggerEnterDetection += TriggerOpen;
        }
        else if (dubismTriggerEnum == DubismTriggerEnum.triggerClose)
        {
            detection.TriggerEnterDetection += TriggerClose;
        }
    }

    private void Update()
    {
        if (dubismTriggerEnum == DubismTriggerEnum.autoOpenAndClose && inAutoRotate == false)
        {
            StartCoroutine(AutoOpenAndClose());
            inAutoRotate = true;
        }
    }

    IEnumerator AutoOpenAndClose()
    {
        DubismShot();
        isOpen = true;
        // Tweens run in the background, so waits include rotateTime: with rotateTime 0.5 and
        // autoRotateTime 2, the lid opens over 0.5s, stays open 2s, closes over 0.5s, then stays
        // shut 2s before Update restarts the cycle.
        yield return new WaitForSeconds(autoRotateTime + rotateTime);
        DubismRecover();
        yield return new WaitForSeconds(rotateTime);
        isOpen = false;
        yield return new WaitForSeconds(autoRotateTime);
        inAutoRotate = false;
    }

    void DubismShot()
    {
        CubismCover.transform.DOLocalRotate(new Vector3(rotateAngle, 0, 0), rotateTime, RotateMode.Fast);
        DebugHelper.Log("垃圾桶开启" + rotateAngle);
    }

    void DubismRecover()
    {
        CubismCover.transform.DOLocalRotate(new Vector3(initRotateAngle, 0, 0), rotateTime, RotateMode.Fast);
        DebugHelper.Log("垃圾桶关闭" + initRotateAngle);
    }

    void TriggerOpen(TagEnum e)
    {
        if (e == TagEnum.player)
        {
            CubismCover.transform.DOLocalRotate(new Vector3(rotateAngle, 0, 0), rotateTime, RotateMode.Fast);
            isOpen = true;
            DebugHelper.Log("垃圾桶开启" + rotateAngle);
        }
    }

    void TriggerClose(TagEnum e)
    {
        if (e == TagEnum.player)
        {
            CubismCover.transform.DOLocalRotate(new Vector3(initRotateAngle, 0, 0), rotateTime, RotateMode.Fast);
            // isOpen is cleared only after the closing tween's duration, so the stay handler
            // cannot react to a half-closed lid.
            Invoke("TriggerCloseEnd", rotateTime);
        }
    }

    void TriggerCloseEnd()
    {
        isOpen = false;
        DebugHelper.Log("垃圾桶关闭" + initRotateAngle);
    }
}
