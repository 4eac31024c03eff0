/*
 * Moves a platform back and forth along moveVector. Start sets departPos to position plus
 * offsetVector and destinationPos to position plus moveVector times moveDistance. moveEnum decides
 * whether the platform loops and whether it starts moving. FixedUpdate picks the direction, and
 * Update moves it by moveVector times moveSpeed per second. The trigger modes start on player
 * entry, and single mode halts once the direction turns back.
 */
using UnityEngine;

public class ShelfMover : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("平台移动方式")]
    [SerializeField]
    private PlatformMoveEnum moveEnum;

    [Header("移动速度")]
    [SerializeField]
    private float moveSpeed;

    [Header("移动向量")]
    [SerializeField]
    private Vector3 moveVector;

    [Header("移动距离")]
    [SerializeField]
    private float moveDistance;

    [Header("出发点和摆放位置的偏移量")]
    [SerializeField]
    private Vector3 offsetVector;

    Vector3 departPos;

    Vector3 destinationPos;

    bool moveDirect;

    bool isCycle = true;

    bool isMove = true;

    /// <summary>
    /// Written only in FixedUpdate, so it stays zero until the first physics step has run.
    /// </summary>
    Vector3 currentMoveVector;

    Vector3 currentMoveAdd;

    // Start is called before the first frame update
    void Start()
    {
        moveDirect = true;
        departPos = transform.position + offsetVector;
        destinationPos = transform.position + moveVector * moveDistance;
        if (moveEnum == PlatformMoveEnum.autoCycleMove)
        {
            isCycle = true;
            isMove = true;
        }
        else if (moveEnum == PlatformMoveEnum.triggerSingleMove)
        {
            isCycle = false;
            isMove = false;
        }
        else if (moveEnum == PlatformMoveEnum.triggerCycleMove)
        {
            isCycle = true;
            isMove = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isCycle == true && isMove == true)
        {
            CycleMove();

        }
        else if (isCycle == false && isMove == true)
        {
            UnCycleMove();
        }
    }

    private void FixedUpdate()
    {
        if (isMove == true)
        {
            //控制运动方向
            if (VectorLengthCount(transform.position, departPos) > moveDistance)
            {
                moveDirect = false;
            }
            else if (VectorLengthCount(departPos, destinationPos) < VectorLengthCount(transform.position, (destinationPos)))
            {
                moveDirect = true;
            }

            if (moveDirect == true)
            {
                currentMoveVector = moveVector;
            }
            else
            {
                currentMoveVector = moveVector * (-1);
            }
        }

        
    }

    void CycleMove()
    {
        currentMoveAdd = currentMoveVector * moveSpeed;
        transform.position += currentMoveAdd * Time.deltaTime;
    }


    void UnCycleMove()
    {
        currentMoveAdd = currentMoveVector * moveSpeed;
        transform.position += currentMoveAdd * Time.deltaTime;
        // In single mode this halts the platform on the first frame after FixedUpdate flips the
        // direction, leaving it near the far end.
        if (moveDirect == false)
        {
            isMove = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            // Broadcast in every mode, including autoCycleMove, before any mode-specific start.
            EventManager.ShelfMove.BroadcastEvent(gameObject);

            if (moveEnum == PlatformMoveEnum.triggerSingleMove)
            {
                isMove = true;
            }
            else if (moveEnum == PlatformMoveEnum.triggerCycleMove)
            {
                isMove = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == playerTag)
        {
            EventManager.BottleCancelFather.BroadcastEvent();
        }
    }

    float VectorLengthCount(Vector3 v1, Vector3 v2)
    {
        return (v1 - v2).magnitude;
    }

    /// <summary>
    /// Called from ShelfBreak. In the trigger modes, a later player entry sets isMove again and
    /// motion resumes.
    /// </summary>
    public void StopMove()
    {
        isMove = false;
    }
}
