/*
 * Acts as the top-level scene state machine. The constructor builds one controller per scene kind,
 * all sharing the same bottle, cameras and room factory, then subscribes to the global events.
 * Every Enter handler first calls QuitScene for the current sceneState, then enters the new scene
 * and only afterwards records the new state. Level finishes, bottle fails and the next button are
 * routed to the controller or event that matches sceneState, with the finish and fail flags
 * deciding between a retry and a return to the main UI.
 */
using Cinemachine;
using UnityEngine;

public class SceneControl
{
    //场景信息
    public SceneEnum sceneState; //外层
    /// <summary>
    /// Within this class it is set only in SceneEnter, and it is then passed along unchanged with
    /// every EnterMainUiScene broadcast.
    /// </summary>
    public MainSceneEnum mainSceneState; //场景状态机

    public ChallengeLevelEnum challengeSceneState;//挑战场景内层状态机
    public RandomLevelEnum randomSceneState;
    /// <summary>
    /// greenHandLevelState and challengelevelState become true after a finish and false after a
    /// fail; NextBtn reads them to choose between the main UI and a retry. Both start false.
    /// </summary>
    private bool greenHandLevelState;
    /// <summary>
    /// Chooses whether EnterRandomScene rolls new rooms: it is set true on entering the main UI and
    /// false after any fail, so a failed random level is replayed with the same rooms.
    /// </summary>
    private bool randomLevelState;
    private bool challengelevelState;

    //场景控制层
    private readonly MainUISceneControl _mainUiSceneControl;
    private readonly NormalSceneControl _normalSceneControl;
    private readonly GreenHandSceneControl _greenHandSceneControl;
    private readonly RandomSceneControl _randomSceneControl;
    private readonly ChallengeSceneControl _challengeSceneControl;
    private readonly LoginSceneControl _loginSceneControl;
    private readonly QAndASceneControl _qAndASceneControl;
    private readonly TextSceneControl _textSceneControl;

    /// <summary>
    /// All controllers are built before Subscribe runs, so no event reaches a handler while a
    /// controller is still null. sceneState starts as none, for which QuitScene does nothing.
    /// </summary>
    public SceneControl(Camera mainUiCamera, Camera mainSceneCamera, Camera loginSceneCamera, MainSceneConfig mainUIScene, GameObject bottle, RoomFactory roomFactory, ManualRoomDef greenHandScene, GameObject textScene, GameObject loginScene)
    {
        _mainUiSceneControl = new MainUISceneControl(mainUiCamera, mainSceneCamera,  mainUIScene, bottle, roomFactory);
        _normalSceneControl = new NormalSceneControl(roomFactory, bottle, mainSceneCamera,mainUiCamera);
        _greenHandSceneControl = new GreenHandSceneControl(bottle, greenHandScene, mainSceneCamera,mainUiCamera, roomFactory);
        _randomSceneControl = new RandomSceneControl(roomFactory, bottle, mainSceneCamera, mainUiCamera);
        _challengeSceneControl = new ChallengeSceneControl(bottle, roomFactory, mainSceneCamera);
        _loginSceneControl = new LoginSceneControl(mainUiCamera,loginSceneCamera,mainSceneCamera, bottle,loginScene);
        _qAndASceneControl = new QAndASceneControl(roomFactory, bottle, mainSceneCamera, mainUiCamera);
        sceneState = SceneEnum.none;
        _textSceneControl = new TextSceneControl(textScene, bottle, mainSceneCamera, mainUiCamera, roomFactory);
        Subscribe();
    }

    public void SceneEnter()
    {
        SceneDataService<int>.SceneDataSet(SceneEnum.greenHandScene, 1);
        mainSceneState = MainSceneEnum.enterScene;
        if (SceneDataService<int>.SceneDataGet(SceneEnum.greenHandScene) == 0)
        {
            sceneState = SceneEnum.greenHandScene;
            EventManager.EnterGreenHandScene.BroadcastEvent();
        }
        else
        {
            sceneState = SceneEnum.mainScene;
            EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
        }
    }

