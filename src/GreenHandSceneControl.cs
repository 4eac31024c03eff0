/*
 * Shows and removes the tutorial room. Enter instantiates the ManualRoomDef prefab through the
 * factory at the origin and puts the bottle at that instance's bottleInit; Quit broadcasts the
 * quit event, destroys that instance and hides the bottle. Quit relies on _scene set by Enter, so
 * calls must alternate. LevelFinish saves 1 as the greenHandScene value.
 */
using UnityEngine;

public class GreenHandSceneControl
{
    private readonly GameObject _bottle;
    private readonly ManualRoomDef _greenHandScene;
    private readonly Camera _camera;
    private readonly Camera _UICamera;

    private readonly RoomFactory _factory;
    private GameObject _scene;
    
    public GreenHandSceneControl(GameObject bottle, ManualRoomDef greenHandScene, Camera camera, Camera UICamera,RoomFactory factory)
    {
        _bottle = bottle;
        _greenHandScene = greenHandScene;
        _camera = camera;
        _UICamera = UICamera;
        _factory = factory;
    }

    public void GreenHandSceneEnter()
    {
        _scene = _factory.GameObjectMake(_greenHandScene.gameObject);
        _scene.transform.position = new Vector3(0, 0, 0);
        _scene.SetActive(true);
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // Read from the placed instance, after its move to the origin.
        _bottle.transform.position = _scene.GetComponent<ManualRoomDef>().bottleInit.position;
        _bottle.SetActive(true);
    }

    public void GreenHandSceneQuit()
    {
        EventManager.QuitGreenHandScene.BroadcastEvent();
        _factory.GameObjectDestroy(_scene);
        _bottle.SetActive(false);
    }

    public void LevelFinish()
    {
        SceneDataService<int>.SceneDataSet(SceneEnum.greenHandScene, 1);
    }

    public void LevelFail()
    {
    }
}
