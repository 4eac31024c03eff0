/*
 * When EventManager.BottleFlyToCamera fires, this flies the bottle toward the camera with a
 * DOTween jump and spin. It then deactivates the bottle and broadcasts a failed pass.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 瓶子飞入摄像机
/// </summary>
public class BottleShotToCamera : MonoBehaviour
{
    [SerializeField,Header("飞行高度")]
    private float flyHeight;

    [SerializeField, Header("飞行时间")]
    private float flyTime;

    [SerializeField,Header("周转时间")]
    private float rotateTime;

    [SerializeField, Header("飞行终点和相机偏移量")]
    private Vector3 offset;

    private ZBottleControl _control;

    private string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];

    void Start()
    {
        _control = GetComponent<ZBottleControl>();
        // Paired with the removal in OnDestroy, so broadcasts after this object is destroyed do
        // not reach it.
        EventManager.BottleFlyToCamera.Subscribe(BottleShot);
    }

    void Update()
    {

    }

    private void OnDestroy()
    {
        EventManager.BottleFlyToCamera.RemoveEventHandler(BottleShot);
    }

    /// <summary>
    /// 瓶子飞向摄像机的语句
    /// </summary>
    private void BottleShot()
    {
        // Jumping and simulated gravity are switched off so the physics script does not fight the
        // tween. The tween makes one jump of flyHeight to position plus offset over flyTime, and
        // two turns on x over rotateTime.
        DebugHelper.Log("瓶子飞向摄像机");
        //设置瓶子状态
        _control.BottleStateSet(false, true, true);
        //关闭瓶子跳跃
        _control.JumpEnableSet(false);
        //关闭重力模拟函数
        _control.GravitySimulateSet(false);
        //进行飞行
        transform.DOLocalJump(transform.position + offset, flyHeight, 1, flyTime).OnKill(this.BottleShotKill).SetEase(Ease.OutQuart);
        //进行旋转
        transform.DOLocalRotate(new Vector3(360 * 2, 0, 0), rotateTime, RotateMode.FastBeyond360);
    }

    /// <summary>
    /// 瓶子摧毁
    /// </summary>
    private void BottleShotKill()
    {
        //完成操作，关闭自己
        gameObject.SetActive(false);
        // Runs from the jump tween's OnKill, so it also runs if that tween is killed before it
        // finishes.
        EventManager.BottlePassFail.BroadcastEvent(BottleDeathEnum.none);
    }
}
