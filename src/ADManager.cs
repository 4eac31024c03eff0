/*
 * Drives the money and bonus labels and starts ad playback through the Example singleton. Update
 * rereads PlayerPrefs every frame and cycles the moneyx label. ShowAd and the public banner and
 * feed coroutines load an ad when its object is null, wait briefly, then show it. CancelAD hides
 * the coin animation and turns the ShowExpressFeedAd preference off for five minutes, while a
 * CancelADDAY value of ON keeps them off from Start onward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first ADManager to wake; any later one leaves it pointing at the first and is not
    /// destroyed.
    /// </summary>
    public static ADManager instance;
    public Text money, money2, txt_money, moneyx, money_chance;
    /// <summary>
    /// moneyx_time adds up frame time and is zeroed each time the moneyx label advances.
    /// </summary>
    float moneyx_time, cancelAD_time;
    /// <summary>
    /// Handle to the running CancelFeedAD coroutine, kept so CancelAD can stop it before starting
    /// another.
    /// </summary>
    Coroutine cancelFeedAD;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Cycled in Update through 0.3, 0.4 and 0.5, then back to 0.3.
    /// </summary>
    float moneyx_value = 0.3f;
    void Start()
    {
        // Start reads the day-long cancel flag once and overwrites ShowExpressFeedAd to match it.
        if (PlayerPrefs.GetString("CancelADDAY") == "ON")
        {
            GameObject.Find("NormalSceneUI").transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(false);//金币动画
            PlayerPrefs.SetString("ShowExpressFeedAd", "OFF");//新条幅广告开关
        }
        else
        {
            GameObject.Find("NormalSceneUI").transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(true);//金币动画
            PlayerPrefs.SetString("ShowExpressFeedAd", "ON");//新条幅广告开关
        }
    }

    /// <summary>
    /// 0 starts RewardAd and 1 starts FeedAD; any other value does nothing.
    /// </summary>
    public void ShowAd(int i)
    {
        if (i == 0)
        {
            StartCoroutine(RewardAd());
        }
        else if (i == 1)
        {
            StartCoroutine(FeedAD());
        }
    }

    private void Update()
    {
        // Missing keys read as 0, so the labels show zero amounts until something stores them.
        txt_money.text = PlayerPrefs.GetFloat("Txt_Money").ToString("f3");
        money.text = "¥   " + PlayerPrefs.GetFloat("Money").ToString("f2");
        money2.text = "¥ " + PlayerPrefs.GetFloat("Money").ToString("f2");
        moneyx_time += Time.deltaTime;
        // Every 0.3 s the value rises by 0.1 and wraps to 0.3 once it is no longer below 0.5.
        if (moneyx_time > 0.3)
        {
            if (moneyx_value < 0.5)
            {
                moneyx_value += 0.1f;
            }
            else
            {
                moneyx_value = 0.3f;
            }
            moneyx.text = moneyx_value.ToString("f1") + "元";
            moneyx_time = 0;
        }
        // These are exact float matches, so a stored value other than 0.3, 0.4 or 0.5 leaves the
        // label's previous text in place.
        if (PlayerPrefs.GetFloat("GetCash_Chance").Equals(0.3f))
        {
            money_chance.text = "+0.3元提现资格";
        }
        else if(PlayerPrefs.GetFloat("GetCash_Chance").Equals(0.4f))
        {
            money_chance.text = "+0.4元提现资格";
        }
        else if (PlayerPrefs.GetFloat("GetCash_Chance").Equals(0.5f))
        {
            money_chance.text = "+0.5元提现资格";
        }
    }
    IEnumerator RewardAd()
    {
        // Records which kind of ad was requested; FeedAD writes 1 here.
        PlayerPrefs.SetInt("AD_Type", 0);
        if (Example.instance.rewardAd == null)
        {
            Example.instance.LoadRewardAd();//加载广告
        }
        if (PlayerPrefs.GetString("user_id") == "")
        {
            WZManager.instance.WXLogin();//如果没登录，调用微信登录
        }
        // ShowRewardAd runs after the fixed 0.1 s wait, whether or not a load or login was started
        // above.
        yield return new WaitForSeconds(0.1f);

        Example.instance.ShowRewardAd();
    }
    IEnumerator FeedAD()
    {
        PlayerPrefs.SetInt("AD_Type", 1);
        if (Example.instance.rewardAd == null)
        {
            Example.instance.LoadRewardAd();//加载广告
        }
        yield return new WaitForSeconds(0.1f);

        Example.instance.ShowRewardAd();
    }
    //横向条幅广告
    public IEnumerator BannerAD()
    {
        // Waits 0.1 s before and after the load check, so the banner is shown at least 0.2 s after
        // the coroutine starts.
        yield return new WaitForSeconds(0.1f);

        if (Example.instance.mExpressBannerAd == null)
        {
            Example.instance.LoadExpressBannerAd();//加载广告
        }
        yield return new WaitForSeconds(0.1f);

        Example.instance.ShowExpressBannerAd();//显示广告
    }
    /// <summary>
    /// Callers must run this with StartCoroutine. It loads the feed ad only when none exists.
    /// </summary>
    public IEnumerator ExpressFeedAd()
    {
        if (Example.instance.mExpressFeedad == null)
        {
            Example.instance.LoadExpressFeedAd();//加载广告
        }
        yield return new WaitForSeconds(0.1f);
        Example.instance.ShowExpressFeedAd();//显示广告
    }
    IEnumerator CancelFeedAD()
    {
        // Hides the feed ad and coin animation for 300 s. A new call stops the running one, so the
        // latest one restores them. If this object is disabled, the coroutine stops and they stay
        // hidden.
        PlayerPrefs.SetString("ShowExpressFeedAd", "OFF");
        GameObject.Find("NormalSceneUI").transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(false);//金币动画
        Example.instance.OnCancelAD();
        yield return new WaitForSeconds(300f);//300:5分钟
        // Skipped if the day-long cancel flag was turned on during the wait, so the feed ad and
        // coin animation stay off.
        if (PlayerPrefs.GetString("CancelADDAY") != "ON")
        {
            PlayerPrefs.SetString("ShowExpressFeedAd", "ON");
            GameObject.Find("NormalSceneUI").transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(true);//金币动画
        }
    }
    /// <summary>
    /// 取消广告
    /// </summary>
    public void CancelAD()
    {
        // For example, with calls at 0 s and 120 s the first timer is stopped, so the ad returns
        // at 420 s rather than at 300 s.
        if (cancelFeedAD != null) StopCoroutine(cancelFeedAD);
        cancelFeedAD = StartCoroutine(CancelFeedAD());
    }
}
