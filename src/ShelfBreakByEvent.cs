/*
 * Starts a countdown when the player enters this trigger. When it runs out, it plays the
 * shelf-break animation and destroys the listed platforms. The shared question-answer clock drives
 * the on-screen timer, which is written each LateUpdate while the clock runs. The timer is hidden
 * when the break happens or this object is destroyed.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ShelfBreakByEvent : MonoBehaviour
{
    [Header("计时器显示")] [SerializeField] 
    private TextMeshPro clock;
    
    [Header("倒计时时间")]
    [SerializeField]
    private float clockdownTime = 0;

    [Header("动画控制器")] 
    [SerializeField] 
    private Animator _animator;
    
    [Header("进行摧毁的平台")]
    [SerializeField]
    private List<GameObject> breakPlat;

    private string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];
    // Start is called before the first frame update
    void Start()
    {
        clock.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void LateUpdate()
    {
        if (ClockService.instance.ClockState(ClockEnum.questionAnswer))
        {
            clock.text = ClockService.instance.currentTimeingbyString(ClockEnum.questionAnswer);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            
            // Each player entry calls BeginTimeing and schedules another SelfDestroy after
            // clockdownTime seconds.
            ClockService.instance.BeginTimeing(ClockEnum.questionAnswer, true, clockdownTime);
            BreakShelf(clockdownTime);
            clock.gameObject.SetActive(true);
        }
    }

    private void BreakShelf(float f)
    {
        // Invoke looks up the method by name, so renaming SelfDestroy stops this call without a
        // compile error.
        Invoke("SelfDestroy", f);
    }

    private void SelfDestroy()
    {
        _animator.SetBool("shelfBreak", true);
        // Walks from the end so removing entries does not shift the ones still to visit; the list
        // is empty afterwards.
        for (int i = breakPlat.Count - 1; i >= 0; --i)
        {
            GameObject obj = breakPlat[i];
            breakPlat.Remove(obj);
            Destroy(obj);
        }
        ClockService.instance.EndTimeing(ClockEnum.questionAnswer);
        clock.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (ClockService.instance.ClockState(ClockEnum.questionAnswer))
        {
            ClockService.instance.EndTimeing(ClockEnum.questionAnswer);
        }
        clock.gameObject.SetActive(false);
    }
}
