/*
 * Sends one level-entry event once the player has stayed inside this trigger for over half a
 * second. The inspector flags choose the event. They are checked in a fixed order and the first
 * true flag wins: green hand, random, normal, challenge, then main UI. The enum fields carry the
 * mode passed with the random, challenge and main events.
 */
using UnityEngine;

public class LevelModeTrigger : MonoBehaviour
{
    [Header("选择新手关卡")] 
    [SerializeField]
    private bool isGreenHandScene = false;  
    
    [Header("选择闯关关卡")] 
    [SerializeField]
    private bool isNormal = false;

    [Header("选择随机关卡")] 
    [SerializeField] 
    private bool isRandom = false;

    [Header("选择挑战关卡")] 
    [SerializeField] 
    private bool isChallenge = false;

    [Header("选择进入主界面")] 
    [SerializeField] 
    private bool isMain = false;

    [Header("闯关关卡下进入的模式")] 
    [SerializeField] 
    private NormalLevelEnum _normalLeveEnum;

    [Header("随机关卡下进入的模式")] 
    [SerializeField]
    private RandomLevelEnum _randomLevelEnum;

    [Header("挑战模式下进入的模式")] 
    [SerializeField] 
    private ChallengeLevelEnum _challengeLevelEnum;

    [Header("进入的主界面")] 
    [SerializeField]
    private MainSceneEnum _mainSceneEnum;

    /// <summary>
    /// Runs as a field initializer, so the tag table must already hold the player tag when this
    /// component is created.
    /// </summary>
    private string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];

    /// <summary>
    /// Time.time of the player's latest entry, which OnTriggerStay measures the stay from.
    /// </summary>
    private float enterTime = 0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            enterTime = Time.time;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Example: entering at 10.0 fires on the first stay callback after 10.5. After that, every
        // stay callback fires again while the player remains inside.
        if (other.tag == playerTag && Time.time - enterTime > 0.5f)
        {
            Broadcast();
        }
    }

    private void Broadcast()
    {
         if (isGreenHandScene == true)
        {
            EventManager.EnterGreenHandScene.BroadcastEvent();
            return;
        }
         
        if (isRandom == true)
        {
            EventManager.EnterRandomScene.BroadcastEvent(_randomLevelEnum);
            return;
        }

        if (isNormal == true)
        {
            EventManager.EnterNormalScene.BroadcastEvent();
            // Normal mode first loads the reward and feed ads if the shared Example instance holds
            // none yet, then logs an analytics event.
            if (Example.instance.rewardAd == null)
            {
                Example.instance.LoadRewardAd();
            }

            if (Example.instance.mExpressFeedad == null)
            {
                Example.instance.LoadExpressFeedAd();
            }

            Umeng.Analytics.Event("start_level",  "进入闯关模式");
            

            Debug.Log("进入闯关模式");
            // GetString returns an empty string for a key that was never set. This event is
            // therefore sent only on the first normal-mode entry, and storing "no" skips it on
            // later ones.
            if (PlayerPrefs.GetString("greenhands")=="")
            {
                Debug.Log("新手关卡通关");
                Umeng.Analytics.Event("greenhands_level", "新手关卡通关");
                PlayerPrefs.SetString("greenhands", "no");
            }
            return;
        }
        
        
        
        if (isChallenge == true)
        {
            EventManager.EnterChallengeScene.BroadcastEvent(_challengeLevelEnum);
            return;
        }
        
        if (isMain == true)
        {
            EventManager.EnterMainUiScene.BroadcastEvent(_mainSceneEnum);
            return;
        }

       
    }
}
