/*
 * Sets up a counting question when the player first lands on a tracked platform. It counts the
 * active lights, shows the answer UI, writes the true count on one of two randomly chosen
 * platforms, and writes a different, wrong count on the other. The correct platform gets the
 * finish tag and the other gets the ground tag, which the bottle component treats as level success
 * and level failure.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GreenHandSceneAnswerText : MonoBehaviour
{
    string finishTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.finish];
    string failTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.ground];
    [Header("灯光列表")]
    [SerializeField]
    private List<GameObject> lightList;
    [Header("进行统计的平台触发检测器")]
    [SerializeField]
    private TriggerDetection _detection;
    private int activeLightNum;

    [Header("UI物体")]
    [SerializeField]
    private GameObject answerUI;
    [Header("用于测试的UI文字")]
    private Text _text;
    [Header("平台1对应的答案提示")]
    [SerializeField]
    private TextMeshPro answerText1;
    [Header("平台2对应的答案提示")]
    [SerializeField]
    private TextMeshPro answerText2;
    [Header("平台1")]
    [SerializeField]
    private GameObject finishPlat1;
    [Header("平台2")]
    [SerializeField]
    private GameObject finishPlat2;
    /// <summary>
    /// Set on the first player entry and never cleared here, so the question is built only once per
    /// component instance.
    /// </summary>
    private bool isShow;
    #region start-update

    // Start
    void Start()
    {
        answerUI.SetActive(false);
        activeLightNum = 0;
        _detection.TriggerEnterDetection += BeginQuestion;
    }
    // enable
    void OnEnable()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    /// <summary>
    /// 拉出统计数据
    /// </summary>
    void BeginQuestion(TagEnum tag)
    {
        activeLightNum = 0;
        if (tag == TagEnum.player && !isShow)
        {
            isShow = true;
            DebugHelper.Log("进入统计平台");
            foreach (GameObject item in lightList)
            {
                if (item.active)
                    activeLightNum++;
            }
            DebugHelper.Log("当前开启的灯光数量：" + activeLightNum);
            answerUI.SetActive(true);
            // Range(0,200) yields 0 to 199, so integer division gives 0 for 0–99 and 1 for
            // 100–199, an even pick between the two platforms.
            int correctPlatNum = Random.Range(0, 200) / 100;
            // The wrong answer is drawn from 0 to Count + 1 and rerolled until it differs from the
            // real count.
            int inCorrectAnswer = Random.Range(0, lightList.Count + 2);
            // With Count 3, draws come from 0 to 4; the range always holds at least two values, so
            // the loop eventually finds one that differs from the real count.
            while (inCorrectAnswer == activeLightNum)
                inCorrectAnswer = Random.Range(0, lightList.Count + 2);
            if (correctPlatNum == 0)
            {
                DebugHelper.Log("第一个平台为正确平台");
                answerText1.text = activeLightNum + "";
                finishPlat1.tag = finishTag;
                answerText2.text = inCorrectAnswer + "";
                finishPlat2.tag = failTag;
            }
            else
            {
                DebugHelper.Log("第二个平台为正确平台");
                answerText2.text = activeLightNum + "";
                finishPlat2.tag = finishTag;
                answerText1.text = inCorrectAnswer + "";
                finishPlat1.tag = failTag;
            }
        }
    }
}
