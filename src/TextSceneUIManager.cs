/*
 * Level-select buttons. The level number typed into a Text field is parsed and broadcast as a
 * zero-based index.
 */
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
        // int.Parse throws on text that is not a number; entering 1 broadcasts index 0.
        EventManager.NormalLevelSelect.BroadcastEvent(int.Parse(levelNumber.text) - 1);

    }

    public void NormalLevelSelectPushQAndA()
    {
        EventManager.QAndALevelSelect.BroadcastEvent(int.Parse(levelNumberQAndA.text) - 1);

    }
}
