/*
 * Enters and leaves the quiz scene and advances its stored level. It places the shared bottle at
 * the start position returned by the factory and resets the camera to the origin. Unlike the
 * normal and random scenes, it does not use the clock.
 */
using UnityEngine;

public class QAndASceneControl
{
    private readonly RoomFactory _factory;
    private readonly GameObject _bottle;
    private readonly Camera _camera;
    private readonly Camera _UICamera;
    private int[] currentLevelIndex;

    public QAndASceneControl(RoomFactory factory, GameObject bottle, Camera camera, Camera UICamera)
    {
        _factory = factory;
        _bottle = bottle;
        _camera = camera;
        _UICamera = UICamera;
    }


    public void LevelFinish()
    {
        // The stored quiz level goes up by one, e.g. 2 becomes 3, and the new value is logged.
        int currentQAndALevel = SceneDataService<int>.SceneDataGet(SceneEnum.qAndALevelScene);
        currentQAndALevel += 1;
        SceneDataService<int>.SceneDataSet(SceneEnum.qAndALevelScene,currentQAndALevel);
        DebugHelper.Log("闯关成功下一关卡"+currentQAndALevel);
    }

    public void LevelFail()
    {
    }

    public void QAndASceneQuit()
    {
        // The quit event goes out before the bottle and rooms are hidden.
        EventManager.QuitQAndAScene.BroadcastEvent();
        _bottle.SetActive(false);
        _factory.RoomHide();
    }

    public void QAndASceneEnter()
    {
        QAndASceneMake();
        _bottle.SetActive(true);
    }

    public void QAndASceneEnterByNum(int num)
    {
        _bottle.transform.position = _factory.RoomsMake(SceneEnum.qAndALevelScene, num, RoomMakeMode.qAndA);
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        _camera.transform.position = new Vector3(0f, 0f, 0f);
        _bottle.SetActive(true);
    }

    private void QAndASceneMake()
    {
        _bottle.transform.position = _factory.RoomsMake(SceneEnum.qAndALevelScene, RoomMakeMode.qAndA);
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        _camera.transform.position = new Vector3(0f, 0f, 0f);
    }

}