    //分场景调用控制函数
    private void LevelUp()
    {
        // Handles LevelFinish: each level scene's controller records its own result, and the text
        // scene just returns to the main UI. The flags are then set for every scene, so a
        // following NextBtn in the green-hand or challenge scene goes back to the main UI.
        if (sceneState == SceneEnum.normalLevelScene)
        {
            _normalSceneControl.LevelFinish();

        }
        else if (sceneState == SceneEnum.greenHandScene)
        {
            _greenHandSceneControl.LevelFinish();

        }
        else if (sceneState == SceneEnum.randomLevelScene)
        {
            _randomSceneControl.LevelFinish(randomSceneState);

        }
        else if (sceneState == SceneEnum.qAndALevelScene)
        {
            _qAndASceneControl.LevelFinish();

        }
        else if (sceneState == SceneEnum.challengeLevelScene)
        {
            _challengeSceneControl.LevelFinish(challengeSceneState);
        }
        else if (sceneState == SceneEnum.textScene)
        {
            EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
        }
        greenHandLevelState = true;
        challengelevelState = true;
    }

    private void LevelFail(BottleDeathEnum e)
    {

        // Handles BottlePassFail; the death reason e is not forwarded. A fail in the text or login
        // scene reaches no controller, but the flags are still cleared.
        if (sceneState == SceneEnum.normalLevelScene)
        {
            _normalSceneControl.LevelFail();
        }
        else if (sceneState == SceneEnum.greenHandScene)
        {
            _greenHandSceneControl.LevelFail();

        }
        else if (sceneState == SceneEnum.randomLevelScene)
        {
            _randomSceneControl.LevelFail(randomSceneState);
        }
        else if (sceneState == SceneEnum.qAndALevelScene)
        {
            _qAndASceneControl.LevelFail();

        }
        else if (sceneState == SceneEnum.mainScene)
        {
            _mainUiSceneControl.LevelFail(mainSceneState);

        }
        else if (sceneState == SceneEnum.challengeLevelScene)
        {
            _challengeSceneControl.LevelFail(challengeSceneState);

        }

        greenHandLevelState = false;
        randomLevelState = false;
        challengelevelState = false;
    }

    private void WeChatLogin()
    {
        // Both login handlers only log a warning, close the login scene and open the main UI; no
        // login data is handled here.
        DebugHelper.LogWarning("伪微信登录");
        _loginSceneControl.QuitLoginScene();
        EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
    }

    private void VisitorLogin()
    {
        DebugHelper.LogWarning("伪访客登录");
        _loginSceneControl.QuitLoginScene();
        EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
    }


    private void NextBtn()
    {
        // Chooses what the next button opens from sceneState. Green-hand and challenge go to the
        // main UI after a finish and retry after a fail. Normal, random and quiz scenes
        // re-broadcast their own enter event, and the text scene does nothing. Any other state,
        // such as login or none, opens the main UI.
        if (sceneState == SceneEnum.greenHandScene)
        {
            if (greenHandLevelState)
            {
                EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
            }
            else
            {
                EventManager.EnterGreenHandScene.BroadcastEvent();
            }
        }
        else if (sceneState == SceneEnum.normalLevelScene)
        {
            EventManager.EnterNormalScene.BroadcastEvent();
        }
        else if (sceneState == SceneEnum.randomLevelScene)
        {
            EventManager.EnterRandomScene.BroadcastEvent(randomSceneState);
        }
        else if (sceneState == SceneEnum.qAndALevelScene)
        {
            EventManager.EnterQAndAScene.BroadcastEvent();
        }
        else if (sceneState == SceneEnum.mainScene)
        {
            EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
        }
        else if (sceneState == SceneEnum.challengeLevelScene)
        {
            if (challengelevelState)
            {
                EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
            }
            else
            {
                EventManager.EnterChallengeScene.BroadcastEvent(challengeSceneState);
            }
        }
        else if (sceneState == SceneEnum.textScene)
        {
        }
        else
        {
            EventManager.EnterMainUiScene.BroadcastEvent(mainSceneState);
        }
    }

