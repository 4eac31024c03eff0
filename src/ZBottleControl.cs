/*
 * Controls the bottle's two-stage jump, its scripted flip and its own gravity. Trigger callbacks
 * set the inAir, inPlatform and inGround flags, and each Update turns them into jump permission
 * before reading input and applying velocity. Each FixedUpdate adds gravity and drives the flip
 * toward whole turns. Other scripts change this through BottleStateSet, GravitySimulateSet and
 * JumpEnableSet, and read IsJumpTrigger.
 */
using UnityEngine;

/// <summary>
/// 瓶子控制脚本
/// </summary>
public class ZBottleControl : MonoBehaviour
{
    [SerializeField, Header("瓶子状态")]
    private bool inAir;
    [SerializeField]
    private bool inGround;
    [SerializeField]
    private bool inPlatform;
    [SerializeField]
    private bool jumpEnable;
    [SerializeField]
    private bool inFirstJump;
    [SerializeField]
    private bool inSecondJump;
    [SerializeField]
    private bool inFirstRotate;
    [SerializeField]
    private bool inSecondRotate;
    //表示瓶子静止状态下发生了下落
    [SerializeField]
    private bool isjumpRotateBound;

    /// <summary>
    /// Downward acceleration added every physics step while gravitySimulateState is true; it does
    /// not depend on mass.
    /// </summary>
    [SerializeField, Header("模拟重力")]
    private float gravity;


    /// <summary>
    /// Each jump adds its vector times its force straight to velocity, ignoring mass. For example,
    /// vector (1, 2) and force 5 add (5, 10, 0). The rotate number sets how many whole turns the
    /// flip makes, and the rotate time sets how many physics steps it takes.
    /// </summary>
    [SerializeField, Header("瓶子第一次跳跃")]
    private float firstJumpForce;
    [SerializeField]
    private Vector2 firstJumpVector;
    [SerializeField]
    private int firstRotateNumber;
    [SerializeField]
    private float firstRotateTime;
    [SerializeField, Header("瓶子第二次跳跃")]
    private float secondJumpForce;
    [SerializeField]
    private Vector2 secondJumpVector;
    [SerializeField]
    private int secondRotateNumber;
    [SerializeField]
    private float secondRotateTime;
    /// <summary>
    /// Sent out with each press through BottleInertiaSetting. The damping in OnTriggerEnter uses
    /// the underscore copies below.
    /// </summary>
    [SerializeField, Header("落地时旋转惯性保存比例")]
    private float rotateSpeedWeak;
    [SerializeField, Header("落地时速度惯性保持比例")]
    private float moveSpeedWeak;

    [SerializeField,Header("旋转碰撞时的弹力")]
    private float rotateBoundForce;

