/*
 * Runs named timers, one per ClockEnum value, each counting up from its start time or down from a
 * given length. Awake fills the dictionary with a ClockDef for every enum value. Update then
 * refreshes each running timer's elapsed time from Time.time once per frame, and the public
 * methods start, stop, restart and read timers by key. A countdown that passes zero broadcasts
 * CountdownClockEnding with its key.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Mutable state of one timer; timeingMode true means a countdown from CountDownClockBeginTime,
/// false a count-up.
/// </summary>
public class ClockDef
{
    public bool timeingMode = false; // 计时模式 false为显示
    public bool inTimeing = false; //当前计时状态
    public float initTime = 0;  //初始时间
    /// <summary>
    /// Seconds since initTime, written only by ClockUpdate, so it stays 0 until the first Update
    /// after a start.
    /// </summary>
    public float currentReduceInitTime = 0;  //计时时间
    public float CountDownClockBeginTime = 0;
}

public class ClockService : MonoBehaviour
{
    public static ClockService instance;

    [Header("计时器服务是否开启")]
    [SerializeField] bool isClockService  = false; 
    /// <summary>
    /// Holds an entry for every ClockEnum value from Awake onward, so lookups by a defined enum
    /// value never miss.
    /// </summary>
    Dictionary<ClockEnum,ClockDef> clockDic = new Dictionary<ClockEnum, ClockDef>();

    private ClockService(){
        
    }
    private void Awake() {

        if(instance){
            Destroy(this.gameObject);
            return;
        }else{
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }

        foreach(ClockEnum v in Enum.GetValues(typeof(ClockEnum))){
            clockDic.Add(v,new ClockDef());
        }
        Hdg.RemoteDebugServer.AddDontDestroyOnLoadObject(this.gameObject);
    }

    private void Start() {
        
        
    }

    private void Update() {
        ClockUpdate();
    }


    #region ClockFunction
    /// <summary>
    /// The mode is set even when the timer is already running and the call is rejected; time is
    /// only used in countdown mode.
    /// </summary>
    public void BeginTimeing(ClockEnum e ,  bool mode, float time = 0){

        clockDic[e].timeingMode = mode;

        //正计时或未使用倒计时 timemode设置为false

        if(!mode){

            if(clockDic[e].inTimeing){
                DebugHelper.LogError("计时器"+e.ToString()+"已开始计时");
                return;
            }

            clockDic[e].inTimeing = true;
            clockDic[e].initTime = Time.time;
            clockDic[e].currentReduceInitTime = 0;

        }

        else
        {
            if(clockDic[e].inTimeing){
                DebugHelper.LogError("计时器"+e.ToString()+"已开始倒计时");
                return;
            }

            clockDic[e].inTimeing = true;
            clockDic[e].initTime = Time.time;
            clockDic[e].currentReduceInitTime = 0;
            clockDic[e].CountDownClockBeginTime = time;
        }

    }

    //结束计时
    public void EndTimeing(ClockEnum e){

        if(!clockDic[e].inTimeing){
            DebugHelper.LogError("计时器"+e.ToString()+"还未开始计时");
            return;
        }

        DebugHelper.Log("计时器"+e.ToString() +"结束计时");

        clockDic[e].inTimeing = false;
        clockDic[e].initTime = 0;
        clockDic[e].currentReduceInitTime = 0;
        clockDic[e].CountDownClockBeginTime = 0;

    }


    //重启计时
    public void RestartTimeing(ClockEnum e)
    {
        // Read before EndTimeing zeroes it, and timeingMode survives EndTimeing, so the timer
        // restarts in the same mode with the same length. If the timer was not running, EndTimeing
        // only logs and the timer simply starts.
        float time = clockDic[e].CountDownClockBeginTime;
        EndTimeing(e);
        BeginTimeing(e,clockDic[e].timeingMode, time);
    }


    //获得当前计时情况
    public float CurrentTimeing(ClockEnum e){
        // Returns -1 for a stopped timer; otherwise elapsed seconds as of the last Update, even
        // for a countdown.
        if(!clockDic[e].inTimeing){
            DebugHelper.LogError("计时器"+e.ToString()+"还未开始计时");
            return -1;
        }

        return clockDic[e].currentReduceInitTime;

    }

    //获得当前字符串计时情况
    public string currentTimeingbyString(ClockEnum e){
        if (!clockDic[e].inTimeing)
        {
            DebugHelper.LogError("计时器" + e.ToString() + "还未开始计时");
            return null;
        }
        else if (clockDic[e].timeingMode == false)
        {
            return GetTime(clockDic[e].currentReduceInitTime);
        }
        else
        {
            // A countdown shows the remaining time, e.g. length 30 after 12 s gives GetTime(18) =
            // "00.18.00".
            return GetTime(clockDic[e].CountDownClockBeginTime - clockDic[e].currentReduceInitTime);
        }
    }


    public bool ClockState(ClockEnum e){
        if(clockDic[e].inTimeing){
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region ClockLogic
    private void ClockUpdate()
    {
        foreach (var pair in clockDic)
        {
            if (pair.Value.inTimeing)
            {
                pair.Value.currentReduceInitTime = Time.time - pair.Value.initTime;
                if (pair.Value.timeingMode )
                {
                    float timeNow = pair.Value.CountDownClockBeginTime - pair.Value.currentReduceInitTime; 
                    // The timer is not stopped here, so the event is broadcast again on every
                    // frame until EndTimeing is called for it.
                    if (timeNow < 0)
                    {
                        EventManager.CountdownClockEnding.BroadcastEvent(pair.Key);
                    }

                }
             
             }
        }
    }

    /// <summary>
    /// The leading field is whole minutes mod 60, then whole seconds mod 60, then hundredths; e.g.
    /// 75.25 gives "01.15.25".
    /// </summary>
    private string GetTime(float time)
    {
        float hours = Mathf.FloorToInt(time/3600);
        float minutes = Mathf.FloorToInt((time / 60) - hours * 60);
        float seconds = Mathf.FloorToInt(time - (minutes * 60 + hours * 3600));
        float floatPoint = time - Mathf.Floor(time);
        return minutes.ToString("00") + "." + seconds.ToString("00") + floatPoint.ToString(".00");
    }
}
    #endregion
