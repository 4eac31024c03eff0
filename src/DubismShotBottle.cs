/*
 * When the player collides with this bin, it launches the player and opens its lid. It broadcasts
 * DubismShotBottle with the jumpForce vector, tweens the lid open, and broadcasts
 * BottleInertiaSetting(0.2, 0). It then retags this object with the tag at index 0 of TagType's
 * table.
 */
using UnityEngine;
using DG.Tweening;

public class DubismShotBottle : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("旋转角度")]
    [SerializeField]
    private float rotateAngle;

    [Header("旋转时间")]
    [SerializeField]
    private float rotateTime;

    [Header("给瓶子反弹的作用力")]
    [SerializeField]
    private Vector3 jumpForce;

    [Header("旋转的垃圾桶盖子")]
    [SerializeField]
    private GameObject CubismCover;

    private void OnCollisionEnter(Collision other)
    {
        if (other.collider.tag == playerTag)
        {
            DebugHelper.Log("垃圾桶反弹");
            EventManager.DubismShotBottle.BroadcastEvent(jumpForce);
            DubismShot();
            EventManager.BottleInertiaSetting.BroadcastEvent(0.2f, 0);
            gameObject.tag = TagType.instance.tagDictionary[0];
        }
    }

    private void DubismShot()
    {
        // The target is an absolute local angle, so repeated calls end at the same lid pose rather
        // than adding up.
        CubismCover.transform.DOLocalRotate(new Vector3(rotateAngle, 0, 0), rotateTime, RotateMode.Fast);
    }
}
