/*
 * Component on each room prefab holding the anchors and question setup that the factory and
 * question code read. RoomFactory places the next room at EndPointPos and returns spawnPoint of
 * the first room, and RoomMakeService counts qAndAIntervalThingDic entries to pick the terminus.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomDef : MonoBehaviour
{
    //房间起始点
    public Transform startPoint;

    //房间结束点
    public Transform endPoint;

    //玩家生成点
    public Transform spawnPoint;

    //玩家结束点
    public Transform finishPos;

    //保留方块
    public Transform[] savePoints;

    //当前角色重生点
    private Transform checkpoint;

    public Vector3 EndPointPos => endPoint.position;

    //房间是否可以被生成进入，生成模式：单人开发，完整游戏
    public bool canBeSpawnRoom;

    public bool canBeLastRoom;

    [Header("关卡安全点，用于原地复活，顺序从左到右")] public List<Transform> safePoint;

    //房间难度值，由于出题必须遵循先简单后难的原则，故设计房间等级区分房间的难度，等级代表难度
    [Header("房间难度(1 to 10)")] public int roomDifficultValue;

    [Header("是否包含答题系统")] public bool isQAndA;
    [Header("题目类型")] public QAndAEnum qAndA;

    [Header("题目")] 
    public GameObject question;

    [Header("如果存在题目物体，物体的位置")] public Transform questionTrans;


    [Header("答题触发器")] public TriggerDetection qAndATrigger;
    
    //根据游戏模式存放题目集合
    [Header("该房间拥有的答案平台(平台：答案TextMeshPro)")]
    public GameObjectGameObjectDictionary qAndADic;

    [Header("该房间与答案相关的场景交互物")]
    public QAndAEnumListGameObjectDictionary qAndAIntervalThingDic;

    /// <summary>
    /// Draws only in the editor: a red line from start to end, and a green wire sphere at each safe
    /// point with radius 0.15, shifted 0.08 toward negative z. startPoint, endPoint and safePoint
    /// must be assigned.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(startPoint.position, endPoint.position);

        foreach (var point in safePoint)
        {
            Gizmos.color = new Color(0, 1, 0, 150);
            Gizmos.DrawWireSphere(point.position + new Vector3(0, 0, -0.08f), 0.15f);
        }
    }
}
