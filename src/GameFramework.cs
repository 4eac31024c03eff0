/*
 * Bootstraps the game: Awake caps the frame rate, keeps this object across scene loads and builds
 * the effect, scene and UI modules in dependency order. Start then waits 0.8 seconds before
 * entering the first scene and showing WXUI. OnDestroy removes each module's subscriptions.
 */
using UnityEngine;
using Hdg;

public class GameFramework : MonoBehaviour
{
    [SerializeField] GameObject bottle;
    [SerializeField] Camera mainCamera;
    [SerializeField] Camera uiSceneCamera;                      // 场景外的画面（用于屏幕渐变）
    [SerializeField] Camera loginSceneCamera;
    [SerializeField] MainSceneConfig mainSceneConfig;           // 主场景参数配置
    [SerializeField] GameObject UI;                             // UI
    [SerializeField] ManualRoomDef greenHandScene;              // 新手房间
    [SerializeField] GameObject loginScene;                     // 登录界面场景
    [SerializeField] GameObject WXUI;                           // UI
    [SerializeField] RoomsConfig roomConfig;            // 房间配置
    [SerializeField] SpecialEffectConfig _specialEffectConfig;  //特效配置

    [Header("测试场景"), SerializeField] GameObject textScene;                          // 测试场景

    PlayingSceneUIManager playingSceneUiManager;
    MainSceneUIManager mainSceneUiManager;
    LoginSceneUIManager loginSceneUiManager;

    RoomFactory roomFactory;
    SceneControl sceneControl;
    UIManager uiManager;

    SpecialEffectManager specialEffectManager;                  // 特效管理器
    SpecialEffectTrigger specialEffectTrigger;                  // 特效触发器

    public void Awake()
    {
        Application.targetFrameRate = 60;
        DontDestroyOnLoad(this);
        // RoomFactory must sit on this same GameObject, because GetComponent only searches here.
        roomFactory = GetComponent<RoomFactory>();
        RemoteDebugServer.AddDontDestroyOnLoadObject(this.gameObject);

        // 获取UI组件
        playingSceneUiManager = UI.GetComponent<PlayingSceneUIManager>();
        // All three UI managers are read from the one UI object.
        mainSceneUiManager = UI.GetComponent<MainSceneUIManager>();
        loginSceneUiManager = UI.GetComponent<LoginSceneUIManager>();

        // 初始化特效
        specialEffectManager = new SpecialEffectManager(bottle, mainCamera, _specialEffectConfig);
        // The trigger wraps the manager, and its subscription is released in OnDestroy.
        specialEffectTrigger = new SpecialEffectTrigger(specialEffectManager);

        // 实例化核心模块
        sceneControl = new SceneControl(uiSceneCamera, mainCamera, loginSceneCamera, mainSceneConfig, bottle, roomFactory, greenHandScene, textScene, loginScene);
        uiManager = new UIManager(sceneControl, playingSceneUiManager, mainSceneUiManager, loginSceneUiManager, roomConfig);
    }

    public void Start()
    {
        // A coroutine lets the delay run without blocking Start.
        StartCoroutine(LoadScene());
    }

    public void Update()
    {

    }

    public void OnDestroy()
    {
        // These calls rely on Awake having created every module first.
        sceneControl.SceneControlRemoveSubscribe();
        uiManager.UIManagerRemoveSubscribe();
        specialEffectTrigger.RemoveSubscribe();
    }

    private System.Collections.IEnumerator LoadScene()
    {
        // 等待一小段时间，让其他对象初始化
        yield return new WaitForSeconds(0.8f);

        // 程序开始时，进入场景
        sceneControl.SceneEnter();
        // WXUI becomes active only after SceneEnter has returned.
        WXUI.SetActive(true);
    }
}
