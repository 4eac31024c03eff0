/*
 * Handles what happens to the player bottle apart from its own control. Finish and ground triggers
 * decide the level result, taps can break the bottle, and a set of level events push, parent,
 * freeze or destroy it. A guard value lets only the first success or failure count after each
 * enable, and both outcomes are logged and sent as analytics events. Handlers are subscribed in
 * Start and each is removed on destroy; several rely on ZBottleControl to switch jumping and
 * gravity off.
 */
using DG.Tweening;
using UnityEngine;

public class ZBottleInteration : MonoBehaviour
{
    string finishTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.finish];
    string groundTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.ground];

    ZBottleControl _bottleControl;
    Rigidbody bottleBody;
    /// <summary>
    /// Local scale read at start and restored when the bottle is unparented, because unparenting
    /// keeps the world scale and can leave a different local scale.
    /// </summary>
    Vector3 bottleScale;
    private void Start()
    {
        _bottleControl = gameObject.GetComponent<ZBottleControl>();
        bottleBody = gameObject.GetComponent<Rigidbody>();
        BottleEventHandle();
        bottleScale = gameObject.transform.localScale;
    }

    private void Update()
    {
        BottleBroken();
    }

    private void OnCollisionEnter(Collision collision)
    {
    }


    private void OnCollisionExit(Collision collision)
    {
    }
    /// <summary>
    /// -1 means undecided, 1 means finished and 0 means failed; only -1 lets LevelFinish or
    /// PassFail run, and OnEnable sets it back to -1 for the next attempt.
    /// </summary>
    int isFinishGame = -1;
    private void OnTriggerEnter(Collider other)
    {
        // The finish and ground tags come from the same tag table the answer-platform script
        // assigns from, so the correct platform ends the level and the wrong one fails it.
        if (other.tag == finishTag)
        {
            LevelFinish();
        }
        if (other.tag == groundTag)
        {
            PassFail();
        }
    }

    private void OnEnable()
    {
        isFinishGame = -1;
    }

    private void LevelFinish()
    {
        if (isFinishGame == -1)
        {
            
            EventManager.LevelFinish.BroadcastEvent();
            isFinishGame = 1;
            // The stored level is zero-based, so a saved 0 is logged and reported as level 1.
            Debug.Log("第 " + (PlayerPrefs.GetInt("Level") + 1) + " 关通关成功");
            Umeng.Analytics.Event("level_success", "第 " + (PlayerPrefs.GetInt("Level") + 1) + " 关通关成功");
        }
    }
    
    private void PassFail()
    {
        if (isFinishGame == -1)
        {
            // Deactivating stops Update, so BottleBroken no longer runs; the dynamic-state
            // broadcast below also reaches this component's own BottleRemoveDynamic, which clears
            // the velocities.
            gameObject.SetActive(false);
            isFinishGame = 0;

            EventManager.BottleRemoveDynamicState.BroadcastEvent();
            EventManager.BottlePassFail.BroadcastEvent(BottleDeathEnum.none);
            Debug.Log("第 " + (PlayerPrefs.GetInt("Level") + 1) + " 关闯关失败");
            Umeng.Analytics.Event("failed_level", "第 " + (PlayerPrefs.GetInt("Level") + 1) + " 关闯关失败");
        }
    }

    /// <summary>
    /// 瓶子被扇叶风吹动
    /// </summary>
    void BottleBeFlow(float f,int dir)
    {
        // Moves the bottle along world x without physics; with f = 2 and dir = -1 at 60 frames per
        // second, each call shifts it about 0.033 units toward negative x.
        transform.position += Vector3.right * dir * f * Time.deltaTime;
    }

    /// <summary>
    /// 瓶子被滑板滑走
    /// </summary>
    void SkateboardSlide(GameObject father)
    {

        // Velocities are cleared before parenting, so the bottle rides with the skateboard instead
        // of keeping its previous motion.
        bottleBody.velocity = new Vector3(0, 0, 0);
        bottleBody.angularVelocity = new Vector3(0, 0, 0);
        gameObject.transform.SetParent(father.transform);
    }

    /// <summary>
    /// 书架断裂
    /// </summary>
    void ShelfBreak(float t)
    {
        DebugHelper.Log("移除跳跃能力");
        _bottleControl.BottleStateSet(false, true, false);
        _bottleControl.JumpEnableSet(false);
    }

    /// <summary>
    /// 运动的书架
    /// </summary>
    void ShelfMove(GameObject father)
    {
        gameObject.transform.SetParent(father.transform);
    }

    void BottleCancelFather()
    {
        DebugHelper.Log("移除父物体平台");
        gameObject.transform.SetParent(null);
        gameObject.transform.localScale = bottleScale;
    }
    /// <summary>
    /// 移除瓶子上的动态
    /// </summary>
    void BottleRemoveDynamic()
    {
        bottleBody.velocity = new Vector3(0, 0, 0);
        bottleBody.angularVelocity = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// 重复触摸破碎
    /// </summary>
    void BottleBroken()
    {
        // Runs every frame while the bottle is active: a double tap, or a single tap while the
        // control reports a jump trigger, deactivates the bottle and broadcasts a failure.
        if (InputService.instance.BottleDoubleTouch() || (InputService.instance.BottleSingleTouch() && _bottleControl.IsJumpTrigger()))
        {

            gameObject.SetActive(false);
            EventManager.BottlePassFail.BroadcastEvent(BottleDeathEnum.none);
        }
    }
    /// <summary>
    /// 网球线断了
    /// </summary>
    void BottleTieBreak()
    {
        gameObject.SetActive(false);
        EventManager.BottlePassFail.BroadcastEvent(BottleDeathEnum.none);
    }
    /// <summary>
    /// 瓶子摔进浴缸
    /// </summary>
    void BottleJumpBathtub()
    {
        gameObject.SetActive(false);
        EventManager.BottlePassFail.BroadcastEvent(BottleDeathEnum.none);
        DebugHelper.Log("瓶子掉进浴缸");
    }

    void BottleJumpForceWeaken(float f)
    {
        // VelocityChange ignores mass, so f = 3 takes 3 units/s off the current upward velocity at
        // once.
        bottleBody.AddForce(new Vector3(0,f,0)*-1 , ForceMode.VelocityChange);
    }

    void BottleInertiaChange(float moveWeak,float rotateWeak)
    {
        _bottleControl._moveSpeedWeak = moveWeak;
        _bottleControl._rotateSpeedWeak = rotateWeak;
    }

    void BottleShotByDubism(Vector3 force)
    {
        DebugHelper.Log("瓶子被垃圾桶弹飞");
        // This broadcast also reaches this component's BottleRemoveDynamic, which clears the
        // bottle's velocities.
        EventManager.BottleRemoveDynamicState.BroadcastEvent();
        // The velocity added is the force times the frame time; for example, (0,600,0) at 0.02 s
        // adds 12 units/s upward.
        bottleBody.AddForce(force * Time.deltaTime,ForceMode.VelocityChange);
        _bottleControl.BottleStateSet(false, true, false);
        _bottleControl.JumpEnableSet(false);

    }

    void BottleShotByDubismT(Vector3 jumpVector3,float jumpHeight,float duraction)
    {
        _bottleControl.BottleStateSet(false, true, false);
        _bottleControl.JumpEnableSet(false);
        // Gravity simulation stays off for the whole arc and is switched back on only by
        // BottleShotByDubismKill.
        _bottleControl.GravitySimulateSet(false);
        // The end point is the given position minus BottleButtom, so target (2,1,0) and
        // BottleButtom (0,-0.5,0) put the bottle at local (2,1.5,0). It makes one linear jump of
        // the given height over the given duration, and OnKill restores gravity when the tween
        // ends or is killed.
        transform.DOLocalJump(jumpVector3 - _bottleControl.BottleButtom, jumpHeight, 1, duraction, false).OnKill(BottleShotByDubismKill).SetEase(Ease.Linear);
    }

    void BottleShotByDubismKill()
    {
        
        _bottleControl.GravitySimulateSet(true);
    }
    void BottleTouchCatus()
    {
        gameObject.SetActive(false);
        EventManager.BottlePassFail.BroadcastEvent(BottleDeathEnum.none);
        DebugHelper.Log("瓶子碰到仙人掌");
    }

    void BottleTouchCeilingFan()
    {
        gameObject.SetActive(false);
        EventManager.BottlePassFail.BroadcastEvent(BottleDeathEnum.none);
    }

    /// <summary>
    /// 瓶子弹起
    /// </summary>
    void BottleInterationBook(bool state)
    {
        if (state)
        {

            DebugHelper.Log("瓶子再次落到书本上");
            BottleRemoveDynamic();
        }
        else
        {
            DebugHelper.Log("书本发生运动");
        }
    }
    #region 移除父物体平台
    /// <summary>
    /// The overloads let the same reset serve scene-quit events with no argument, a RandomLevelEnum
    /// or a MainSceneEnum; each only unparents and, unlike BottleCancelFather, does not restore the
    /// scale.
    /// </summary>
    void SceneQuit()
    {
        gameObject.transform.SetParent(null);
    }
    void SceneQuit(RandomLevelEnum e)
    {
        gameObject.transform.SetParent(null);
    }
    void SceneQuit(MainSceneEnum e)
    {
        gameObject.transform.SetParent(null);
    }
    #endregion

    void BottleEventHandle()
    {
        EventManager.FansBlowBottle.Subscribe(BottleBeFlow);
        EventManager.SkateboardSlide.Subscribe(SkateboardSlide);
        EventManager.ShelfBreak.Subscribe(ShelfBreak);
        EventManager.ShelfMove.Subscribe(ShelfMove);
        EventManager.BottleNeedleBreak.Subscribe(BottleTieBreak);
        EventManager.BottleJumpForceWeaken.Subscribe(BottleJumpForceWeaken);
        EventManager.DubismShotBottle.Subscribe(BottleShotByDubism);
        EventManager.BottleJumpBathtub.Subscribe(BottleJumpBathtub);
        EventManager.BottleTouchCatus.Subscribe(BottleTouchCatus);
        EventManager.BottleTouchCeilingFan.Subscribe(BottleTouchCeilingFan);
        EventManager.DubismShotBottleByDotween.Subscribe(BottleShotByDubismT);
        EventManager.BottleInterationBook.Subscribe(BottleInterationBook);
        EventManager.BottleCancelFather.Subscribe(BottleCancelFather);
        EventManager.BottleRemoveDynamicState.Subscribe(BottleRemoveDynamic);
        EventManager.BottleInertiaSetting.Subscribe(BottleInertiaChange);
        EventManager.QuitNormalScene.Subscribe(SceneQuit);
        EventManager.QuitRandomScene.Subscribe(SceneQuit);
        EventManager.QuitGreenHandScene.Subscribe(SceneQuit);
        EventManager.QuitMainUiScene.Subscribe(SceneQuit);
    }

    private void OnDestroy()
    {
        EventManager.FansBlowBottle.RemoveEventHandler(BottleBeFlow);
        EventManager.SkateboardSlide.RemoveEventHandler(SkateboardSlide);
        EventManager.ShelfBreak.RemoveEventHandler(ShelfBreak);
        EventManager.ShelfMove.RemoveEventHandler(ShelfMove);
        EventManager.BottleNeedleBreak.RemoveEventHandler(BottleTieBreak);
        EventManager.BottleJumpForceWeaken.RemoveEventHandler(BottleJumpForceWeaken);
        EventManager.DubismShotBottle.RemoveEventHandler(BottleShotByDubism);
        EventManager.BottleJumpBathtub.RemoveEventHandler(BottleJumpBathtub);
        EventManager.BottleTouchCatus.RemoveEventHandler(BottleTouchCatus);
        EventManager.BottleTouchCeilingFan.RemoveEventHandler(BottleTouchCeilingFan);
        EventManager.DubismShotBottleByDotween.RemoveEventHandler(BottleShotByDubismT);

        EventManager.BottleCancelFather.RemoveEventHandler(BottleCancelFather);
        EventManager.BottleRemoveDynamicState.RemoveEventHandler(BottleRemoveDynamic);
        EventManager.BottleInertiaSetting.RemoveEventHandler(BottleInertiaChange);
        EventManager.BottleInterationBook.RemoveEventHandler(BottleInterationBook);
        EventManager.QuitNormalScene.RemoveEventHandler(SceneQuit);
        EventManager.QuitRandomScene.RemoveEventHandler(SceneQuit);
        EventManager.QuitGreenHandScene.RemoveEventHandler(SceneQuit);
        EventManager.QuitMainUiScene.RemoveEventHandler(SceneQuit);
    }
}
