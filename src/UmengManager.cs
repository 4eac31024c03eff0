/*
 * Starts analytics on Start, with logging only in debug builds, then records a game-start event.
 */
using Umeng;
using UnityEngine;

    public class UmengManager : MonoBehaviour
    {
        void Start()
        {
            Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "toutiao");
            Analytics.SetLogEnabled(Debug.isDebugBuild);
            Analytics.Event("start_game", "启动游戏");
        }
        
    }
