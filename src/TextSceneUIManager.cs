using UnityEngine;
using UnityEngine.UI;

public class TextSceneUIManager : MonoBehaviour
{
    [Header("关卡号Text组件")]
    [SerializeField]private Text levelNumber;
    [Header("答题模式关卡号组件")]
    [SerializeField]private Text levelNumberQAndA;
    
    void Start()
    {

    }

    public void TextBtnPush()
    {
        EventManager.EnterTextScene.BroadcastEvent();
    }

    public void NormalLevelSelectPush()
    {
        var num = levelNumber.text;
        
        EventManager.NormalLevelSelect.BroadcastEvent(int.Parse(num) - 1);

    }

    public void NormalLevelSelectPushQAndA()
    {
        var num = levelNumberQAndA.text;
        EventManager.QAndALevelSelect.BroadcastEvent(int.Parse(num) - 1);

    }
}
