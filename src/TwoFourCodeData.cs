/*
 * Persistent singleton that loads the 24-points data once in Awake. Solvable sets arrive as object
 * arrays and become a dictionary from four ints to the fifth element as a string, and unsolvable
 * sets are kept as loaded. TwoFourCode reads both through instance, so this component must have
 * woken first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class TwoFourCodeContainer
{
    /// <summary>
    /// Holds at least five elements: four card values, then the stored value.
    /// </summary>
    public object[] twofour;

    public TwoFourCodeContainer(object[] objects)
    {
        twofour = objects;
    }
}

public class TwoFourCodeData : MonoBehaviour
{
    //单例化脚本
    public static TwoFourCodeData instance;
    private List<TwoFourCodeContainer> _containersList;

    public Dictionary<int[], string> twoFourCodeDic;

    //序列化错误列表
    public List<TwoFourCodeInCorrectContainer> twoFourCodeInCorrectList;
    private int[] _inCorrect;
    
    
    /// <summary>
    /// Singleton: a second instance removes only this component, not its GameObject.
    /// </summary>
    private void Awake()
    {
        // Only the first instance goes on to load data.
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

        Hdg.RemoteDebugServer.AddDontDestroyOnLoadObject(this.gameObject);

        _containersList = new List<TwoFourCodeContainer>();
        twoFourCodeDic = new Dictionary<int[], string>();
        twoFourCodeInCorrectList = new List<TwoFourCodeInCorrectContainer>();
        
        GetJson();
        JsonProcessing();
    }

    private void Start()
    {
        
    }

    private void Update()
    {
    }
    private void GetJson()
    {
        _containersList = QAndADataLoad.TwoFourCodeLoad();
        twoFourCodeInCorrectList = QAndADataLoad.TwoFourCodeIncorrectLoad();
    }

    /// <summary>
    /// 先将json序列化，之后存储进字典中，并抽取一定的数据放进其他列表中
    /// </summary>
    private void JsonProcessing()
    {

        // A null load leaves the dictionary empty.
        if (_containersList == null)
        {
            DebugHelper.LogError("24点题目加载为空");
            return;
        }
        
        foreach (var item in _containersList)
        {
            // Each key is a new array, so equal card sets become separate entries and Add never
            // clashes on them.
            int[] key = new[] { Convert.ToInt32(item.twofour[0]), Convert.ToInt32(item.twofour[1]),
                Convert.ToInt32(item.twofour[2]), Convert.ToInt32(item.twofour[3])};
            string value = Convert.ToString(item.twofour[4]);
            twoFourCodeDic.Add(key, value);
        }
    }

}
