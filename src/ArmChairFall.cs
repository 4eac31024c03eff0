/*
 * Tips a chair over once, the first time the player enters this trigger. It broadcasts the
 * chair-fall event and tweens the pivot object's local rotation toward a target angle. A separate
 * trigger detector reports what the falling chair touches. When the stop condition is set to
 * entry, a platform contact freezes the tween at its current angle.
 */
using DG.Tweening;
using UnityEngine;

public class ArmChairFall : MonoBehaviour
{
    string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];
    string platformTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.platform];
    [Header("停止动画的条件")]
    [SerializeField]
    private ThingIntervalStopEnum stopState;
    [Header("旋转目标角度")]
    [SerializeField]
    private Vector3 targetAngle;
    [Header("旋转时间")]
    [SerializeField]
    private float rotateTime;
    [Header("旋转中心点")]
    [SerializeField]
    private GameObject rotateObject;
    [Header("触发检测器")]
    [SerializeField]
    private TriggerDetection triggerDetection;
    private Transform bodyTrans;

    /// <summary>
    /// Set on the first player hit, so later entries neither rebroadcast the event nor restart the
    /// tween.
    /// </summary>
    private bool isTrigger;
    private Tweener chairFall;
    #region start-update
    // Start 
    void Start()
    {
        bodyTrans = rotateObject.GetComponent<Transform>();
        triggerDetection.TriggerEnterDetection += AnimationStop;

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag && !isTrigger)
        {
            DebugHelper.Log("椅子被撞");

            EventManager.ArmChairFallDown.BroadcastEvent();
            ArmChairFallDown();
            isTrigger = true;
        }
    }

    private void ArmChairFallDown()
    {
        // InCirc starts slowly and then accelerates, so the chair tips like a fall; Fast mode
        // rotates by the shortest way to the target angle.
        chairFall = bodyTrans.DOLocalRotate(targetAngle, rotateTime, RotateMode.Fast);
        // Auto-kill is off, so the tween object stays alive after it finishes and AnimationStop
        // can still act on it.
        chairFall.SetAutoKill(false);
        chairFall.SetEase(Ease.InCirc);
    }
    // Update is called once per frame
    void Update()
    {
            
    }
    #endregion

    private void AnimationStop(TagEnum tag)
    {
        if (stopState == ThingIntervalStopEnum.enter && chairFall != null && tag == TagEnum.platform)
        {
            // Passing false kills the tween without completing it, so the chair stays at whatever
            // angle it had reached when it hit the platform.
            chairFall.Kill(false);
            
            DebugHelper.Log("椅子触碰到平台，停止动画");
        }
    }

}
