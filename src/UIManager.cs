/*
 * A plain class that routes EventManager events to the three scene UI managers and tracks the
 * current mode in sceneState. The constructor subscribes the handlers, and
 * UIManagerRemoveSubscribe detaches the same set. Button handlers set sceneState and usually
 * rebroadcast an Enter...Scene event, whose handler here lays out the HUD. BottlePassFail reads
 * sceneState to choose how a failure is shown, so every mode entry has to set it first.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIManager
{
    private readonly SceneControl _sceneControl;
    /// <summary>
    /// It starts as none; it is written only by handlers in this class and read only in
    /// BottlePassFail.
    /// </summary>
    private SceneEnum sceneState; 
     private RoomsConfig _config;
     private readonly MainSceneUIManager _mainSceneUiManager;
     private readonly PlayingSceneUIManager _playingSceneUiManager;
     private readonly LoginSceneUIManager _loginSceneUiManager;
    
    public UIManager(SceneControl sceneControl, PlayingSceneUIManager playingSceneUiManager, MainSceneUIManager mainSceneUiManager,LoginSceneUIManager loginSceneUiManager
    ,RoomsConfig config)
    {
        _sceneControl = sceneControl;
        _playingSceneUiManager = playingSceneUiManager;
        _mainSceneUiManager = mainSceneUiManager;
        _loginSceneUiManager = loginSceneUiManager;
        _config = config;
        sceneState = SceneEnum.none;
        // Because subscription happens in the constructor, each new instance listens from the
        // moment it exists until UIManagerRemoveSubscribe is called.
        Subscribe();
    }

    private void Subscribe()
    {
        EventManager.NormalLevelBtnPush.Subscribe(NormalLevelBtnPush);
        EventManager.RandomLevelBtnPush.Subscribe(RandomLevelBtnPush);
        EventManager.GreenHandBtnPush.Subscribe(GreenHandBtnPush);
        EventManager.ExitBtnPush.Subscribe(ExitBtnPush);
        EventManager.QAndALevelBtnPush.Subscribe(QAndALevelBtnPush);
        EventManager.ReturnMainUIPush.Subscribe(ReturnMainUiPush);
        EventManager.WeChatLoginPush.Subscribe(WeChatLogin);
        EventManager.VisitorLoginPush.Subscribe(VisitorLogin);
        EventManager.LevelFinish.Subscribe(LevelFinish);
        EventManager.BottlePassFail.Subscribe(BottlePassFail);
        EventManager.EnterGreenHandScene.Subscribe(EnterGreenHandSceneUI);
        EventManager.EnterNormalScene.Subscribe(EnterNormalSceneUI);
        EventManager.EnterMainUiScene.Subscribe(EnterMainUiSceneUI);
        EventManager.EnterRandomScene.Subscribe(EnterRandomSceneUI);
        EventManager.EnterLoginScene.Subscribe(EnterLoginSceneUI);
        EventManager.EnterQAndAScene.Subscribe(EnterQAndASceneUI);
        EventManager.EnterChallengeScene.Subscribe(EnterChallengeSceneUI);
        EventManager.NormalLevelSelect.Subscribe(NormalLevelSelect);
        // Both level-select events go to the same handler, which lays out the HUD identically for
        // either.
        EventManager.QAndALevelSelect.Subscribe(NormalLevelSelect);
        EventManager.EnterTextScene.Subscribe(EnterTextSceneUI);
    }

    /// <summary>
    /// This mirrors Subscribe handler for handler across the same 20 events, so a handler added
    /// there must also be removed here.
    /// </summary>
    public void UIManagerRemoveSubscribe()
    {
        EventManager.NormalLevelBtnPush.RemoveEventHandler(NormalLevelBtnPush);
        EventManager.GreenHandBtnPush.RemoveEventHandler(GreenHandBtnPush);
        EventManager.ExitBtnPush.RemoveEventHandler(ExitBtnPush);
        EventManager.RandomLevelBtnPush.RemoveEventHandler(RandomLevelBtnPush);
        EventManager.QAndALevelBtnPush.RemoveEventHandler(QAndALevelBtnPush);
        EventManager.ReturnMainUIPush.RemoveEventHandler(ReturnMainUiPush);
        EventManager.WeChatLoginPush.RemoveEventHandler(WeChatLogin);
        EventManager.VisitorLoginPush.RemoveEventHandler(VisitorLogin);
        EventManager.LevelFinish.RemoveEventHandler(LevelFinish);
        EventManager.BottlePassFail.RemoveEventHandler(BottlePassFail);
        EventManager.EnterGreenHandScene.RemoveEventHandler(EnterGreenHandSceneUI);
        EventManager.EnterNormalScene.RemoveEventHandler(EnterNormalSceneUI);
        EventManager.EnterMainUiScene.RemoveEventHandler(EnterMainUiSceneUI);
        EventManager.EnterRandomScene.RemoveEventHandler(EnterRandomSceneUI);
        EventManager.EnterLoginScene.RemoveEventHandler(EnterLoginSceneUI);
        EventManager.EnterQAndAScene.RemoveEventHandler(EnterQAndASceneUI);
        EventManager.EnterChallengeScene.RemoveEventHandler(EnterChallengeSceneUI);
        EventManager.NormalLevelSelect.RemoveEventHandler(NormalLevelSelect);
        EventManager.QAndALevelSelect.RemoveEventHandler(NormalLevelSelect);
        EventManager.EnterTextScene.RemoveEventHandler(EnterTextSceneUI);
    }
    private void NormalLevelBtnPush()
    {
        sceneState = SceneEnum.normalLevelScene;
        // If the broadcast runs its subscribers immediately, EnterNormalSceneUI's layout with the
        // timer shown is applied first. The call below, (false,false,true,false,true,true), then
        // overrides it and hides the timer.
        EventManager.EnterNormalScene.BroadcastEvent();
        _mainSceneUiManager.HideMainUI();
        _playingSceneUiManager.UiControl(false,false,true,false,true,true);
    }

    private void RandomLevelBtnPush()
    {
        // Unlike the normal and Q&A buttons, this broadcasts no scene event; EnterRandomSceneUI
        // runs only when EnterRandomScene is raised.
        sceneState = SceneEnum.randomLevelScene;
        _mainSceneUiManager.HideMainUI();
        _playingSceneUiManager.UiControl(false,false,true,true,false,true);
    }

    private void QAndALevelBtnPush()
    {
        sceneState = SceneEnum.qAndALevelScene;
        EventManager.EnterQAndAScene.BroadcastEvent();
        _mainSceneUiManager.HideMainUI();
        _playingSceneUiManager.UiControl(false,false,true,false,false,true);
    }

    private void GreenHandBtnPush()
    {
        sceneState = SceneEnum.greenHandScene;
        EventManager.EnterGreenHandScene.BroadcastEvent();
    }

    private void ExitBtnPush()
    {
        // Application.Quit does nothing in the editor.
        Application.Quit();
    }

    private void ReturnMainUiPush()
    {
        sceneState = SceneEnum.mainScene;
        // The menu is laid out in EnterMainUiSceneUI, which this broadcast reaches with
        // MainSceneEnum.enterScene.
        EventManager.EnterMainUiScene.BroadcastEvent(MainSceneEnum.enterScene);
    }

    private void LevelFinish()
    {
        // UiControl sets a partial layout, but ShowUI right after it turns all five elements on,
        // so the full HUD wins. The success icon and its ad counter follow.
        _playingSceneUiManager.UiControl(true,true,true,false,false,true);
        _playingSceneUiManager.ShowUI();
        _playingSceneUiManager.SuccessSpriteSet();
    }

    private void BottlePassFail(BottleDeathEnum e)
    {
        // How a failure is shown depends on the mode. Normal levels hide the whole HUD, reset
        // Level to -1 and also hide the continue button, without counting the failure. In the
        // tutorial, a scene-data value of 1 shows everything; otherwise only the continue button
        // and level number are shown. Any other mode shows the full HUD. Tutorial and other modes
        // count the failure via FailSpriteSet.
        if (sceneState == SceneEnum.normalLevelScene)
        {
            _playingSceneUiManager.HideUI();
            _playingSceneUiManager.SpriteSetFalse();
        }
        else if(sceneState == SceneEnum.greenHandScene)
        {
            if (SceneDataService<int>.SceneDataGet(SceneEnum.greenHandScene) == 1)
            {
                _playingSceneUiManager.ShowUI();
            }
            else
            {
                _playingSceneUiManager.UiControl(false,true,false,false,false,true);
            }
            
            _playingSceneUiManager.FailSpriteSet();
            
        }
        else
        {
            _playingSceneUiManager.UiControl(true,true,true,false,false,true);
            _playingSceneUiManager.ShowUI();
            _playingSceneUiManager.FailSpriteSet();
        }
         
    }

    private void WeChatLogin()
    {
        EventManager.WeChatLogin.BroadcastEvent();
        // Login events are rebroadcast for other listeners, and then the login panel is hidden.
        _loginSceneUiManager.LoginUiHide();
    }

    private void VisitorLogin()
    {
        EventManager.VisitorLogin.BroadcastEvent();
        _loginSceneUiManager.LoginUiHide();
    }

    private void EnterGreenHandSceneUI()
    {
        sceneState = SceneEnum.greenHandScene;
        _mainSceneUiManager.HideMainUI();
        _loginSceneUiManager.LoginUiHide();
        // With tutorial scene data of 0, the whole HUD is hidden and Level is reset to -1; any
        // other value shows only the return button and level number.
        if (SceneDataService<int>.SceneDataGet(SceneEnum.greenHandScene) == 0)
        {
            _playingSceneUiManager.HideUI();
        }
        else
        {
            _playingSceneUiManager.UiControl(false,false,true,false,false,true);
        }
        
    }

    private void EnterMainUiSceneUI(MainSceneEnum e)
    {
        sceneState = SceneEnum.mainScene;
        _mainSceneUiManager.ShowMainUI();
        _loginSceneUiManager.LoginUiHide();
        _playingSceneUiManager.HideUI();
    }

    private void EnterNormalSceneUI( )
    {
        sceneState = SceneEnum.normalLevelScene;
        _mainSceneUiManager.HideMainUI();


        // The normal-level scene data is the zero-based level index. It labels the HUD and selects
        // that level's first room from LevelsDataLoad, whose config number and difficulty are
        // shown. For example, index 2 shows level 3 and room recorder[2].roomsIndexes[0]. An index
        // past the list, or an empty roomsIndexes, throws.
        _playingSceneUiManager.LevelRoomShow(SceneDataService<int>.SceneDataGet(SceneEnum.normalLevelScene));

        
        
        _playingSceneUiManager.UiControl(false,false,true,false,false,true);
        List<LevelContainer> recorder = LevelsDataLoad.Load(SceneEnum.normalLevelScene);
        int index = SceneDataService<int>.SceneDataGet(SceneEnum.normalLevelScene);
        int i = recorder[index].roomsIndexes[0];
        _playingSceneUiManager.RoomConfigShow(i,_config.roomDefs[i].roomDifficultValue);
        // This final layout supersedes the earlier UiControl call in this method and also shows
        // the timer and the room config.
        _playingSceneUiManager.UiControl(false,false,true,true,true,true);
        
     
    }

    private void EnterRandomSceneUI(RandomLevelEnum e)
    {
        sceneState = SceneEnum.randomLevelScene;
        _mainSceneUiManager.HideMainUI();
        _playingSceneUiManager.UiControl(false,false,true,true,false,true);
    }

    public void EnterChallengeSceneUI(ChallengeLevelEnum e)
    {
        sceneState = SceneEnum.challengeLevelScene;
        _mainSceneUiManager.HideMainUI();
        _playingSceneUiManager.UiControl(false,false,true,true,false,true);
    }

    private void EnterLoginSceneUI()
    {
        sceneState = SceneEnum.loginScene;
        _playingSceneUiManager.HideUI();
        _mainSceneUiManager.HideMainUI();
        _loginSceneUiManager.LoginUiShow();
    }

    private void EnterQAndASceneUI()
    {
        sceneState = SceneEnum.randomLevelScene;
        _mainSceneUiManager.HideMainUI();
        // This shows the return button, timer and level number; BottlePassFail treats this state
        // through its default branch.
        _playingSceneUiManager.UiControl(false,false,true,true,false,true);
    }

    private void EnterTextSceneUI()
    {
        sceneState = SceneEnum.textScene;
        _mainSceneUiManager.HideMainUI();
        _playingSceneUiManager.UiControl(false,false,true,false,false,true);
    }

    private void NormalLevelSelect(int num)
    {
        // The level index is ignored; this only hides the menu and shows the return button and
        // level number.
        _mainSceneUiManager.HideMainUI();
        _playingSceneUiManager.UiControl(false,false,true,false,false,true);
    }
}
