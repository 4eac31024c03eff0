/*
 * Loads the 24-point answer and wrong-answer tables from text assets under Resources. Each line of
 * an asset is parsed as one JSON object and added in order. A missing asset logs an error and
 * yields an empty list.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class QAndADataLoad
{
    private const string head = "Assets/Resources/";
    private const string twoFourCode = "QAndAQuestion/TwoFourCode";

    private const string twoFourCodeInCorrect = "QAndAQuestion/TwoFourCodeIncorrect";

    private const string extension = ".bytes";
    public static List<TwoFourCodeContainer> TwoFourCodeLoad()
    {
        
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        TextAsset textAsset = Resources.Load<TextAsset>(twoFourCode);
        if (null == textAsset)
        {
            DebugHelper.LogError("加载24点答案数据错误");
            return new List<TwoFourCodeContainer>();
        }
        
        using (MemoryStream memoryStream =new MemoryStream(textAsset.bytes))
        {
            List<TwoFourCodeContainer> temp = new List<TwoFourCodeContainer>();
            using (StreamReader stream =new StreamReader(memoryStream))//可以直接读入string的方法
            {
                string jsonStr;
                // ReadLine returns null only at the end of the data, which ends the loop.
                while ((jsonStr = stream.ReadLine()) != null)
                {
                    temp.Add(JsonConvert.DeserializeObject<TwoFourCodeContainer>(jsonStr));
                }
            }
            return temp;

        }
    }

    public static List<TwoFourCodeInCorrectContainer> TwoFourCodeIncorrectLoad()
    {
        
        // Same steps as TwoFourCodeLoad, for the wrong-answer table.
        TextAsset textAsset = Resources.Load<TextAsset>(twoFourCodeInCorrect);
        if (null == textAsset)
        {
            DebugHelper.LogError("加载24点答案数据错误");
            return new List<TwoFourCodeInCorrectContainer>();
        }
        
        using (MemoryStream memoryStream =new MemoryStream(textAsset.bytes))
        {
            List<TwoFourCodeInCorrectContainer> temp = new List<TwoFourCodeInCorrectContainer>();
            using (StreamReader stream =new StreamReader(memoryStream))//可以直接读入string的方法
            {
                string jsonStr;
                while ((jsonStr = stream.ReadLine()) != null)
                {
                    temp.Add(JsonConvert.DeserializeObject<TwoFourCodeInCorrectContainer>(jsonStr));
                }
                return temp;
            }
        }
    }
}
