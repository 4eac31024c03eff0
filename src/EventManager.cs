/*
 * A typed publish/subscribe hub: each static EventManager field is one channel, listeners register
 * delegates with Subscribe and drop them with RemoveEventHandler, and the sender calls
 * BroadcastEvent with the payload. EventChannel owns the handler list, and the EventDef classes
 * add only a BroadcastEvent for zero to three arguments. Handlers run synchronously, in
 * subscription order, over a copy of the list taken when each broadcast starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One channel of the event system; handlers run in the order they subscribed.
/// </summary>
public class EventChannel<THandler> where THandler : Delegate
{
    /// <summary>
    /// Duplicates are kept, and nothing here clears the list, so each entry stays until it is
    /// removed.
    /// </summary>
    private readonly List<THandler> handlers = new List<THandler>();

    /// <summary>
    /// There is no duplicate check, so subscribing the same delegate twice makes it run twice per
    /// broadcast.
    /// </summary>
    public void Subscribe(THandler handler)
    {
        handlers.Add(handler);
    }

    /// <summary>
    /// List.Remove drops only the first equal delegate, so a handler added twice needs two calls,
    /// and an unknown one is ignored. Delegates are equal only when they have the same method and
    /// target, so a new lambda with the same body does not match; keep the subscribed delegate so
    /// it can be removed later.
    /// </summary>
    public void RemoveEventHandler(THandler handler)
    {
        handlers.Remove(handler);
    }

    /// <summary>
    /// A copy, so a handler may subscribe or unsubscribe while the event is broadcast.
    /// </summary>
    protected THandler[] Handlers => handlers.ToArray();
}

public class EventDef : EventChannel<Action>
{
    public void BroadcastEvent()
    {
        // This loop runs over the snapshot from Handlers. A handler removed mid-broadcast still
        // runs this time, and one added mid-broadcast first runs on the next broadcast. An
        // exception from any handler ends the loop and skips the rest.
        foreach (Action handler in Handlers)
        {
            handler();
        }
    }
}

public class EventDef<T> : EventChannel<Action<T>>
{
    /// <summary>
    /// Every handler gets the same arg, so a change one handler makes to a mutable argument is seen
    /// by the handlers after it.
    /// </summary>
    public void BroadcastEvent(T arg)
    {
        foreach (Action<T> handler in Handlers)
        {
            handler(arg);
        }
    }
}

public class EventDef<T1, T2> : EventChannel<Action<T1, T2>>
{
    public void BroadcastEvent(T1 arg1, T2 arg2)
    {
        foreach (Action<T1, T2> handler in Handlers)
        {
            handler(arg1, arg2);
        }
    }
}

public class EventDef<T1, T2, T3> : EventChannel<Action<T1, T2, T3>>
{
    public void BroadcastEvent(T1 arg1, T2 arg2, T3 arg3)
    {
        foreach (Action<T1, T2, T3> handler in Handlers)
        {
            handler(arg1, arg2, arg3);
        }
    }
}

/// <summary>
/// Each field is created when the class is first used and lasts for the whole run, so a destroyed
/// object's handler stays subscribed and keeps being called until the same delegate is passed to
/// RemoveEventHandler.
/// </summary>
public static class EventManager
{
    #region 场景
    public static readonly EventDef EnterGreenHandScene = new EventDef();
    public static readonly EventDef EnterNormalScene = new EventDef();
    public static readonly EventDef EnterQAndAScene = new EventDef();
    public static readonly EventDef EnterLoginScene = new EventDef();
    public static readonly EventDef EnterTextScene = new EventDef();
    /// <summary>
    /// Enter and Quit channels with an enum payload carry which variant of the scene is entered or
    /// left, for example RandomLevelEnum.shuffle.
    /// </summary>
    public static readonly EventDef<MainSceneEnum> EnterMainUiScene = new EventDef<MainSceneEnum>();
    public static readonly EventDef<RandomLevelEnum> EnterRandomScene = new EventDef<RandomLevelEnum>();
    public static readonly EventDef<ChallengeLevelEnum> EnterChallengeScene = new EventDef<ChallengeLevelEnum>();
    public static readonly EventDef QuitGreenHandScene = new EventDef();
    public static readonly EventDef QuitNormalScene = new EventDef();
    public static readonly EventDef QuitQAndAScene = new EventDef();
    public static readonly EventDef QuitLoginScene = new EventDef();
    public static readonly EventDef<MainSceneEnum> QuitMainUiScene = new EventDef<MainSceneEnum>();
    public static readonly EventDef<RandomLevelEnum> QuitRandomScene = new EventDef<RandomLevelEnum>();
    public static readonly EventDef<ChallengeLevelEnum> QuitChallengeScene = new EventDef<ChallengeLevelEnum>();
    public static readonly EventDef LevelFinish = new EventDef();
    public static readonly EventDef<BottleDeathEnum> BottlePassFail = new EventDef<BottleDeathEnum>();
    public static readonly EventDef<int> NormalLevelSelect = new EventDef<int>();
    public static readonly EventDef<int> QAndALevelSelect = new EventDef<int>();
    #endregion

    #region UI
    public static readonly EventDef NormalLevelBtnPush = new EventDef();
    public static readonly EventDef RandomLevelBtnPush = new EventDef();
    public static readonly EventDef QAndALevelBtnPush = new EventDef();
    public static readonly EventDef GreenHandBtnPush = new EventDef();
    public static readonly EventDef ExitBtnPush = new EventDef();
    public static readonly EventDef NextBtnPush = new EventDef();
    public static readonly EventDef ReturnMainUIPush = new EventDef();
    public static readonly EventDef WeChatLoginPush = new EventDef();
    public static readonly EventDef VisitorLoginPush = new EventDef();
    public static readonly EventDef WeChatLogin = new EventDef();
    public static readonly EventDef VisitorLogin = new EventDef();
    #endregion

    #region 瓶子交互
    public static readonly EventDef ArmChairFallDown = new EventDef();
    public static readonly EventDef BottleCancelFather = new EventDef();
    public static readonly EventDef BottleFlyToCamera = new EventDef();
    public static readonly EventDef BottleJumpBathtub = new EventDef();
    public static readonly EventDef BottleNeedleBreak = new EventDef();
    public static readonly EventDef BottleRemoveDynamicState = new EventDef();
    public static readonly EventDef BottleTouchCatus = new EventDef();
    public static readonly EventDef BottleTouchCeilingFan = new EventDef();
    public static readonly EventDef<float, float> BottleInertiaSetting = new EventDef<float, float>();
    public static readonly EventDef<bool> BottleInterationBook = new EventDef<bool>();
    public static readonly EventDef<float> BottleJumpForceWeaken = new EventDef<float>();
    public static readonly EventDef<Vector3> DubismShotBottle = new EventDef<Vector3>();
    public static readonly EventDef<Vector3, float, float> DubismShotBottleByDotween = new EventDef<Vector3, float, float>();
    public static readonly EventDef<float, int> FansBlowBottle = new EventDef<float, int>();
    public static readonly EventDef<float> ShelfBreak = new EventDef<float>();
    public static readonly EventDef<GameObject> ShelfMove = new EventDef<GameObject>();
    public static readonly EventDef<GameObject> SkateboardSlide = new EventDef<GameObject>();
    #endregion

    #region 答题
    /// <summary>
    /// The list is passed by reference, so all handlers share one list and see any change made to
    /// it.
    /// </summary>
    public static readonly EventDef<List<RoomDef>> QAndAInitSetting = new EventDef<List<RoomDef>>();
    public static readonly EventDef<RoomDef, GameObject> QAndAQuestionTrigger = new EventDef<RoomDef, GameObject>();
    public static readonly EventDef<GameObject> QAndACorrectSetting = new EventDef<GameObject>();
    public static readonly EventDef<GameObject> QAndAInCorrectSetting = new EventDef<GameObject>();
    #endregion

    #region 声音和计时
    public static readonly EventDef<GameObject> SoundInit = new EventDef<GameObject>();
    /// <summary>
    /// Handlers get three arguments in this order: a SoundClipEnum, a SoundSettingEnum and a
    /// GameObject.
    /// </summary>
    public static readonly EventDef<SoundClipEnum, SoundSettingEnum, GameObject> SoundPlay = new EventDef<SoundClipEnum, SoundSettingEnum, GameObject>();
    public static readonly EventDef<GameObject> SoundStop = new EventDef<GameObject>();
    public static readonly EventDef<ClockEnum> CountdownClockEnding = new EventDef<ClockEnum>();
    #endregion
}
