/*
 * Answers per-frame bottle input queries: a press off the bottle, a single tap on it and a double
 * tap on it, each returning false while input is off or the pointer is over UI. Only
 * BottleSingleTouch raycasts and refreshes clickHitStr. bottleJump and BottleDoubleTouch compare
 * the value the last raycast left, so BottleSingleTouch must run earlier in a frame for them to
 * see the current touch. One instance persists across scene loads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 处理全局用户输入
/// </summary>

public class InputService : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies remove themselves, so this points at the surviving
    /// component.
    /// </summary>
    public static InputService instance;

    [Header("是否开启输入")] [SerializeField] private bool isInput;

    [Header("双击检测最大时间间隔")] [SerializeField] private float doubleClickIntervalTime;

    /// <summary>
    /// Field initializers run when the component is created, so TagType must already hold the player
    /// and playerTouch tags by then.
    /// </summary>
    private string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];
    private string playerTouchTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.playerTouch];

    /// <summary>
    /// Time.time of the last Began touch on the bottle seen by the double-tap check, whether or not
    /// that touch counted as a double tap.
    /// </summary>
    private float lastClickTime;

    private RaycastHit clickHit;
    /// <summary>
    /// Tag of the collider under the pointer at the last raycast, or the text "null" when nothing
    /// was hit.
    /// </summary>
    private string clickHitStr;
    private InputService() { }

    /// <summary>
    /// DestroyImmediate(this) removes only the duplicate component, not its GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance)
        {
            DestroyImmediate(this);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        Hdg.RemoteDebugServer.AddDontDestroyOnLoadObject(gameObject);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// UI输入检测
    /// </summary>
    bool InputUIDetection()
    {
        // EventSystem.current must exist in the scene, or this line throws a
        // NullReferenceException.
        if (EventSystem.current.IsPointerOverGameObject() || isInput == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 瓶子飞跃输入检测
    /// </summary>
    public bool bottleJump()
    {
        if (!InputUIDetection()) return false;

        //单击触发
        if (Input.GetMouseButtonDown(0))
        {
            InputUIDetection();
            // A mouse press counts as a jump unless the tag from the last raycast was the bottle's
            // touch tag.
            if (clickHitStr != playerTouchTag)
            {
                return true;
            }
        }

        //多点触控
        if (Input.touchCount > 0)
        {
            InputUIDetection();
            if (clickHitStr != playerTouchTag)
            {
                // Only the first touch is examined, and only its Began phase returns true, so a
                // held finger reports a jump for one frame.
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        DebugHelper.Log("点击屏幕");
                        return true;
                    case TouchPhase.Moved:
                        return false;
                    case TouchPhase.Ended:
                        return false;
                    default:
                        return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 瓶子单点触发输入检测
    /// </summary>
    /// <returns></returns>
    public bool BottleSingleTouch()
    {
        if (!InputUIDetection()) return false;
        
        if (Input.touchCount > 0)
        {
            ClickPosDetection();
            if (clickHitStr == playerTouchTag)
            {
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        DebugHelper.Log("单击瓶子");
                        return true;
                    case TouchPhase.Moved:
                        return false;
                    case TouchPhase.Ended:
                        return false;
                    default:
                        return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 瓶子双击触发输入检测
    /// </summary>
    /// <returns></returns>
    public bool BottleDoubleTouch()
    {
        if (!InputUIDetection()) return false;
        
        if (Input.touchCount > 0)
        {
            if (clickHitStr == playerTouchTag)
            {
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        return (bottleDoubleClickDetection());
                    case TouchPhase.Moved:
                        return false;
                    case TouchPhase.Ended:
                        return false;
                    default:
                        return false;
                }
            }
        }

        return false;
    }

    void ClickPosDetection()
    {
        // Casts up to 100 units from the main camera through the pointer position; on a miss the
        // out struct carries no collider.
        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out clickHit, 100f);

        if (clickHit.collider == null)
        {
            clickHitStr = "null";
            return;
        }

        clickHitStr = clickHit.collider.tag;
    }

    bool bottleDoubleClickDetection()
    {
        if (clickHitStr == playerTouchTag)
        {
            // Example with an interval of 0.3: a Began at 10.0 after one at 9.5 gives 0.5, returns
            // false and stores 10.0; one at 10.2 then gives 0.2 and returns true.
            if ((Time.time - lastClickTime) < doubleClickIntervalTime)
            {
                DebugHelper.Log("双击瓶子");
                DebugHelper.LogWarning("当前时间：" + Time.time);
                DebugHelper.LogWarning("上次点击时间：" + lastClickTime);
                lastClickTime = Time.time;
                return true;
            }
            else
            {
                lastClickTime = Time.time;
                return false;
            }

        }

        return false;
    }
}
