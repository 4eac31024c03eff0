/*
 * Runs the challenge scene around a shared bottle object, room factory and camera. Entering starts
 * the text clock, builds rooms only for lotShelfBreak, then shows the bottle. Quitting broadcasts
 * the quit event, hides the bottle, clears every built room through the factory and stops the
 * clock. Finish and fail only stop the clock, so room cleanup waits for ChallengeSceneQuit.
 */
using UnityEngine;

public class ChallengeSceneControl
{
    private readonly GameObject _bottle;
    private readonly RoomFactory _factory;
    private ChallengeLevelIndexMake _challengeLevelIndexMake;


    private readonly Camera _mainCamera;

    public ChallengeSceneControl(GameObject bottle, RoomFactory factory, Camera mainCamera)
    {
        _bottle = bottle;
        _factory = factory;
        _mainCamera = mainCamera;
        _challengeLevelIndexMake = new ChallengeLevelIndexMake();
    }

    public void LevelFinish(ChallengeLevelEnum e)
    {
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void LevelFail(ChallengeLevelEnum e)
    {
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void ChallengeSceneEnter(ChallengeLevelEnum e)
    {
        ClockService.instance.BeginTimeing(ClockEnum.text, false, 0);
        if (e == ChallengeLevelEnum.lotShelfBreak)
        {
            ChallengeSceneMake(ChallengeLevelEnum.lotShelfBreak);
        }

        DebugHelper.Log("进入挑战模式");
        _bottle.SetActive(true);
    }

    public void ChallengeSceneQuit(ChallengeLevelEnum e)
    {
        EventManager.QuitChallengeScene.BroadcastEvent(e);
        _bottle.SetActive(false);
        _factory.RoomHide();
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    private void ChallengeSceneMake(ChallengeLevelEnum e)
    {
        Vector3 bottlePos;
        if (e == ChallengeLevelEnum.lotShelfBreak)
        {
            // RoomsMake returns the first built room's spawn point raised 0.3 on y; with
            // challengeRoom, the 0 and 1 entries index the lotShelfBreak challenge room list.
            bottlePos = _factory.RoomsMake(_challengeLevelIndexMake.LotShelfBreakGet(), RoomMakeMode.qAndA,
                RoomDefsEnum.challengeRoom);
        }
        else
        {
            DebugHelper.LogError("不存在该模式的生产"+e.ToString());
            bottlePos = new Vector3(0, 0, 0);
        }

        //临时放置在这里
        _bottle.transform.position = bottlePos;
        // Bottle rotation and camera position are reset to fixed values after the rooms are
        // placed.
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        _mainCamera.transform.position = new Vector3(0, 0, 0);
    }
}