    private void EnterGreenHandScene()
    {
        QuitScene();
        _greenHandSceneControl.GreenHandSceneEnter();
        sceneState = SceneEnum.greenHandScene;

    }

    private void EnterMainUiScene(MainSceneEnum e)
    {
        // QuitScene acts on the old sceneState, so it must run before the state is overwritten;
        // the same order holds in every Enter handler.
        QuitScene();
        _mainUiSceneControl.MainUISceneEnter(e);
        sceneState = SceneEnum.mainScene;
        randomLevelState = true;
    }
    
    private void EnterNormalScene()
    {
        QuitScene();
        // Receives the old sceneState, before it is replaced below, so the controller can tell a
        // replay of a normal level from an entry from elsewhere.
        _normalSceneControl.NormalSceneEnter(sceneState);
        sceneState = SceneEnum.normalLevelScene;
    }
    
    private void EnterRandomScene(RandomLevelEnum e)
    {
        QuitScene();
        // true rolls new room indices and false rebuilds the current ones. randomSceneState is
        // stored after entering so that QuitScene later passes the same mode.
        if (randomLevelState)
        {
            _randomSceneControl.RandomSceneEnter(true,e);
        }
        else
        {
            _randomSceneControl.RandomSceneEnter(false, e);
        }
        sceneState = SceneEnum.randomLevelScene;
        randomSceneState = e;

    }

    private void EnterChallengeScene(ChallengeLevelEnum e)
    {
        QuitScene();
        _challengeSceneControl.ChallengeSceneEnter(e);
        // Stored so that later results, the next button and QuitScene all use the same challenge
        // variant.
        challengeSceneState = e;
        sceneState = SceneEnum.challengeLevelScene;
    }

    private void EnterQAndAScene()
    {
        QuitScene();
        _qAndASceneControl.QAndASceneEnter();
        sceneState = SceneEnum.qAndALevelScene;
    }

    private void EnterLoginScene()
    {
        QuitScene();
        _loginSceneControl.EnterLoginScene();
        sceneState = SceneEnum.loginScene;
    }

    private void EnterTextScene()
    {
        QuitScene();
        _textSceneControl.EnterTextScene();
        sceneState = SceneEnum.textScene;
    }

    /// <summary>
    /// 退出场景的逐级分支
    /// </summary>
    private void QuitScene()
    {
        // Sends the exit to the controller for the current state; none matches no branch and
        // leaves nothing to undo.
        if (sceneState == SceneEnum.mainScene)
        {
            _mainUiSceneControl.MainUISceneQuit(mainSceneState);
            
        }
        else if (sceneState == SceneEnum.greenHandScene)
        {
            _greenHandSceneControl.GreenHandSceneQuit();
        }
        else if (sceneState == SceneEnum.normalLevelScene)
        {
            _normalSceneControl.NormalSceneQuit();
        }
        else if (sceneState == SceneEnum.randomLevelScene)
        {
            _randomSceneControl.RandomSceneQuit(randomSceneState);
        }
        else if (sceneState == SceneEnum.loginScene)
        {
            _loginSceneControl.QuitLoginScene();
        }
        else if (sceneState == SceneEnum.qAndALevelScene)
        {
            _qAndASceneControl.QAndASceneQuit();
        }
        else if (sceneState == SceneEnum.challengeLevelScene)
        {
            _challengeSceneControl.ChallengeSceneQuit(challengeSceneState);
        }
        else if(sceneState == SceneEnum.textScene)
        {
            _textSceneControl.QuitTextScene();
        }
    }

    //普通场景的关卡选择

