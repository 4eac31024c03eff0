/*
 * Picks the terminus question type from the interactables listed in the built rooms: shelfBreak
 * when any room lists at least one shelfBreak item, otherwise light.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RoomMakeService
{
    //根据房间组决定终点房间，如果存在开关则生成开关终点，否则生成答题框终点

    public static QAndAEnum RoomTerminusChoice(List<RoomDef> rooms)
    {
        Dictionary<QAndAEnum, int> choiceNumDic = new Dictionary<QAndAEnum, int>();
        choiceNumDic.Add(QAndAEnum.light, 0);
        choiceNumDic.Add(QAndAEnum.shelfBreak, 0);
        
        //检查开关
        foreach (var room in rooms)
        {
            // A key mapped to null is skipped; every room needs a non-null qAndAIntervalThingDic.
            if (room.qAndAIntervalThingDic.ContainsKey(QAndAEnum.light) &&
                room.qAndAIntervalThingDic[QAndAEnum.light] != null)
            {
                choiceNumDic[QAndAEnum.light] += room.qAndAIntervalThingDic[QAndAEnum.light].Count;
            }
        }

        //检查阴影积木
        foreach (var room in rooms)
        {
            if (room.qAndAIntervalThingDic.ContainsKey(QAndAEnum.shelfBreak) &&
                room.qAndAIntervalThingDic[QAndAEnum.shelfBreak]
                != null)
            {
                choiceNumDic[QAndAEnum.shelfBreak] +=
                    room.qAndAIntervalThingDic[QAndAEnum.shelfBreak].Count;
            }
        }
        
        //如果没有阴影（无足轻重的方块问题），那么就安排开关终点房间，否则安排方块终点房间
        if (choiceNumDic[QAndAEnum.shelfBreak] == 0)
        {
            return QAndAEnum.light;
        }
        else
        {
            return QAndAEnum.shelfBreak;
        }
    }
}
