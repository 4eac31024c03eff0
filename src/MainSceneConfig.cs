/*
 * Asset mapping each main UI screen value to a room definition.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "mainSceneConfig", menuName = "创建主界面配置")]
public class MainSceneConfig : ScriptableObject
{
    [Header("主界面房间对应")]
    public MainSceneEnumManualRoomDefDictionary dic;
}
