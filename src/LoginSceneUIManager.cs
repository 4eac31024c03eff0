/*
 * Forwards the two login button presses as EventManager broadcasts, and shows or hides the login
 * UI object assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 功能：管理登录界面功能
/// </summary>
public class LoginSceneUIManager : MonoBehaviour
{
    [Header("登录UI物体")] [SerializeField] private GameObject loginUiGameObject;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 功能：微信登录按键按下
    /// </summary>
    public void WeChatLoginBtnPush()
    {
        // Handlers subscribed to this event do the login; this method holds no login logic.
        EventManager.WeChatLoginPush.BroadcastEvent();
    }
    /// <summary>
    /// 功能：游客登录按键按下
    /// </summary>
    public void VIsitorLoginBtnPush()
    {
        EventManager.VisitorLoginPush.BroadcastEvent();
    }
    /// <summary>
    /// 功能：隐藏登录界面
    /// </summary>
    public void LoginUiHide()
    {
        // Throws if loginUiGameObject was left unassigned.
        loginUiGameObject.SetActive(false);
    }
    /// <summary>
    /// 功能：展示登录界面
    /// </summary>
    public void LoginUiShow()
    {
        loginUiGameObject.SetActive(true);
    }
}
