/*
 * Counts question-related scene objects across a list of room definitions. Setup counts come from
 * list sizes and live counts from object state. Any kind other than light or shelf break logs a
 * warning and returns -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class QAndADataHandle
{
    /// <summary>
    /// Every room passed in, stored by reference, so later changes to the caller's list show here.
    /// </summary>
    private List<RoomDef> rooms = null;
    /// <summary>
    /// Only rooms with isQAndA set, in input order; QAndARoomGet returns it.
    /// </summary>
    private List<RoomDef> qAndARoomDef = null;
    
    public QAndADataHandle(List<RoomDef> def)
    {
        qAndARoomDef = new List<RoomDef>();
        rooms = def;
        foreach (RoomDef r in def)
        {
            if (r.isQAndA)
            {
                qAndARoomDef.Add(r);
            }
        }
    }
    
    /// <summary>
    /// Counts every entry in each room's list for the kind, active or not, which gives the number
    /// placed at setup. Example: rooms with 3 and 2 lights give 5. A room missing the key or
    /// holding a null list adds nothing.
    /// </summary>
    public int InitQAndADataGet(QAndAEnum e)
    {
        int value = 0;
        if (e == QAndAEnum.light)
        {
            foreach (RoomDef r in rooms)
            {
                if (r.qAndAIntervalThingDic.ContainsKey(QAndAEnum.light))
                {
                    if (r.qAndAIntervalThingDic[QAndAEnum.light] != null)
                    {
                        value += r.qAndAIntervalThingDic[QAndAEnum.light].Count;
                    }
                }
            }
        }
        else if (e == QAndAEnum.shelfBreak)
        {
            foreach (RoomDef r in rooms)
            {
                if (r.qAndAIntervalThingDic.ContainsKey(QAndAEnum.shelfBreak))
                {
                    if (r.qAndAIntervalThingDic[QAndAEnum.shelfBreak] != null)
                    {
                        value += r.qAndAIntervalThingDic[QAndAEnum.shelfBreak].Count;
                    }
                }
            }
        }
        else
        {
            DebugHelper.LogWarning("题目类型" + e.ToString() + "没有实时场景物体数据需求");
            return -1;
        }

        return value;
    }

    public int QAndADataGet(QAndAEnum e)
    {
        int value = 0;
        if (e == QAndAEnum.light)
        {
            foreach (RoomDef r in rooms)
            {
                if (r.qAndAIntervalThingDic.ContainsKey(QAndAEnum.light))
                {
                    if (r.qAndAIntervalThingDic[QAndAEnum.light] != null)
                    {
                        foreach (GameObject obj in r.qAndAIntervalThingDic[QAndAEnum.light])
                        {
                            // A light counts as lit only when active in the hierarchy, so a light
                            // under an inactive parent counts as off.
                            if (obj.activeInHierarchy == true)
                            {
                                value++;
                            }    
                        }
                    }
                }
            }
        }
        else if (e == QAndAEnum.shelfBreak)
        {
            foreach (RoomDef r in rooms)
            {
                if (r.qAndAIntervalThingDic.ContainsKey(QAndAEnum.shelfBreak))
                {
                    if (r.qAndAIntervalThingDic[QAndAEnum.shelfBreak] != null)
                    {
                        foreach (GameObject obj in r.qAndAIntervalThingDic[QAndAEnum.shelfBreak])
                        {
                            // A destroyed Unity object compares equal to null, so this counts
                            // shelves destroyed since setup. Example: 4 shelves with one destroyed
                            // gives 1 here and 4 from InitQAndADataGet.
                            if (obj == null)
                            {
                                value++;
                            }
                            
                        }
                    }
                }
            }
        }
        else
        {
            DebugHelper.LogWarning("题目类型" + e.ToString() + "没有实时场景物体数据需求");
            return -1;
        }

        return value;
    }

    public List<RoomDef> QAndARoomGet()
    {
        return qAndARoomDef;
    }
}
