/*
 * Shows and removes the main UI room picked by a MainSceneEnum. Enter instantiates that prefab
 * through the factory at the origin, puts the bottle at its bottleInit and starts the MainBGM
 * clip; Quit broadcasts, destroys the instance and hides the bottle. _scene holds only the latest
 * instance, so Enter and Quit must alternate.
 */
using UnityEngine;

public class MainUISceneControl
{
    private readonly Camera _uiCamera;
    private readonly Camera _mainSceneCamera;
    private readonly MainSceneConfig _mainUIScene;
    private GameObject _scene;
    private readonly GameObject _bottle;

    private RoomFactory _factory;

    private GameObject gameFramework;

    public MainUISceneControl(Camera uiCamera, Camera mainSceneCamera, MainSceneConfig mainUIScene, GameObject bottle,
        RoomFactory factory)
    {
        _uiCamera = uiCamera;
        _mainSceneCamera = mainSceneCamera;
        _mainUIScene = mainUIScene;
        _bottle = bottle;
        _factory = factory;
    }

    /// <summary>
    /// A failed level re-requests entry to the same main scene via EnterMainUiScene.
    /// </summary>
    public void LevelFail(MainSceneEnum e)

    {
        EventManager.EnterMainUiScene.BroadcastEvent(e);
    }

    public void MainUISceneEnter(MainSceneEnum e)
    {
        _scene = _factory.GameObjectMake(_mainUIScene.dic[e].gameObject);
        _scene.transform.position = new Vector3(0, 0, 0);
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // The prefab must carry a ManualRoomDef with bottleInit set.
        _bottle.transform.position = _scene.GetComponent<ManualRoomDef>().bottleInit.position;
        _bottle.SetActive(true);
        GameObject.Find("SoundManager").GetComponent<AudioSource>().clip = (AudioClip) Resources.Load("MainBGM");
        GameObject.Find("SoundManager").GetComponent<AudioSource>().Play();
    }

    public void MainUISceneQuit(MainSceneEnum e)
    {
        EventManager.QuitMainUiScene.BroadcastEvent(e);
        _factory.GameObjectDestroy(_scene);
        _bottle.SetActive(false);
    }
}
