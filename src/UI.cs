/*
 * Account and cash-out panel logic. Awake registers the first instance and clears the Info
 * preference. Update recolours each Toggle-tagged object's label by its on state and shows the
 * daily ad count, and WXLogined fills in the stored user name and downloads the avatar. CashOut
 * reads the selected toggle's object name to pick an amount and its ad-count requirement, then
 * starts Is_Today_Cash. Is_Today_Cash asks WZManager for user info and a withdrawal and reports
 * through the moneyTip panel. Coordination runs through PlayerPrefs keys such as Money, AD, ADDAY,
 * Cash_flow, Is_today_cash and Info, which this code reads but mostly does not write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;
using UnityEngine.Networking;

public class UI : MonoBehaviour
{
    /// <summary>
    /// Only the first instance is kept. PlayingSceneUIManager reads instance.WZUI.activeSelf to
    /// suppress ads while that panel is open.
    /// </summary>
    public static UI instance;
    public Text user_name;
    public GameObject user_icon;
    public GameObject moneyTip;
    public GameObject WZUI;
    public GameObject image;
    public Text adtext;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Info is cleared on load, so a "0" left over from earlier cannot read as a finished
        // withdrawal before a new request.
        PlayerPrefs.SetString("Info", "");
        
    }

    // Update is called once per frame
    void Update()
    {
        // The tag search runs every frame. The selected toggle's label turns white and the others
        // get a fixed dark colour.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Toggle");
        foreach (var obj in objs)
        {
            if (obj.GetComponent<Toggle>().isOn == true)
            {
                obj.GetComponentInChildren<Text>().color = Color.white;
            }
            else
            {
                obj.GetComponentInChildren<Text>().color = new Color(0.27450982f, 0.15294118f, 0.050980393f);
            }
        }

        adtext.text = "今日广告数:" + PlayerPrefs.GetInt("ADDAY");
    }

    public void WXLogined()
    {
        // Each field is filled only when its preference is non-empty; otherwise the existing
        // avatar and name stay.
        if (PlayerPrefs.GetString("icon") != "")
            StartCoroutine(GetImage(PlayerPrefs.GetString("icon")));
        if(PlayerPrefs.GetString("user_name") != "")
            user_name.text = "账号：" + PlayerPrefs.GetString("user_name");
    }

    IEnumerator GetImage(string url)
    {
        // The image is downloaded as a readable texture. On error the avatar is left unchanged,
        // and the request is disposed either way.
        UnityWebRequest www = UnityWebRequest.Get(url);
        DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
        www.downloadHandler = texDl;
        yield return www.SendWebRequest();
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D t = texDl.texture;
            // The sprite spans the whole texture with its pivot at the bottom-left (Vector2.zero),
            // and the icon is then scaled to 0.72.
            user_icon.GetComponent<Image>().sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.zero);
            user_icon.GetComponent<Transform>().localScale = new Vector3(0.72f, 0.72f, 0.72f);
        }
        www.Dispose();
    }

    public void CashOut()
    {
        // While the tip panel is visible, new clicks are ignored until MoneyTip hides it 2 seconds
        // later.
        if (moneyTip.activeSelf)
        {
            return;
        }

        moneyTip.transform.GetChild(0).GetComponent<Text>().text = "请求发起中......";
        moneyTip.SetActive(true);
        // Without a user id, a login is started instead of a withdrawal, and the tip panel still
        // auto-hides.
        if (PlayerPrefs.GetString("user_id") == "")
        {
            WZManager.instance.WXLogin();
            StartCoroutine(MoneyTip());
            return;
        }
        // With a user id but no stored icon, a fresh Login runs instead of a withdrawal.
        if(PlayerPrefs.GetString("icon") == "")
        {
            Login login = new Login();
            login.WxLogin();
            StartCoroutine(MoneyTip());
            return;
        }
        // Every toggle that is on gets processed, so if several are on, each starts its own
        // request.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Toggle");
        foreach (var obj in objs)
        {
            if (obj.GetComponent<Toggle>().isOn == true)
            {
                // The object name selects the tier. 0.3new needs Money of at least 0.3 and an AD
                // count of at least 3, and marks GetCash as New. 0.3, 0.5 and 1.0 need that
                // balance plus an ADDAY of at least 5, 10 and 20, and mark GetCash as Yb. X only
                // shows a coming-soon note. For example, Money 0.4 with ADDAY 7 passes the 0.3
                // tier but fails the 0.5 tier on the ad count.
                switch (obj.name)
                {
                    case "0.3new":
                        if(PlayerPrefs.GetFloat("Money") >= 0.3f)
                        {
                            if (PlayerPrefs.GetInt("AD") >= 3){
                                PlayerPrefs.SetString("GetCash", "New");
                                StartCoroutine(Is_Today_Cash(0.3f));
                                // MoneyTip starts alongside the request, so the panel hides 2
                                // seconds after the click. The reply text from Is_Today_Cash lands
                                // within that window.
                                StartCoroutine(MoneyTip());
                            }
                            else
                            {
                                moneyTip.transform.GetChild(0).GetComponent<Text>().text = "广告播放次数少于3次，无法领取";
                                StartCoroutine(MoneyTip());
                            }
                               
                        }
                        else
                        {
                            moneyTip.transform.GetChild(0).GetComponent<Text>().text = "红包余额不足0.3元！";
                            StartCoroutine(MoneyTip());
                        }
                        break;
                    case "X":
                        moneyTip.transform.GetChild(0).GetComponent<Text>().text = "敬请期待";
                        StartCoroutine(MoneyTip());
                        break;
                    case "0.3":
                        if (PlayerPrefs.GetFloat("Money") >= 0.3f)
                        {
                            if (PlayerPrefs.GetInt("ADDAY") >= 5)
                            {
                                PlayerPrefs.SetString("GetCash", "Yb");
                                StartCoroutine(Is_Today_Cash(0.3f));
                                StartCoroutine(MoneyTip());
                            }
                            else
                            {
                                moneyTip.transform.GetChild(0).GetComponent<Text>().text = "今天广告播放次数少于5次，无法领取！";
                                StartCoroutine(MoneyTip());
                            }
                  
                        }
                        else
                        {
                            moneyTip.transform.GetChild(0).GetComponent<Text>().text = "红包余额不足0.3元！";
                            StartCoroutine(MoneyTip());
                        }
                        break;
                    case "0.5":
                        if (PlayerPrefs.GetFloat("Money") >= 0.5f)
                        {
                            if (PlayerPrefs.GetInt("ADDAY") >= 10)
                            {
                                PlayerPrefs.SetString("GetCash", "Yb");
                                StartCoroutine(Is_Today_Cash(0.5f));
                                StartCoroutine(MoneyTip());
                            }
                            else
                            {
                                moneyTip.transform.GetChild(0).GetComponent<Text>().text = "今天广告播放次数少于10次，无法领取！";
                                StartCoroutine(MoneyTip());
                            }
                   
                        }
                        else
                        {
                            moneyTip.transform.GetChild(0).GetComponent<Text>().text = "红包余额不足0.5元！";
                            StartCoroutine(MoneyTip());
                        }
                        break;
                    case "1.0":
                        if (PlayerPrefs.GetFloat("Money") >= 1.0f)
                        {
                            if (PlayerPrefs.GetInt("ADDAY") >= 20)
                            {
                                PlayerPrefs.SetString("GetCash", "Yb");
                                StartCoroutine(Is_Today_Cash(1.0f));
                                StartCoroutine(MoneyTip());
                            }
                            else
                            {
                                moneyTip.transform.GetChild(0).GetComponent<Text>().text = "今天广告播放次数少于20次，无法领取！";
                                StartCoroutine(MoneyTip());
                            }
                     
                        }
                        else
                        {
                            moneyTip.transform.GetChild(0).GetComponent<Text>().text = "红包余额不足1.0元！";
                            StartCoroutine(MoneyTip());
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// This requests fresh user info, waits 0.1 s in scaled time, then branches on the GetCash
    /// value set by CashOut.
    /// </summary>
    IEnumerator Is_Today_Cash(float money)
    {
        WZManager.instance.GetUserInfo();
        yield return new WaitForSeconds(0.1f);
        if(PlayerPrefs.GetString("GetCash") == "New")
        {
            Debug.Log("提现记录" + PlayerPrefs.GetString("Cash_flow"));
            // The new-user tier goes ahead only when the Cash_flow count is 0; otherwise it
            // reports the one-time limit.
            if(PlayerPrefs.GetInt("Cash_flow") == 0 )
            {
                Debug.Log("提现结果参数Info");
                // A withdrawal is sent unless Info already reads "0". After 0.3 s, an Info of "0"
                // is shown as success and cleared again for the next request.
                if (PlayerPrefs.GetString("Info") != "0")
                {
                    WZManager.instance.GetCash(money);
                    moneyTip.transform.GetChild(0).GetComponent<Text>().text = "提现需要时间，请稍后查看微信服务通知！";
                }

                yield return new WaitForSeconds(0.3f);

                if (PlayerPrefs.GetString("Info") == "0")
                {
                    moneyTip.transform.GetChild(0).GetComponent<Text>().text = "领取成功！";
                    PlayerPrefs.SetString("Info", "");

                }

            }
            else
            {
                moneyTip.transform.GetChild(0).GetComponent<Text>().text = "新人专享只能领取一次";
            }
            
        }
        else if(PlayerPrefs.GetString("GetCash") == "Yb")
        {
            // An Is_today_cash of 1 reports the once-per-day limit, and -1 allows a withdrawal.
            // Any other value leaves the "request pending" text that CashOut set.
            if (PlayerPrefs.GetInt("Is_today_cash") == 1)
            {
                moneyTip.transform.GetChild(0).GetComponent<Text>().text = "每日专享和红包专享每天只能领取一次！";
            }
            else if (PlayerPrefs.GetInt("Is_today_cash") == -1)
            {
                if (PlayerPrefs.GetString("Info") != "0")
                {
                    WZManager.instance.GetCash(money);
                    moneyTip.transform.GetChild(0).GetComponent<Text>().text = "提现需要时间，请稍后查看微信服务通知！";
                }

                yield return new WaitForSeconds(0.3f);

                if (PlayerPrefs.GetString("Info") == "0")
                {
                    moneyTip.transform.GetChild(0).GetComponent<Text>().text = "领取成功！";
                    PlayerPrefs.SetString("Info", "");

                }
            }
        }
    }


    /// <summary>
    /// WaitForSeconds counts scaled time, so this stalls while Time.timeScale is 0, as it is while
    /// DebugFunction holds Left Shift.
    /// </summary>
    IEnumerator MoneyTip()
    {
        yield return new WaitForSeconds(2);
        moneyTip.SetActive(false);
    }

    public void ADFinishAndNext()
    {
        // Only when redpacketType holds the level-clear tag does this continue to the next level
        // through ButtonPush; user info is refreshed in every case.
        if (PlayerPrefs.GetString("redpacketType") == "通关")
        {
            PlayingSceneUIManager.instance.ButtonPush();
        }
        WZManager.instance.GetUserInfo();
    }

    public void adTest()
    {
        // This adds 3 to both AD and ADDAY, which on its own meets the AD check of the 0.3new
        // tier.
        PlayerPrefs.SetInt("AD", PlayerPrefs.GetInt("AD") + 3);
        PlayerPrefs.SetInt("ADDAY", PlayerPrefs.GetInt("ADDAY") + 3);
    }

    public void UserAgreement(int type)
    {
        // A type of 1 opens the user agreement page; any other value opens the privacy policy
        // page.
        if (type == 1)
        {
            Application.OpenURL("https://static.game.example/jump3dseries/user_agreement.html");   
        }
        else
        {
            Application.OpenURL("https://static.game.example/jump3dseries/privacy_policy.html");
        }
    }
}
