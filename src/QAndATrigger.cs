/*
 * Shows a room's question the first time the player enters its question trigger. It listens on the
 * RoomDef of the same object and broadcasts the question trigger event so handlers can fill the
 * question. It then activates the question, each answer, and the card holder if one is present.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QAndATrigger : MonoBehaviour
{
    private readonly TriggerDetection _detection = null;

    private RoomDef _roomDef = null;

    private bool isFirstTrigger = true;
    // Start is called before the first frame update
    void Start()
    {
        _roomDef = GetComponent<RoomDef>();
        _roomDef.qAndATrigger.TriggerEnterDetection += QAndATriggerQuestion;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void QAndATriggerQuestion(TagEnum tag)
    {
        if (tag == TagEnum.player && isFirstTrigger == true)
        {
            // The broadcast comes before activation so the content is already set when the objects
            // appear.
            EventManager.QAndAQuestionTrigger.BroadcastEvent(_roomDef, this.gameObject);

            DebugHelper.Log("显示题目");
            _roomDef.question.gameObject.SetActive(true);
            foreach (KeyValuePair<GameObject, GameObject> pair in _roomDef.qAndADic)
            {
                pair.Value.SetActive(true);
                StartCoroutine(ShowQuestion(pair.Value));
            }
            if(_roomDef.questionTrans != null)
            {
                _roomDef.questionTrans.gameObject.SetActive(true);
            }
            
            // Cleared after the first player entry, so later entries do nothing.
            isFirstTrigger = false;
        }
    }

    private IEnumerator ShowQuestion(GameObject answer)
    {
        answer.SetActive(true);
        yield return new WaitForSeconds(0.1f);
    }
}
