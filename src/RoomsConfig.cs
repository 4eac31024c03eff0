/*
 * Asset listing room prefabs by role and the gap between rooms, read by RoomFactory.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "_RoomsConfig", menuName = "创建房间配置")]
public class RoomsConfig : ScriptableObject
{
    //创建房间的配置
    [Header("中间缓冲房间列表")] public List<RoomDef> bufferRoomDefs;
    [Header("简单房间列表")] public List<RoomDef> simpleRoomDefs;

    [Header("房间列表")] public List<RoomDef> roomDefs;

    [Header("终点房间列表")] public List<RoomDef> terminusRoomDef;

    [Header("挑战模式和对应的房间列表")] public ChallengeLevelEnumListRoomDefDictionary challengeRoomDef;

    /// <summary>
    /// Added twice on x after each room in the chain.
    /// </summary>
    [Header("子房间之间的距离")] public float roomDistance;
}