    private void NormalLevelSelect(int num)
    {
        QuitScene();
        _normalSceneControl.NormalSceneEnterByNum(num);
        // GameObject.Find only sees active objects, so an active object named Directional Light
        // must exist here or this line throws.
        GameObject.Find("Directional Light").GetComponent<Light>().intensity = 1.5f;
        sceneState = SceneEnum.normalLevelScene;
    }

    //qanda场景的关卡选择
    private void QAndALevelSelect(int num)
    {
        QuitScene();
        // Quiz level select builds through the random control, so the state becomes
        // randomLevelScene of the QAndA kind and later quits and next button follow the random
        // branches.
        _randomSceneControl.RandomSceneMakeByNum(RandomLevelEnum.QAndA, num);
        GameObject.Find("Directional Light").GetComponent<Light>().intensity = 1.5f;
        sceneState = SceneEnum.randomLevelScene;
        randomSceneState = RandomLevelEnum.QAndA;
    }

    /// <summary>
    /// 订阅分类控制
    /// </summary>
    private void Subscribe()
    {
        // Every handler registered here must also be removed in SceneControlRemoveSubscribe, or it
        // stays subscribed after this instance is dropped.
        EventManager.EnterGreenHandScene.Subscribe(EnterGreenHandScene);
        EventManager.EnterNormalScene.Subscribe(EnterNormalScene);
        EventManager.EnterMainUiScene.Subscribe(EnterMainUiScene);
        EventManager.EnterRandomScene.Subscribe(EnterRandomScene);
        EventManager.EnterLoginScene.Subscribe(EnterLoginScene);
        EventManager.EnterQAndAScene.Subscribe(EnterQAndAScene);
        EventManager.EnterChallengeScene.Subscribe(EnterChallengeScene);
        EventManager.LevelFinish.Subscribe(LevelUp);
        EventManager.BottlePassFail.Subscribe(LevelFail);
        EventManager.WeChatLogin.Subscribe(WeChatLogin);
        EventManager.VisitorLogin.Subscribe(VisitorLogin);
        EventManager.NextBtnPush.Subscribe(NextBtn);
        EventManager.NormalLevelSelect.Subscribe(NormalLevelSelect);
        EventManager.QAndALevelSelect.Subscribe(QAndALevelSelect);
        EventManager.EnterTextScene.Subscribe(EnterTextScene);
    }

    /// <summary>
    /// 移除订阅
    /// </summary>
    public void SceneControlRemoveSubscribe()
    {
        // Removes each of the fifteen handlers added in Subscribe. Call it before dropping a
        // SceneControl so its handlers stop reacting to later events.
        EventManager.EnterGreenHandScene.RemoveEventHandler(EnterGreenHandScene);
        EventManager.EnterMainUiScene.RemoveEventHandler(EnterMainUiScene);
        EventManager.EnterNormalScene.RemoveEventHandler(EnterNormalScene);
        EventManager.EnterRandomScene.RemoveEventHandler(EnterRandomScene);
        EventManager.EnterLoginScene.RemoveEventHandler(EnterLoginScene);
        EventManager.EnterQAndAScene.RemoveEventHandler(EnterQAndAScene);
        EventManager.EnterChallengeScene.RemoveEventHandler(EnterChallengeScene);
        EventManager.LevelFinish.RemoveEventHandler(LevelUp);
        EventManager.BottlePassFail.RemoveEventHandler(LevelFail);
        EventManager.WeChatLogin.RemoveEventHandler(WeChatLogin);
        EventManager.VisitorLogin.RemoveEventHandler(VisitorLogin);
        EventManager.NextBtnPush.RemoveEventHandler(NextBtn);
        EventManager.NormalLevelSelect.RemoveEventHandler(NormalLevelSelect);
        EventManager.QAndALevelSelect.RemoveEventHandler(QAndALevelSelect);
        EventManager.EnterTextScene.RemoveEventHandler(EnterTextScene);
    }

}
