/*
 * Prepares question rooms and fills them from scene events. On the init event it wraps the rooms
 * in a data handle and hides each question room's question and answers. Multiplication and
 * 24-point rooms are filled at once. Light and shelf-break rooms are filled only when their
 * trigger event arrives, using that handle, so init must come first. Filling picks one answer
 * platform as correct and another as incorrect and broadcasts both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QAndAManager : MonoBehaviour
{
    [Header("24点预设配置")]
    [SerializeField]
    private TwoFourCodeConfig _twoFourCodeConfig;

    [Header("灯光问题配置")]
    [SerializeField]
    private LightQAndAConfig _lightQAndAConfig;
    
    private QAndADataHandle _dataHandle = null;
    
    private TwoFourCode _twoFourCode = null;

    private QAndATextQuestion _textQuestion = null;

    private LightQuestion _lightQuestion = null;

    private ShelfBreakQuestion _shelfBreakQuestion = null;
    private void Awake()
    {
        _twoFourCode = new TwoFourCode();
        _textQuestion = new QAndATextQuestion();
        _lightQuestion = new LightQuestion();
        _shelfBreakQuestion = new ShelfBreakQuestion();
        QAndASubScribe();
    }
    private void OnDestroy()
    {
        QAndARemoveHander();
    }

    private void QAndASubScribe()
    {
        EventManager.QAndAInitSetting.Subscribe(QAndAInitSetting);
        // Both handlers receive every trigger event; each returns early unless the room has its
        // own question kind.
        EventManager.QAndAQuestionTrigger.Subscribe(LightQuestionTrigger);
        EventManager.QAndAQuestionTrigger.Subscribe(ShelfBreakTrigger);
    }

    public void QAndARemoveHander()
    {
        EventManager.QAndAInitSetting.RemoveEventHandler(QAndAInitSetting);
        EventManager.QAndAQuestionTrigger.RemoveEventHandler(LightQuestionTrigger);
        EventManager.QAndAQuestionTrigger.RemoveEventHandler(ShelfBreakTrigger);
    }


    private void QAndAInitSetting(List<RoomDef> rooms)
    {
        _dataHandle = new QAndADataHandle(rooms);

        foreach (RoomDef r in _dataHandle.QAndARoomGet())
        {
            r.question.gameObject.SetActive(false);
            foreach (KeyValuePair<GameObject, GameObject> q in r.qAndADic)
            {
                q.Value.gameObject.SetActive(false);
            }
            if (r.qAndA == QAndAEnum.text)
            {
                _textQuestion.Refresh();
                var def = _textQuestion.QuestionGet(1, 1);
                QuestionDefMake(def, r, QAndAEnum.twoFourCode);
                continue;
            }
            if (r.qAndA == QAndAEnum.twoFourCode)
            {
                TwoFourCodeInitSetting(r);
                continue;
            }
            continue;
        }
        
    }


    private void TwoFourCodeInitSetting(RoomDef r)
    {
        _twoFourCode.Refresh();
        QuestionDef def = _twoFourCode.GetQuestion(1, 1);
        QuestionDefMake(def, r, QAndAEnum.twoFourCode);
        List<GameObject> pokers = new List<GameObject>();
        Vector3 offset = new Vector3(0, 0, 0);
        foreach (int i in def.config)
        {
            // Card values in config are 1-based, so value 1 takes the first prefab in Poker.
            GameObject g = Instantiate(_twoFourCodeConfig.Poker[i - 1]);
            g.transform.position = new Vector3(0, 0, 0) + offset;
            pokers.Add(g);
            offset += new Vector3(1, 0, 0);
            // With worldPositionStays false, the offset set above becomes the local position, so
            // the cards sit at x = 0, 1, 2 and so on under the parent.
            g.transform.SetParent(r.questionTrans, false);
        }
        
        // The cards stay hidden until QAndATrigger activates questionTrans on the player's first
        // entry.
        r.questionTrans.gameObject.SetActive(false);
    }

    private void LightQuestionTrigger(RoomDef r, GameObject trigger)
    {
        if (r.qAndA != QAndAEnum.light)
        {
            return;
        }

        // Integer Random.Range excludes 299, so the draw is 1 to 298. Dividing by 100 gives 0
        // (1-99), 1 (100-199) or 2 (200-298).
        int num = Random.Range(1, 299) / 100;
        LightQAndAEnum e = LightQAndAEnum.bright;
        if (num == 0)
        {
            e = LightQAndAEnum.bright;
        }
        else if (num == 1)
        {
            e = LightQAndAEnum.noBright;
        }
        else if(num == 2)
        {
            e = LightQAndAEnum.allLight;
        }
        else
        {
            DebugHelper.LogError("随机数错误，只提问亮灯数量");
        }
        QuestionDef def = _lightQuestion.GetQuestion(1, 1, _dataHandle, e);
        // The config must hold a sprite for the drawn kind, because light questions show that
        // sprite instead of text.
        def.questionSprite = _lightQAndAConfig.dic[e];
        QuestionDefMake(def, r, QAndAEnum.light);
    }

    private void ShelfBreakTrigger(RoomDef r, GameObject trigger)
    {
        if (r.qAndA != QAndAEnum.shelfBreak)
        {
            return;
        }

        QuestionDef def = _shelfBreakQuestion.GetQuestion(1, 1, _dataHandle);
        QuestionDefMake(def, r, QAndAEnum.shelfBreak);
    }
    
    

    private void QuestionDefMake(QuestionDef q, RoomDef room, QAndAEnum e)
    {
        if (e == QAndAEnum.light)
        {
            room.question.GetComponent<Image>().sprite = q.questionSprite;
        }
        else
        {
            room.question.GetComponent<TextMeshPro>().text = q.question;
        }
        // At least two answer platforms are needed, since the incorrect index is 1 whenever the
        // correct one is 0.
        int num = room.qAndADic.Count;

        List<GameObject> plat = new List<GameObject>();
        foreach (KeyValuePair <GameObject, GameObject> pair in room.qAndADic)
        {
            plat.Add(pair.Key);
        }
        // Picks an index from 0 to num-1. With 2 platforms, 0 to 199 divided by 100 gives 0 or 1.
        int correctPlatNum = Random.Range(0, num * 100) / 100;
        int inCorrectNum = 0;
        EventManager.QAndACorrectSetting.BroadcastEvent(plat[correctPlatNum]);
        DebugHelper.Log("正确平台" + plat[correctPlatNum].name);
        room.qAndADic[plat[correctPlatNum]].GetComponent<TextMeshPro>().text = q.correctAnswer[0];
        
        // The incorrect platform is the first one unless that one is correct, in which case it is
        // the second. Only the first correct answer and the first incorrect answer are shown.
        if (correctPlatNum == 0)
        {
            inCorrectNum = 1;
        }
        else
        {
            inCorrectNum = 0;
        }
        EventManager.QAndAInCorrectSetting.BroadcastEvent(plat[inCorrectNum]);
        DebugHelper.Log("错误平台" + plat[inCorrectNum].name);
        room.qAndADic[plat[inCorrectNum]].GetComponent<TextMeshPro>().text = q.inCorrectAnswer[0];
    }
}
