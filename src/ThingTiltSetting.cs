/*
 * Tilts an object once, when the player first enters its trigger, then wobbles it. The first entry
 * swaps the collider's physic material and rotates the rotation center by the tilt angle. When
 * that tween is killed, a punch rotation in the same direction follows.
 */
using UnityEngine;
using DG.Tweening;

public class ThingTiltSetting : MonoBehaviour
{
    [Header("倾斜触发器")] [SerializeField] private TriggerDetection trigger = null;

    [Header("旋转中心（物体的最上级）")] [SerializeField] private Transform rotateCenter = null;

    [Header("倾斜方向（false:左 ; true:右）")] [SerializeField] private bool slideDirect = false;

    [Header("材质修改")] [SerializeField] private PhysicMaterial physicMaterial = null;

    [Header("倾斜最终角度大小")] [SerializeField] private float slideAngle;

    [Header("倾斜时间")] [SerializeField] private float slideTime;

    [Header("摆动时间")] [SerializeField] private float swingTime;

    [Header("摆动角度")] [SerializeField] private float swingAngle;

    [Header("颤动程度")] [SerializeField] private int vibrato;

    [Header("弹力")] [SerializeField] private int elasticity;

    private BoxCollider _collider;

    private bool isTrigger = false;

    private int direct;

    // Start is called before the first frame update
    void Start()
    {
        _collider = GetComponent<BoxCollider>();
        trigger.TriggerEnterDetection += TiltTrigger;
        EventManager.SoundInit.BroadcastEvent(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void TiltTrigger(TagEnum e)
    {
        if (e == TagEnum.player && isTrigger == false)
        {
            isTrigger = true;

            if (slideDirect == true)
            {
                // direct is +1 for right and -1 for left. For example, with slideAngle 15, tilting
                // right adds 15 degrees to the local z rotation.
                direct = 1;
            }
            else
            {
                direct = -1;
            }

            _collider.material = physicMaterial;

            // LocalAxisAdd adds to the current rotation. OnKill runs when the tween is killed,
            // which DOTween also does once a tween completes under its default auto-kill setting.
            rotateCenter.DOLocalRotate(new Vector3(0, 0, slideAngle * direct), slideTime, RotateMode.LocalAxisAdd).SetEase(Ease.Linear)
                .OnKill(KillAction);
            DebugHelper.Log("开始倾斜");

            EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.shelfTilt, SoundSettingEnum.normalEffect, this.gameObject);
        }
    }

    private void KillAction()
    {
        DebugHelper.Log("左右摆动");
        // The punch uses swingAngle in the tilt direction, with vibrato and elasticity from the
        // inspector, over one second.
        rotateCenter.DOPunchRotation(new Vector3(0, 0, swingAngle * direct), vibrato, elasticity, 1f).SetEase(Ease.OutSine);
    }
}
