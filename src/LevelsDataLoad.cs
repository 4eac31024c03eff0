/*
 * Saves and loads level room lists as text with one JSON object per line, one LevelContainer each.
 * Save writes to a path under Assets/Resources, and Load reads the same name through
 * Resources.Load, so only the random and normal level files round-trip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;


/// <summary>
/// Serializable so JsonUtility writes roomsIndexes as a JSON array field.
/// </summary>
[System.Serializable]
public class LevelContainer
{
    public int[] roomsIndexes;

    public LevelContainer(int[] roomsIndexes)
    {
        this.roomsIndexes = roomsIndexes;
    }
}

public class LevelsDataLoad
{
    private const string head = "Assets/Resources/";
    private const string randomLevelName = "Levels/RandomLevels";
    private const string normalLevelName = "Levels/NormalLevels";
    private const string terminusRoomName = "Levels/TerminusRoom";

    private const string extension = ".json";

    /// <summary>
    /// File.CreateText resolves the path against the working directory, e.g.
    /// Assets/Resources/Levels/NormalLevels.json, and an empty list leaves an empty file.
    /// </summary>
    public static void Save(List<LevelContainer> levels, SceneEnum type)
    {
        StreamWriter writer;
        if (type == SceneEnum.randomLevelScene)
        {
            //写入文件，有则覆盖
            writer = File.CreateText(head + randomLevelName + extension);
        }
        else if (type == SceneEnum.normalLevelScene)
        {
            //写入文件，有则覆盖
            writer = File.CreateText(head + normalLevelName + extension);
        }
        else
        {
            DebugHelper.LogError("LevelsDataLoad.cs保存数据文件失败！");
            writer = null;
        }

        try
        {
            levels.ForEach(delegate(LevelContainer level)
                {
                    writer.WriteLine(JsonUtility.ToJson(level));
                }
            );
        }
        finally
        {
            if (writer != null)
                writer.Dispose();
        }
    }
    
    /// <summary>
    /// Resources.Load takes the path under Resources without extension. An unsupported type or a
    /// missing asset gives an empty list, not null.
    /// </summary>
    public  static List<LevelContainer> Load(SceneEnum type)
    {
        TextAsset txtAsset;
        if (type == SceneEnum.normalLevelScene)
        {
            txtAsset = Resources.Load<TextAsset>(normalLevelName);
        }
        else if(type == SceneEnum.randomLevelScene)
        {
            txtAsset = Resources.Load<TextAsset>(randomLevelName);
        }
        else
        {
            DebugHelper.LogError("LevelDataLoad.cs读取关卡.json文件失败！");
            txtAsset = null;
        }

        if (null == txtAsset)
        {
            return new List<LevelContainer>();
        }
        
        //转为流文件一行一行读，转为jsonObject
        using (MemoryStream stream = new MemoryStream(txtAsset.bytes))
        {
            List<LevelContainer> levels = new List<LevelContainer>();
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                // Each line is parsed on its own, so the file must keep one object per line as
                // Save writes it.
                while ((line = reader.ReadLine()) != null)
                {
                    levels.Add(JsonUtility.FromJson<LevelContainer>(line));
                }
            }
            return levels;
        }
    }
}
