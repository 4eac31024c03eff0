/*
 * Randomly slides drawers out and back in. Every 30th frame one board from boardList is picked at
 * random, and if dic marks it idle, a coroutine runs its out-and-back cycle. dic holds each
 * board's busy flag; it is built in Start from boardList, so a duplicate list entry makes
 * Dictionary.Add throw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CupBoard01Setting : MonoBehaviour
{
    [Header("伸缩柜子列表")]
    [SerializeField]
    private List<GameObject> boardList;

    [Header("伸出/缩入时间")]
    [SerializeField]
    private float moveTime;

    [Header("伸出距离")]
    [SerializeField]
    private float length;

    [Header("内部停留时间")]
    [SerializeField]
    private float insideStopTime;

    [Header("外部停留时间")]
    [SerializeField]
    private float outStopTime;

    [Header("同时处在移动的数量")]
    [SerializeField]
    private int moveNum;

    Dictionary<GameObject, bool> dic;

    private void Start()
    {
        dic = new Dictionary<GameObject, bool>();
        foreach (GameObject temp in boardList)
        {
            dic.Add(temp, false);
        }
    }

    private void Update()
    {
        if (Time.frameCount % 30 == 0)
        {
            // The upper bound of the int Random.Range is exclusive, so any index in the list can
            // be drawn.
            int cub = Random.Range(0, dic.Count);
            if (dic[boardList[cub]] == false)
            {
                StartCoroutine(Move(boardList[cub]));
                dic[boardList[cub]] = true;
            }
        }
    }

    IEnumerator Move(GameObject obj)
    {
        obj.transform.DOLocalMoveZ(-length, moveTime);
        // The tween runs in the background, so the wait includes moveTime: with moveTime 1 and
        // outStopTime 2, retraction starts 3 seconds after extension begins.
        yield return new WaitForSeconds(outStopTime + moveTime);
        obj.transform.DOLocalMoveZ(0, moveTime);
        yield return new WaitForSeconds(insideStopTime + moveTime);
        // Cleared only after the inside pause, so the same board cannot be picked again mid-cycle.
        dic[obj] = false;
    }
}
