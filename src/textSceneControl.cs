/*
 * Loads a test scene on demand. Entering makes an instance of the textScene object through the
 * factory and places both it and the bottle, and quitting destroys that instance and hides the
 * bottle.
 */
using UnityEngine;

public class TextSceneControl 
{
    private GameObject _textScene;
    private GameObject _bottle;
    private readonly Camera _camera;
    private readonly Camera _UICamera;
    private readonly RoomFactory _factory;
    /// <summary>
    /// Holds only the latest instance, so each EnterTextScene should be followed by QuitTextScene
    /// before another entry.
    /// </summary>
    private GameObject _scene;

    public TextSceneControl(GameObject textScene, GameObject bottle , Camera camera,Camera UICamera , RoomFactory factory)
    {
        _textScene = textScene;
        _bottle = bottle;
        _camera = camera;
        _UICamera = UICamera;
        _factory = factory;

    }

    public void EnterTextScene()
    {
        DebugHelper.Log("进入测试场景");
        _scene = _factory.GameObjectMake( _textScene);
        _scene.transform.position = new Vector3(-6, -2, 0);
        _bottle.SetActive(true);
        _bottle.transform.position = new Vector3(0, 3, 0);
        _bottle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // Both cameras get their tags from the shared TagType table, looked up by TagEnum value.
        _camera.tag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.mainCamera];
        _UICamera.tag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.UICamera];


    }

    public void QuitTextScene()
    {
        _factory.GameObjectDestroy(_scene);
        _bottle.SetActive(false);
    }
}
