/*
 * Builds a chain of room instances left to right and tears it down. Awake loads per-scene progress
 * and level data and makes three inactive empty-room clones. Each RoomsMake overload picks an
 * index array and a room list, and RoomsMakeInner places an empty room, the indexed rooms and a
 * terminus room, broadcasts the room list and returns the spawn point. Built rooms pile up in
 * rooms until RoomHide destroys them, so RoomHide must run between builds.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

//工厂处理类
public class RoomFactory : MonoBehaviour
{
    [Header("房间配置")] [SerializeField] private RoomsConfig roomsConfig;

    [Header("前后的空房间")] [SerializeField] RoomDef emptyRoom;
    
    private List<RoomDef> rooms;
    private static Vector3 beginPos = new Vector3(-2f, 0f, 0f);

    private GameObject firstEmptyRoom;
    private GameObject lastEmptyRoom;
    private GameObject lastEmptyRoom_2;
    private Dictionary<SceneEnum, List<LevelContainer>> levelList;
    /// <summary>
    /// Saved level number per scene, refreshed from SceneDataService on each RoomsMake(SceneEnum,
    /// mode) call.
    /// </summary>
    private Dictionary<SceneEnum, int> currentLevel;

    /// <summary>
    /// RoomCreate must run after the collections are created, since DataLoad fills them.
    /// </summary>
    private void Awake()
    {
        rooms = new List<RoomDef>();
        levelList = new Dictionary<SceneEnum, List<LevelContainer>>();
        currentLevel = new Dictionary<SceneEnum, int>();
        RoomCreate();
    }


    private void RoomCreate()
    {
        // With no room defs, DataLoad is skipped, leaving levelList empty and the empty-room
        // clones null, so nothing can be built.
        if (roomsConfig.roomDefs.Count == 0)
        {
            DebugHelper.LogWarning("RoomFactory创建房间时，传入的房间配置不存在！");
            return;
        }

        DataLoad();
    }

    private void DataLoad()
    {
        // Every SceneEnum value gets a key, seeded with its saved level number.
        foreach (SceneEnum type in Enum.GetValues(typeof(SceneEnum)))
        {
            currentLevel.Add(type, 0);
            currentLevel[type] = SceneDataService<int>.SceneDataGet(type);
        }

        levelList[SceneEnum.normalLevelScene] = LevelsDataLoad.Load(SceneEnum.normalLevelScene);
        DebugHelper.LogWarning("当前答题模式和闯关模式通用一份关卡数据");
        // Only these two scenes have level lists; RoomsMake with any other SceneEnum hits a
        // missing dictionary key.
        levelList[SceneEnum.qAndALevelScene] = LevelsDataLoad.Load(SceneEnum.normalLevelScene);

        // Three clones reused by every build, hidden until placed.
        firstEmptyRoom = Instantiate(emptyRoom.gameObject);
        lastEmptyRoom = Instantiate(emptyRoom.gameObject);
        lastEmptyRoom_2 = Instantiate(emptyRoom.gameObject);
        firstEmptyRoom.SetActive(false);
        lastEmptyRoom.SetActive(false);
        lastEmptyRoom_2.SetActive(false);
    }

    //房间生成的内在具体实现
    private Vector3 RoomsMakeInner(int[] index, RoomMakeMode mode, List<RoomDef> indexRoomDefs)
    {
        // Chain trace: the first empty room sits at beginPos and the next room goes at its
        // endPoint. After each room, the cursor moves to that room's endPoint plus roomDistance
        // twice on x, so with roomDistance 0.5 a room ending at x=10 puts the next one at x=11.
        Vector3 currentRoomEndPos = beginPos;
        firstEmptyRoom.transform.position = currentRoomEndPos;
        currentRoomEndPos = firstEmptyRoom.GetComponent<RoomDef>().endPoint.position;
        firstEmptyRoom.SetActive(true);


        foreach (var srcIndex in index)
        {
            // srcIndex must be a valid index into indexRoomDefs; each instance is recorded in
            // rooms for RoomHide and the terminus choice.
            RoomDef roomDef = Instantiate(indexRoomDefs[srcIndex]);
            rooms.Add(roomDef);
            roomDef.gameObject.transform.position = currentRoomEndPos;
            roomDef.gameObject.SetActive(true);
            currentRoomEndPos = roomDef.EndPointPos;
            currentRoomEndPos += new Vector3(roomsConfig.roomDistance, 0, 0);
            currentRoomEndPos += new Vector3(roomsConfig.roomDistance, 0, 0);
        }

        // simple and normal use terminus entry 0, twoFourCode entry 2, and qAndA entry 3 or 4, so
        // qAndA needs at least five terminus entries.
        RoomDef TerminusRoom;
        //根据模式生成特殊固定房间
        if (mode == RoomMakeMode.simple)
        {
            DebugHelper.Log("简单关卡房间生产");
            TerminusRoom = Instantiate(roomsConfig.terminusRoomDef[0]);
        }
        else if (mode == RoomMakeMode.normal)
        {
            DebugHelper.Log("普通关卡房间生产");
            TerminusRoom = Instantiate(roomsConfig.terminusRoomDef[0]);
        }
        else if (mode == RoomMakeMode.twoFourCode)
        {
            DebugHelper.Log("生产带24点房间");
            TerminusRoom = Instantiate(roomsConfig.terminusRoomDef[2]);
        }
        else if (mode == RoomMakeMode.qAndA)
        {
            DebugHelper.Log("生产交互题目房间");
            //在瓶子稳定之后随机选取终点房间生成
            QAndAEnum Ending =  RoomMakeService.RoomTerminusChoice(rooms);
            switch (Ending)
            {
                case QAndAEnum.light:
                    TerminusRoom = Instantiate(roomsConfig.terminusRoomDef[3]);
                    break;
                case QAndAEnum.shelfBreak:
                    TerminusRoom = Instantiate(roomsConfig.terminusRoomDef[4]);
                    break;
                default: 
                    TerminusRoom = Instantiate(roomsConfig.terminusRoomDef[0]);
                    DebugHelper.LogError("场景交互答题不存在该问题");
                    break;
            }
        }
        else
        {
            TerminusRoom = null;
            DebugHelper.LogError("不存在该房间生产方式");
        }

        
        //生成终点房间
        rooms.Add(TerminusRoom);
        TerminusRoom.gameObject.transform.position = currentRoomEndPos;
        TerminusRoom.gameObject.SetActive(true);

        // The room list is broadcast with the terminus already in it, and lastEmptyRoom_2 closes
        // the chain at the terminus end.
        currentRoomEndPos = TerminusRoom.EndPointPos;
        
        //通知目前的答题点数量的当前剩余
        EventManager.QAndAInitSetting.BroadcastEvent(rooms);
        
        
        // 归位空房间
        lastEmptyRoom_2.transform.position = currentRoomEndPos;
        lastEmptyRoom_2.SetActive(true);

        // Empty rooms are not in rooms, so rooms[0] is the first indexed room; with an empty index
        // array it is the terminus.
        return rooms[0].spawnPoint.position + new Vector3(0, 0.3f, 0);
    }

    private RoomDef bufferRoomMake()
    {
        int length = roomsConfig.bufferRoomDefs.Count;
        return Instantiate(roomsConfig.bufferRoomDefs[UnityEngine.Random.Range(0, length - 1)]);
    }


    /// <summary>
    /// Walks the list from the end while removing; Destroy takes effect after the current frame's
    /// update. With no rooms, only the empty rooms are hidden.
    /// </summary>
    public void RoomHide()
    {
        //遍历当前场景中的房间，并全部删除
        if (rooms.Count > 0)
        {
            for (int i = rooms.Count - 1; i >= 0; i--)
            {
                RoomDef room = rooms[i];
                rooms.Remove(room);
                Destroy(room.gameObject);
            }
        }
        
        firstEmptyRoom.SetActive(false);
        lastEmptyRoom.SetActive(false);
        lastEmptyRoom_2.SetActive(false);
    }
    
    /// <summary>
    /// Rebuilds from the saved level: if it is past the list, e.g. saved 3 with 3 levels, level 0
    /// is used and saved. Both mode branches use roomDefs, so mode only changes the terminus.
    /// </summary>
    public Vector3 RoomsMake(SceneEnum e, RoomMakeMode mode)
    {
        //获得关卡
        currentLevel[e] = SceneDataService<int>.SceneDataGet(e);
        if (levelList[e].Count <= currentLevel[e])
        {
            DebugHelper.LogError("超出关卡数量，临时设置直接重新从第0关开始");
            currentLevel[e] = 0;
            SceneDataService<int>.SceneDataSet(e, 0);
        }

        int[] srcIndexOfLevel = levelList[e][currentLevel[e]].roomsIndexes;
        DebugHelper.Log("currentLevel:" + currentLevel[e]);
        Vector3 startPos;
        //不同关卡生产出不同的房间结构
        if (mode == RoomMakeMode.simple)
        {
            //生成1房间
            startPos = RoomsMakeInner(srcIndexOfLevel, mode, roomsConfig.roomDefs);
        }
        else
        {
            //房间定义为房间组，房间难度和房间定义相关
            startPos = RoomsMakeInner(srcIndexOfLevel, mode, roomsConfig.roomDefs);
        }

        return startPos;
    }


    /// <summary>
    /// Builds from caller indices; challengeRoom always uses the lotShelfBreak list, and any other
    /// roomMode logs and returns the origin without building.
    /// </summary>
    public Vector3 RoomsMake(int[] srcIndexOfLevel, RoomMakeMode mode, RoomDefsEnum roomMode)
    {
        Vector3 startPos;
        //房间定义为房间组，房间难度和房间定义相关
        if (roomMode == RoomDefsEnum.singleRoom || roomMode == RoomDefsEnum.normalRoom)
        {
            startPos = RoomsMakeInner(srcIndexOfLevel, mode, roomsConfig.roomDefs);
        }
        else if (roomMode == RoomDefsEnum.challengeRoom)
        {
            startPos = RoomsMakeInner(srcIndexOfLevel, mode, roomsConfig.challengeRoomDef[ChallengeLevelEnum.lotShelfBreak]);
        }
        else
        {
            DebugHelper.LogError($"不存在房间定义类型{roomMode}");
            startPos = new Vector3(0, 0, 0);
        }
        return startPos;
    }

    /// <summary>
    /// Builds a given level number; one past the list, e.g. 5 with 5 levels, gives level 0 and also
    /// resets the saved progress to 0.
    /// </summary>
    public Vector3 RoomsMake(SceneEnum e, int num, RoomMakeMode mode)
    {
        //设置关卡数
        if (levelList[e].Count <= num)
        {
            DebugHelper.LogError("超出关卡数量，临时设置重新从第0关开始");
            num = 0;
            SceneDataService<int>.SceneDataSet(e, 0);
        }

        int[] srcIndexOfLevel = levelList[e][num].roomsIndexes;
        Vector3 startPos;
        //不同关卡生产出不同的房间结构
        if (mode == RoomMakeMode.simple)
        {
            //生成1房间
            startPos = RoomsMakeInner(srcIndexOfLevel, mode, roomsConfig.roomDefs);
        }
        else
        {
            //房间定义为房间组，房间难度和房间定义相关
            startPos = RoomsMakeInner(srcIndexOfLevel, mode, roomsConfig.roomDefs);
        }

        return startPos;
    }

    //工厂通用方法，根据所需生产的模型放进factory中，直接返回实例化物体
    public GameObject GameObjectMake(GameObject prefab)
    {
        return Instantiate(prefab);
    }

    //工厂通用方法，根据所需销毁的模型放进factory中，销毁物体
    public void GameObjectDestroy(GameObject obj)
    {
        Destroy(obj);
    }

    //保留方法，允许编辑器当前关卡开始位置，并获取当前单个房间的序号
    public int SingleRoomNumber()
    {
        return roomsConfig.roomDefs.Count;
    }
}
