/// <summary>
/// Integer values are PlayerPrefsType's keys.
/// </summary>
public enum SceneEnum
{
    mainScene = 0,
    greenHandScene = 1,
    normalLevelScene = 2,
    randomLevelScene = 3,
    challengeLevelScene = 4,
    qAndALevelScene = 5,
    textScene = 6,
    loginScene = 7,
    /// <summary>
    /// none is 8, not 0, so default(SceneEnum) is mainScene rather than none.
    /// </summary>
    none = 8
}

/// <summary>
/// Integer values are TagType's keys.
/// </summary>
public enum TagEnum
{
    /// <summary>
    /// Values start at 1, so default(TagEnum), which is 0, matches no member.
    /// </summary>
    platform = 1,
    ground = 2,
    player = 3,
    finish = 4,
    mainCamera = 5,
    /// <summary>
    /// _MainCamera and mainCamera are both 5, so they compare equal, and turning 5 into a name may
    /// give either one; UICamera and _LoginCamera at 6 behave the same way.
    /// </summary>
    _MainCamera = 5,
    UICamera = 6,
    _LoginCamera = 6,
    playerTouch = 7,
    wall = 8
}

public enum MainSceneEnum { enterScene }

public enum ChallengeLevelEnum { lotShelfBreak }

/// <summary>
/// Members without set values count up from 0 in the order declared, so QAndA is 2 and EasterEgg is
/// 3.
/// </summary>
public enum RandomLevelEnum { shuffle, TwoFourCode, QAndA, EasterEgg }

public enum NormalLevelEnum { }

public enum BottleDeathEnum { none }

public enum ClockEnum { text, questionAnswer }

public enum SoundClipEnum { inGame, fans, skateboard, shot, bookFall, bottleFinish, clock, lightTriggerLow, shelfTilt }

public enum SoundSettingEnum { normalEffect, loopEffect, playSceneBGM, globalTrigger }

public enum SoundPlayModeEnum { single, again }

public enum SoundAreaModeEnum { global, area }

public enum QAndAEnum { text, twoFourCode, light, shelfBreak }

public enum LightQAndAEnum { bright, noBright, allLight }

public enum RoomMakeMode { simple, normal, twoFourCode, qAndA }

public enum RoomDefsEnum { singleRoom, normalRoom, challengeRoom }

public enum ThingIntervalEnum { beStepOn, all }

public enum ThingIntervalStopEnum { enter }

public enum PlatformMoveEnum { autoCycleMove, triggerSingleMove, triggerCycleMove }

public enum DubismTriggerEnum { autoOpenAndClose, triggerOpen, triggerClose }

public enum SpecialEffectEnum { }
