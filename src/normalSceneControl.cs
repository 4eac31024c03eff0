/*
 * Builds, enters, finishes and leaves the normal level scene for SceneControl, placing the shared
 * bottle and camera at the rooms made by the factory. It also drives the text clock: a count-up
 * starts on entry and is ended on finish, fail and quit.
 */
using UnityEngine;

public class NormalSceneControl
{
    private readonly RoomFactory _factory;
    private readonly GameObject _bottle;
    private readonly Camera _camera;
    private readonly Camera _UICamera;
    private GameObject soundManager;
    private int[] currentLevelIndex;

    public NormalSceneControl(RoomFactory factory, GameObject bottle, Camera camera,Camera UICamera)
    {
        _factory = factory;
        _bottle = bottle;
        _camera = camera;
        _UICamera = UICamera;
        soundManager = GameObject.Find("SoundManager");
    }


    public void LevelFinish()
    {
        // Advances the stored normal level by one; e.g. a stored 3 becomes 4 before the clock is
        // stopped.
        int currentNormalLevel = SceneDataService<int>.SceneDataGet(SceneEnum.normalLevelScene);
        currentNormalLevel += 1;
        SceneDataService<int>.SceneDataSet(SceneEnum.normalLevelScene,currentNormalLevel);

        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void LevelFail()
    {
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void NormalSceneQuit()
    {
        EventManager.QuitNormalScene.BroadcastEvent();
        _bottle.SetActive(false);
        _factory.RoomHide();
        ClockService.instance.EndTimeing(ClockEnum.text);
    }

    public void NormalSceneEnter(SceneEnum e)
    {
        NormalSceneMake();
        _bottle.SetActive(true);
        // e is the scene state before this entry, so the in-game music starts only when arriving
        // from another scene, not on a replay.
        if (e != SceneEnum.normalLevelScene)
        EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.inGame, SoundSettingEnum.playSceneBGM, soundManager);
        ClockService.instance.BeginTimeing(ClockEnum.text, false);
    }

    public void NormalSceneEnterByNum(int num)
    {
        // Unlike NormalSceneEnter, this builds a chosen level and starts neither the clock nor the
        // music.
        _bottle.transform.position = _factory.RoomsMake(SceneEnum.normalLevelScene, num, RoomMakeMode.simple);
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        _camera.transform.position = new Vector3(0f, 0f, 0f);
        _bottle.SetActive(true);
    }

    private void NormalSceneMake()
    {
        _bottle.transform.position = _factory.RoomsMake(SceneEnum.normalLevelScene, RoomMakeMode.simple);
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        _camera.transform.position = new Vector3(0f, 0f, 0f);
    }

}
