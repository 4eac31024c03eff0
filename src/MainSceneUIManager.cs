/*
 * Main-menu button handlers. Each one broadcasts its matching EventManager event and logs the
 * chosen mode, so the actual mode switch happens in the subscribers. The menu panel itself is
 * toggled through ShowMainUI and HideMainUI.
 */
using UnityEngine;

public class MainSceneUIManager : MonoBehaviour
{
    [Header("主界面菜单")]
    [SerializeField]private GameObject mainUI;
    private bool uiShow;
    
    private void Start()
    {
        
    }

    /// <summary>
    /// UIManager handles this event by setting the normal-level state, raising EnterNormalScene and
    /// hiding this menu.
    /// </summary>
    public void NormalLevelBtnPush()
    {
        EventManager.NormalLevelBtnPush.BroadcastEvent();
        DebugHelper.Log("进入闯关模式");
    }

    public void RandomLevelBtnPush()
    {
        EventManager.RandomLevelBtnPush.BroadcastEvent();
        DebugHelper.Log("进入无限订单模式");
    }

    public void QAndALevelBtnPush()
    {
        EventManager.QAndALevelBtnPush.BroadcastEvent();
        DebugHelper.Log("进入答题模式");
    }

    public void GreenHandLevelBtnPush()
    {
        EventManager.GreenHandBtnPush.BroadcastEvent();
        DebugHelper.Log("进入教学模式");
    }
    
    public void ExitBtnPush()
    {
        EventManager.ExitBtnPush.BroadcastEvent();
        DebugHelper.Log("退出游戏");
    }

    public void ShowMainUI()
    {
        mainUI.SetActive(true);
    }

    public void HideMainUI()
    {
        mainUI.SetActive(false);
    }
}
