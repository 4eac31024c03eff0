/*
 * Reads and writes PlayerPrefs entries whose key is looked up from PlayerPrefsType by the
 * SceneEnum value, choosing the int, string or float PlayerPrefs call from the type argument.
 */
using UnityEngine;

public static class SceneDataService<T> 
{
    /// <summary>
    /// 数据获得集中处理
    /// </summary>
    public static T SceneDataGet(SceneEnum e)
    {
        T result;
        result = default(T);

        // Types are matched by their short Name, such as Int32 or Single; any other T returns
        // default(T), and SceneDataSet writes nothing for it.
        if (typeof(T).Name == typeof(int).Name)
        {
            // Boxing through object lets the int be cast to T; a missing key yields PlayerPrefs'
            // own default of 0.
            result = (T)(object)PlayerPrefs.GetInt(Singleton<PlayerPrefsType>.instance.PlayerPrefsDictionary[(int)e]);
        }
        else if (typeof(T).Name == typeof(string).Name)
        {
            result = (T)(object)PlayerPrefs.GetString(Singleton<PlayerPrefsType>.instance.PlayerPrefsDictionary[(int)e],"");
        }
        else if (typeof(T).Name == typeof(float).Name)
        {
            result = (T)(object)PlayerPrefs.GetFloat(Singleton<PlayerPrefsType>.instance.PlayerPrefsDictionary[(int)e]);
        }
        return result;
    }

    /// <summary>
    /// 数据存储集中处理
    /// </summary>
    public static void SceneDataSet(SceneEnum e, T value)
    {
        if (typeof(T).Name == typeof(int).Name)
        {
            PlayerPrefs.SetInt(Singleton<PlayerPrefsType>.instance.PlayerPrefsDictionary[(int)e],(int)(object)value);
        }
        else if (typeof(T).Name == typeof(string).Name)
        {
            PlayerPrefs.SetString(Singleton<PlayerPrefsType>.instance.PlayerPrefsDictionary[(int)e],(string)(object)value);
        }
        else if (typeof(T).Name == typeof(float).Name)
        {
            PlayerPrefs.SetFloat(Singleton<PlayerPrefsType>.instance.PlayerPrefsDictionary[(int)e],(float)(object)value);
        }
    }
}
