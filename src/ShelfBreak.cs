/*
 * Breaks a shelf after a trigger entry. In beStepOn mode only the player starts it, after
 * breakTime. In all mode the player starts it after breakTime and any other collider starts it at
 * once. BreakShelf destroys the breakPlat platforms, stops the linked ShelfMover, broadcasts
 * ShelfBreak only if the player is still on, and sets the animator's shelfBreak flag.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShelfBreak : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("破碎条件")]
    [SerializeField]
    private ThingIntervalEnum breakState;

    [Header("破碎时间")]
    [SerializeField]
    private float breakTime;

    [Header("动画控制器")]
    [SerializeField]
    private Animator _animator;

    [Header("进行摧毁的平台")]
    [SerializeField]
    private List<GameObject> breakPlat;

    [Header("停用移动脚本")]
    [SerializeField]
    private ShelfMover mover;

    /// <summary>
    /// Read when the delay ends, so leaving before breakTime expires suppresses the ShelfBreak
    /// broadcast.
    /// </summary>
    bool isStand;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (breakState==ThingIntervalEnum.beStepOn)
        {
            if (other.tag == playerTag)
            {
                StartCoroutine(BreakShelf(breakTime));
                isStand = true;
            }
        }
        else if(breakState==ThingIntervalEnum.all)
        {
            if (other.tag == playerTag)
            {
                StartCoroutine(BreakShelf(breakTime));
                isStand = true;
            }
            else
            {
                StartCoroutine(BreakShelf(0));
            }
        }
       
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == playerTag)
        {
            isStand = false;
        }
    }

    IEnumerator BreakShelf(float f)
    {
        yield return new WaitForSeconds(f);
        // Each pass removes index 0, and i-- resets the index to 0, so the list empties
        // head-first. Any later run finds it empty and only repeats the remaining steps.
        for (int i = 0; i < breakPlat.Count; i++)
        {
            GameObject temp = breakPlat[i];
            breakPlat.Remove(temp);
            i--;
            DestroyImmediate(temp);
        }
        if (mover != null)
        {
            mover.StopMove();
        }

        if (isStand == true)
        {
            EventManager.ShelfBreak.BroadcastEvent(breakTime);
        }
        _animator.SetBool("shelfBreak", true);
    }

    private void OnDestroy()
    {

    }
}
