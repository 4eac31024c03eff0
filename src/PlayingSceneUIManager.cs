/*
 * Drives the in-level HUD: the continue and return buttons, the timer, the level number and
 * room-config text, and the success or failure icon. Start registers the static instance and hides
 * every HUD element. UIManager later shows or hides them per mode through UiControl, ShowUI and
 * HideUI. Update rewrites the timer text from ClockService whenever the text clock's state reads
 * true. Several methods load ads only when the ShowExpressFeedAd preference is not OFF. The
 * success and failure setters keep PlayerPrefs counters that force a reward ad on every fifth
 * result of each kind.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayingSceneUIManager : MonoBehaviour
{
    /// <summary>
    /// This is assigned in Start rather than Awake, so any code that runs before this object's
    /// Start sees null.
    /// </summary>
    public static PlayingSceneUIManager instance;
    [Header("文字信息")]
    [SerializeField]private Text text;
    [Header("继续按钮")]
    [SerializeField]private Button button;
    [Header("回到主界面按钮")]
    [SerializeField]private Button exitBtn;
    [Header("计时器")]
    [SerializeField] private Text timerText;
    [Header("关卡号显示器")]
    [SerializeField]private TextMeshProUGUI levelNumShow;
    [Header("关卡号配置显示器")]
    [SerializeField]private TextMeshProUGUI roomConfigShow;
    [Header("临时闯关成功图标")]
    [SerializeField]private Sprite levelSuccessSprite;
    [Header("临时闯关失败图标")]
    [SerializeField]private Sprite levelFailSprite;
    [Header("临时需要修改的照片按钮")]
    [SerializeField] private Image img;

    private void Start()
    {
        instance = this;
        button.gameObject.SetActive(false);
        exitBtn.gameObject.SetActive(false);
        timerText.gameObject.SetActive(false);
        levelNumShow.gameObject.SetActive(false);
        roomConfigShow.gameObject.SetActive(false);
    }

    private void Update()
    {
           
        // This is polled every frame; the timer text is rewritten only while ClockState reports
        // true for the text clock.
        if(ClockService.instance.ClockState(ClockEnum.text))
        {
            TimerTextSet("text");
        }
    }

    /// <summary>
    /// Continue button. It broadcasts the next-level event first and then disposes the current ads
    /// unless the ad preference is OFF. UI.ADFinishAndNext also calls this after an ad.
    /// </summary>
    public void ButtonPush()
    {
        EventManager.NextBtnPush.BroadcastEvent();
        if (PlayerPrefs.GetString("ShowExpressFeedAd") != "OFF")
        {
            //广告关闭回调
            Example.instance.DisposeAds();
        }
    }

    /// <summary>
    /// Return button. After broadcasting the return event, it destroys the banner ad by its handle,
    /// clears the reference and loads a fresh banner, then disposes the other ads.
    /// </summary>
    public void ExitBtnPush()
    {
        EventManager.ReturnMainUIPush.BroadcastEvent();
        if (PlayerPrefs.GetString("ShowExpressFeedAd") != "OFF")
        {
            //Banner广告关闭回调
            if (Example.instance.mExpressBannerAd != null)
            {
                ByteDance.Union.NativeAdManager.Instance().DestoryExpressAd(Example.instance.mExpressBannerAd.handle);
                Example.instance.mExpressBannerAd = null;
                //加载新的广告
                Example.instance.LoadExpressBannerAd();
            }

            Example.instance.DisposeAds();
            
        }
           
    }

    public void ShowUI()
    {
        button.gameObject.SetActive(true);
        exitBtn.gameObject.SetActive(true);
        timerText.gameObject.SetActive(true);
        levelNumShow.gameObject.SetActive(true);
        roomConfigShow.gameObject.SetActive(true);
    }
    
    public void HideUI()
    {
        button.gameObject.SetActive(false);
        exitBtn.gameObject.SetActive(false);
        timerText.gameObject.SetActive(false);
        levelNumShow.gameObject.SetActive(false);
        roomConfigShow.gameObject.SetActive(false);
        // HideUI also resets the stored Level preference to -1, while LevelRoomShow writes the
        // real zero-based index.
        PlayerPrefs.SetInt("Level",-1);
    }

    /// <summary>
    /// The parameters come in the order text, button, exitBtn, timer, roomConfig, levelNum, and
    /// UIManager passes them by position. For example, (false,false,true,true,true,true) shows the
    /// return button, timer, room config and level number, and hides the continue button.
    /// </summary>
    public void UiControl(bool text , bool button , bool exitBtn , bool timer , bool roomConfig , bool levelNum)
    {
        this.button.gameObject.SetActive(button);
        this.exitBtn.gameObject.SetActive(exitBtn);
        timerText.gameObject.SetActive(timer);
        roomConfigShow.gameObject.SetActive(roomConfig);
        levelNumShow.gameObject.SetActive(levelNum);
    }

    public void RemindTextSet(string t)
    {
    }

    public void RoomConfigShow(int num, int difficult)
    {
        roomConfigShow.text = "当前关卡配置号：" + num + "\n" + "难度：" + difficult;
        //加载广告
        if(PlayerPrefs.GetString("ShowExpressFeedAd") != "OFF")
        {
            // Banner loading is skipped while UI.instance.WZUI is active. A reward ad is loaded
            // only if none is held yet.
            if (UI.instance.WZUI.activeSelf==false)
            {
              Debug.Log("加载Banner广告");
              StartCoroutine(ADManager.instance.BannerAD());
              if (Example.instance.rewardAd == null)
              {
              Example.instance.LoadRewardAd();
              }
            }
        }
    }

    public void LevelRoomShow(int num)
    {
        // The index is zero-based, so num 0 displays level 1; the raw index is what gets saved
        // under Level.
        levelNumShow.text = "第" + (num + 1) + "关";
        PlayerPrefs.SetInt("Level",num);
    }

    public void TimerTextSet(string t)
    {
        timerText.text = ClockService.instance.currentTimeingbyString(ClockEnum.text);
    }

    public void SuccessSpriteSet()
    {
        //播放广告
        if (PlayerPrefs.GetString("ShowExpressFeedAd") != "OFF")
        {
            if (UI.instance.WZUI.activeSelf == false)
            {
            Debug.Log("加载信息流广告");
            StartCoroutine(ADManager.instance.ExpressFeedAd());
            }
        }
        
        // The success count is kept in PlayerPrefs, so it persists across runs. When it reaches 5,
        // it resets to 0, sets AD_Type to 0, shows a reward ad and tags redpacketType as a forced
        // success ad. For example, a stored 4 becomes 5, which triggers the ad and the reset.
        PlayerPrefs.SetInt("LevelSuccess",PlayerPrefs.GetInt("LevelSuccess") + 1);
        if(PlayerPrefs.GetInt("LevelSuccess")>=5)
        {
            PlayerPrefs.SetInt("AD_Type",0);
            PlayerPrefs.SetInt("LevelSuccess", 0);
            Example.instance.ShowRewardAd();
            PlayerPrefs.SetString("redpacketType", "成功强制广告");
            
        }
        img.sprite = levelSuccessSprite;
    }

    public void FailSpriteSet()
    {
        //播放广告
        if (PlayerPrefs.GetString("ShowExpressFeedAd") != "OFF")
        {
            if (UI.instance.WZUI.activeSelf == false)
            {
            Debug.Log("加载信息流广告");
            StartCoroutine(ADManager.instance.ExpressFeedAd());
            }
        }
            
        // This uses the same scheme with its own LevelFail counter, independent of the success
        // count.
        PlayerPrefs.SetInt("LevelFail", PlayerPrefs.GetInt("LevelFail") + 1);
        if (PlayerPrefs.GetInt("LevelFail") >= 5)
        {
            PlayerPrefs.SetInt("AD_Type", 0);
            PlayerPrefs.SetInt("LevelFail", 0);
            Example.instance.ShowRewardAd();
            Debug.Log("失败5次广告");
            PlayerPrefs.SetString("redpacketType", "失败强制广告");
        }
        
        img.sprite = levelFailSprite;
    }

    public void SpriteSetFalse()
    {
        // Only the continue button is hidden; the icon sprite stays as it was.
        button.gameObject.SetActive(false);
    }
}