    private string platformTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.platform];

    private string groundTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.ground];

    private string finishPlatformTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.finish];

    private string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];
    private string playerTriggerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.playerTouch];

    /// <summary>
    /// Lerp progress from 0 to 1 for each flip. It is advanced in BottleRotate and reset there only
    /// when neither flip is active.
    /// </summary>
    private float firstJumpAngle;
    private float secondJumpAngle;
    //起跳时瓶子z轴角度，为了区分负数与超角情况
    private float jumpBeginAngle;
    private Rigidbody body;
    /// <summary>
    /// jumpState is true once the bottle is airborne and false on a platform. jumpSecondEnable
    /// allows the air jump; a platform jump sets it and entering a platform clears it.
    /// </summary>
    private bool jumpState;
    private bool jumpSecondEnable;

    /// <summary>
    /// Velocity scale factors used on entering a platform. This class never assigns them, and at
    /// the default 0 that entry stops the bottle dead.
    /// </summary>
    [HideInInspector]
    public float _rotateSpeedWeak;

    [HideInInspector]
    public float _moveSpeedWeak;
    [SerializeField,Header("瓶子底部和原点偏移量")]
    private Vector3 bottleButtom;//获取瓶子嘴位置
    public Vector3 BottleButtom
    {
        get { return bottleButtom; }
        private set { }
    }

    [SerializeField]
    private GameObject sound;
    /// <summary>
    /// GravitySimulateSet(false) clears this, but StatusInfluence sets it back to true on any
    /// Update where inAir is true.
    /// </summary>
    private bool gravitySimulateState = true;

    void Start()
    {
        body = GetComponent<Rigidbody>();
        inAir = true;
    }

    /// <summary>
    /// Uses GetComponent because OnEnable runs before Start on the first enable, when body is still
    /// unset. jumpEnable and jumpSecondEnable keep their old values.
    /// </summary>
    private void OnEnable()
    {
        inAir = true;
        inGround = false;
        inPlatform = false;
        inFirstJump = false;
        inSecondJump = false;
        inFirstRotate = false;
        inSecondRotate = false;
        gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Order matters here: the flags become jump permission before input is read in the same frame.
    /// </summary>
    void Update()
    {

        //进行变量修改
        StatusInfluence();
        //跳跃逻辑
        BottleJump();

        //检测回弹逻辑
        RotateBoundControl();
    }

    private void FixedUpdate()
    {
        //模拟重力
        GravitySimulate();

        //完成翻转逻辑
        BottleRotate();
    }

    /// <summary>
    /// Any contact except ground or the touch trigger sets the flag. RotateBoundControl clears it
    /// on the next Update, so it stays set for at most one frame.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag != groundTag && collision.collider.tag != playerTriggerTag)
        {
            isjumpRotateBound = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        //增加防止飞过平台后再飞上去的行为
        if (other.tag == platformTag)
        {
            // Entering a platform ends both jumps and flips and withdraws the air jump.
            // BottleRotate then resets its progress on its next step.
            inFirstJump = false;
            inSecondJump = false;
            inFirstRotate = false;
            inSecondRotate = false;
            jumpSecondEnable = false;
            //给瓶子降温，规避瓶子右下降右上飞的行为
            body.angularVelocity *= _rotateSpeedWeak;
            body.velocity *= _moveSpeedWeak;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Runs every physics step while inside. Finish is tested first, so a collider with that
        // tag never counts as a platform, and ground sets only the ground flag.
        if (other.tag == finishPlatformTag)
        {
            //若有碰到完成平台的行为，关闭射击行为
            jumpEnable = false;
            inPlatform = false;
            inGround = false;
            inAir = false;
            inFirstJump = false;
            inSecondJump = false;
        }
        else if (other.tag == platformTag)
        {
            inPlatform = true;
            inAir = false;
            inGround = false;
            inFirstJump = false;
            inSecondJump = false;

        }
        else if (other.tag == groundTag)
        {
            inPlatform = false;
            inAir = false;
            inGround = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only leaving a platform makes the bottle airborne; leaving ground changes nothing.
        if (other.tag == platformTag)
        {
            inPlatform = false;
            inAir = true;
            inGround = false;
        }
    }

    /// <summary>
    /// 变量影响函数
    /// </summary>
    private void StatusInfluence()
    {
        // The platform branch wins over air, so a bottle with both flags set can still jump. In
        // the air, only the second jump removes permission.
        if (inPlatform)
        {
            jumpEnable = true;
            jumpState = false;
        }
        else if (inAir)
        {
            if (inSecondJump)
            {
                jumpEnable = false;
            }
        }

        //判断是否空中，改变两个值。一个控制跳跃目录，另外一个控制重力模拟目录
        if (inAir)
        {
            jumpState = true;
            gravitySimulateState = true;
        }
    }

    /// <summary>
    /// 瓶子跳跃逻辑
    /// </summary>
    private void BottleJump()
    {
        //特殊界面不进行试用
        if (!jumpEnable || GameObject.Find("UI").transform.GetChild(2).gameObject.activeSelf || GameObject.Find("Canvas").transform.GetChild(4).gameObject.activeSelf || GameObject.Find("Canvas").transform.GetChild(5).gameObject.activeSelf)
        {
            return;
        }
        else
        {
            // Reached only when no blocking UI child is active. The sound plays for any accepted
            // press, even an air press with no second jump left.
            if (InputService.instance.bottleJump() && !InputService.instance.BottleSingleTouch() && jumpEnable)
            {
                //播放声音
                sound.GetComponent<AudioSource>().Play();
                if (inPlatform)
                {
                    //清理掉瓶子的动态地形加载和移除
                    EventManager.BottleRemoveDynamicState.BroadcastEvent();

                    // From a platform this starts the first jump and flip from the current tilt
                    // and arms the second jump.
                    inFirstJump = true;
                    inFirstRotate = true;
                    GetJumpBeginAngle();
                    body.AddForce(new Vector3(firstJumpVector.x, firstJumpVector.y, 0) * firstJumpForce, ForceMode.VelocityChange);
                    jumpSecondEnable = true;
                }
                else if (inAir)
                {
                    if (jumpSecondEnable)
                    {
                        inFirstJump = false;
                        inSecondJump = true;
                        inFirstRotate = false;
                        inSecondRotate = true;
                        //修改瓶子的状态，速度置0至二段跳
                        GetJumpBeginAngle();
                        // Zeroing velocity and spin makes the second jump launch the same way
                        // whatever the first jump left behind. Clearing jumpEnable blocks further
                        // jumps until a platform turns it back on.
                        body.velocity = new Vector3(0, 0, 0);
                        body.angularVelocity = new Vector3(0, 0, 0);
                        body.AddForce(new Vector3(secondJumpVector.x, secondJumpVector.y, 0) * secondJumpForce, ForceMode.VelocityChange);
                        jumpEnable = false;
                    }
                }
                // Sent on every accepted press, including air presses that did nothing.
                EventManager.BottleInertiaSetting.BroadcastEvent(moveSpeedWeak, rotateSpeedWeak);
            }
        }
    }

    /// <summary>
    /// 设置起跳时的z轴角度
    /// </summary>
    private void GetJumpBeginAngle()
    {
        // localEulerAngles.z runs from 0 to 360, so tilts above 180 become negative; for example,
        // 350 becomes -10.
        jumpBeginAngle = transform.localEulerAngles.z % 360;
        if (jumpBeginAngle < 360 && jumpBeginAngle > 180)
        {
            jumpBeginAngle = jumpBeginAngle - 360;
        }
    }

    /// <summary>
    /// 瓶子旋转函数
    /// </summary>
    private void BottleRotate()
    {
        if (inFirstRotate)
        {
            // Progress rises by 1/(rotateTime*10) per physics step, so the flip takes
            // rotateTime*10 steps; a rotate time of 5 gives 0.02 per step and 50 steps. Lerp
            // clamps t at 1, which holds the final angle. With a start tilt of 10, z goes from 10
            // to -N*360.
            firstJumpAngle += 1 / (firstRotateTime * 10);
            float angle = Mathf.Lerp(-jumpBeginAngle, firstRotateNumber * 360, firstJumpAngle);
            body.MoveRotation(Quaternion.Euler(0, 0, -angle));
        }
        else if (inSecondRotate)
        {
            secondJumpAngle += 1 / (secondRotateTime * 10);
            float angle = Mathf.Lerp(-jumpBeginAngle, secondRotateNumber * 360, secondJumpAngle);
            body.MoveRotation(Quaternion.Euler(0, 0, -angle));
        }
        else
        {
            firstJumpAngle = 0;
            secondJumpAngle = 0;
        }
    }

    /// <summary>
    /// 控制旋转状态中碰撞的回弹
    /// </summary>
    private void RotateBoundControl()
    {
        if (isjumpRotateBound)
        {
            isjumpRotateBound = false;
        }
    }

    /// <summary>
    /// 瓶子碰触地面的UI特效逻辑
    /// </summary>
    private void BottleTouchGround()
    {
        if (inGround)
        {
            DebugHelper.Log("Bottle touch Ground");
        }
    }


    /// <summary>
    /// 模拟重力
    /// </summary>
    private void GravitySimulate()
    {
        if (gravitySimulateState)
        {
            body.AddForce(0, -gravity, 0, ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// Writes the three flags directly, bypassing the triggers; StatusInfluence acts on them at the
    /// next Update.
    /// </summary>
    public void BottleStateSet(bool ground, bool air, bool platform)
    {
        inGround = ground;
        inAir = air;
        inPlatform = platform;
    }

    public void GravitySimulateSet(bool b)
    {
        gravitySimulateState = b;
    }

    public bool IsJumpTrigger()
    {
        return this.jumpState;
    }

    public void JumpEnableSet(bool state)
    {
        this.jumpEnable = state;
    }
}
