/*
 * Keeps one AdService alive across scene loads and, when hasAd is set, owns an AdMobManager. The
 * manager is created in Awake, started with a banner in Start, and later asked for interstitials.
 * A helper also reads the device's android_id through Android's Java bridge.
 */
using UnityEngine;
using Hdg;

/// <summary>
/// 加载广告内容
/// </summary>
public class AdService : MonoBehaviour
{
    public static AdService instance;

    /// <summary>
    /// Created only in Awake and only when hasAd is true, so hasAd must not be switched on after
    /// Awake or calls will reach a null manager.
    /// </summary>
    private AdMobManager adMobManager;
    [Header("是否开启广告")]
    public bool hasAd;


    #region AdService
    private void Awake()
    {
        // A later duplicate removes just this component and returns before it registers with the
        // debug server or creates a manager.
        if (instance)
        {
            DestroyImmediate(this);
            return;
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }

        RemoteDebugServer.AddDontDestroyOnLoadObject(this.gameObject);

        if (hasAd)
        {
            adMobManager = new AdMobManager();
            
        }
        
        
        
    }

    private void Start()
    {
        if (hasAd)
        {
            adMobManager.AdMobStart();
            adMobManager.showBannerAd();
        }
    }

    private void Update()
    {

    }
    #endregion

    /// <summary>
    /// 显示插屏
    /// </summary>
    public void showInstertitial()
    {
        if (hasAd)
        {
            adMobManager.showInterstitial();            
            DebugHelper.LogError("showinterstitial");
        }
    }

    /// <summary>
    /// 获取android手机唯一码android_id
    /// </summary>
    /// <returns></returns>
    private string GetAndroidID()
    {

        // Goes from the current Unity activity to its content resolver, then asks Settings.Secure
        // for the android_id string.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");



        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");


        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");


        return secure.CallStatic<string>("getString", contentResolver, "android_id");

    }

}
