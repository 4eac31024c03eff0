/*
 * Switches cameras and objects for the login screen. Entering gives the UI and playing cameras the
 * tag stored for _MainCamera and the login camera the _LoginCamera tag, hides the bottle and shows
 * the login object. Quitting gives the login camera the _MainCamera tag too, hides the login
 * object and broadcasts the quit event.
 */
using UnityEngine;

public class LoginSceneControl
{
    
    private readonly Camera _uiCamera;
    private readonly Camera _loginCamera;
    private readonly Camera _playingCamera;
    private readonly GameObject _bottle;
    private readonly GameObject _loginSceneObject;

    public LoginSceneControl(Camera uiCamera, Camera loginCamera, Camera playingCamera, GameObject bottle,
        GameObject loginSceneObject)
    {
        _uiCamera = uiCamera;
        _loginCamera = loginCamera;
        _playingCamera = playingCamera;
        _bottle = bottle;
        _loginSceneObject = loginSceneObject;
    }

    public void EnterLoginScene()
    {
        DebugHelper.LogWarning("进入登录页面前的登录检查，当前伪登录默认信息失效重新登录");
        // Tag strings come from the TagType singleton, indexed by the enum's int value.
        _uiCamera.tag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum._MainCamera];
        _playingCamera.tag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum._MainCamera]; 
        _loginCamera.tag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum._LoginCamera];
        _bottle.SetActive(false);
        _loginSceneObject.SetActive(true);
    }
    
    public void QuitLoginScene()
    {
        _loginCamera.tag =  Singleton<TagType>.instance.tagDictionary[(int)TagEnum._MainCamera];
        _loginSceneObject.SetActive(false);
        EventManager.QuitLoginScene.BroadcastEvent();
    }

    
    
}
