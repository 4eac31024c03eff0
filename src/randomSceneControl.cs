/*
 * Builds random levels from room indices. RandomLevelIndexMake draws a fixed-length array of
 * random room indices. RandomSceneControl keeps the current array, turns it into rooms through the
 * factory in the room mode that matches each RandomLevelEnum, and places the bottle and camera. A
 * new array is drawn at construction, after each finish and on entries asked to change, while
 * fails keep the current one; entry starts the text clock as a count-up, and finish, fail and quit
 * end it.
 */
using System;
using UnityEngine;

public class RandomLevelIndexMake
{
    /// <summary>
    /// Upper bound for indices; Random.Range with ints excludes it, so values run from 0 to
    /// _randomMaxNum - 1.
    /// </summary>
    private readonly int _randomMaxNum;
    private readonly int _randomMaxLength;

    public RandomLevelIndexMake(int randomMaxNum, int randomMaxLength)
    {
        this._randomMaxNum = randomMaxNum;
        this._randomMaxLength = randomMaxLength;

    }

    public int[] randomIndexs()
    {
        // Returns a new array on each call; e.g. length 2 and max 4 can give {3, 0}, and repeats
        // are possible.
        int[] returnIndexs = new int[_randomMaxLength];
        for (int i = 0; i < returnIndexs.Length; i++)
        {
            returnIndexs[i] = UnityEngine.Random.Range(0, _randomMaxNum);
        }
        return returnIndexs;
    }
}



public class RandomSceneControl
{
    private readonly RoomFactory _factory;
    private readonly GameObject _bottle;
    private readonly Camera _camera;
    private readonly Camera _UICamera;
    private RandomLevelIndexMake _randomLevelIndexMake;
    private int[] currentIndex;

    //划定范围
    private readonly int _randomMaxNum;
    private readonly int _randomMaxLength;


    public RandomSceneControl(RoomFactory factory, GameObject bottle, Camera camera, Camera UICamera)
    {
        _factory = factory;
        _bottle = bottle;
        _camera = camera;
        _UICamera = UICamera;
        // Reads the room count from the factory once, at construction, so the factory must already
        // hold its rooms; e.g. 5 single rooms give a bound of 4 and indices 0 to 3.
        _randomMaxNum = _factory.SingleRoomNumber() - 1;
        // Every random level is made of two rooms.
        _randomMaxLength = 2;
        _randomLevelIndexMake = new RandomLevelIndexMake(_randomMaxNum, _randomMaxLength);
        currentIndex = _randomLevelIndexMake.randomIndexs();
    }


    public void LevelFinish(RandomLevelEnum e)
    {
        // Draws the next set at once, so the following entry gets new rooms even when it passes
        // isChange false.
        currentIndex = _randomLevelIndexMake.randomIndexs();
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void LevelFail(RandomLevelEnum e)
    {
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void RandomSceneQuit(RandomLevelEnum e)
    {
        // Passes the mode on with the quit event before the bottle and rooms are hidden.
        EventManager.QuitRandomScene.BroadcastEvent(e);
        _bottle.SetActive(false);
        _factory.RoomHide();
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void RandomSceneEnter(bool isChange, RandomLevelEnum e)
    {
        // isChange selects a fresh set of rooms; false replays the current set.
        if (isChange)
        {
            currentIndex = _randomLevelIndexMake.randomIndexs();
        }
        
        RandomSceneMake(e);
        _bottle.SetActive(true);
        ClockService.instance.BeginTimeing(ClockEnum.text, false);
    }

    private void RandomSceneMake(RandomLevelEnum e)
    {
        Vector3 initialPosition;

        switch (e)
        {
            // shuffle and EasterEgg build rooms the same way; only TwoFourCode and QAndA use their
            // own room modes. An unknown mode logs an error and leaves the bottle at the origin.
            case RandomLevelEnum.shuffle:
                {
                    initialPosition = _factory.RoomsMake(currentIndex, RoomMakeMode.normal, RoomDefsEnum.normalRoom);

                }
                break;
            case RandomLevelEnum.TwoFourCode:
                {
                    initialPosition = _factory.RoomsMake(currentIndex, RoomMakeMode.twoFourCode, RoomDefsEnum.normalRoom);

                }
                break;
            case RandomLevelEnum.QAndA:
                {
                    initialPosition = _factory.RoomsMake(currentIndex, RoomMakeMode.qAndA, RoomDefsEnum.normalRoom);
                }
                break;
            case RandomLevelEnum.EasterEgg:
                {
                    initialPosition = _factory.RoomsMake(currentIndex, RoomMakeMode.normal, RoomDefsEnum.normalRoom);
                }
                break;
            default:
                {
                    DebugHelper.LogError("不存在该模式"+e.ToString());
                    initialPosition = new Vector3(0, 0, 0);

                }
                break;
        }
        _bottle.transform.position = initialPosition;
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        _camera.transform.position = new Vector3(0f, 0f, 0f);
    }

    public void RandomSceneMakeByNum(RandomLevelEnum e,int num)
    {
        // Builds a single chosen room from num instead of the random set; currentIndex is left as
        // it was and the clock is not started.
        Vector3 initialPosition;

        switch (e)
        {
            case RandomLevelEnum.shuffle:
                {
                    int[] levelIndex = { num };
                    initialPosition = _factory.RoomsMake(levelIndex, RoomMakeMode.normal, RoomDefsEnum.normalRoom);

                }
                break;
            case RandomLevelEnum.TwoFourCode:
                {
                    int[] levelIndex = { num };
                    initialPosition = _factory.RoomsMake(levelIndex, RoomMakeMode.twoFourCode, RoomDefsEnum.normalRoom);

                }
                break;
            case RandomLevelEnum.QAndA:
                {
                    int[] levelIndex = { num };
                    initialPosition = _factory.RoomsMake(levelIndex, RoomMakeMode.qAndA, RoomDefsEnum.normalRoom);
                }
                break;
            case RandomLevelEnum.EasterEgg:
                {
                    int[] levelIndex = { num };
                    initialPosition = _factory.RoomsMake(levelIndex, RoomMakeMode.normal, RoomDefsEnum.normalRoom);
                }
                break;
            default:
                {
                    DebugHelper.LogError("不存在该模式" + e.ToString());
                    initialPosition = new Vector3(0, 0, 0);

                }
                break;
        }
        // The bottle is activated before it is moved, the reverse of the order in
        // RandomSceneEnter.
        _bottle.SetActive(true);
        _bottle.transform.position = initialPosition;
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        _camera.transform.position = new Vector3(0f, 0f, 0f);

    }
}
