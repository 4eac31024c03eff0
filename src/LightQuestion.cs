/*
 * Builds one light-count question whose answers carry a unit suffix. The correct value comes from
 * the data handle: lights lit now, lights off since setup, or all lights. Wrong answers are drawn
 * near the total light count.
 */
using UnityEngine;

public class LightQuestion
{
    private QAndADataHandle _dataHandle = null;
    private QuestionDef _def = null;
    private const int offsetValue = 2;
    
    public QuestionDef GetQuestion(int correctNum, int inCorrectNum, QAndADataHandle handle, LightQAndAEnum e)
    {
        _dataHandle = handle;
        _def = new QuestionDef(-1);
        int value = 0;
        
        if (e == LightQAndAEnum.bright)
        {
            _def.question = "有多少盏灯点亮？";
            value = _dataHandle.QAndADataGet(QAndAEnum.light);
        }
        else if (e == LightQAndAEnum.noBright)
        {
            _def.question = "有多少盏灯关闭？";
            value = _dataHandle.InitQAndADataGet(QAndAEnum.light) - _dataHandle.QAndADataGet(QAndAEnum.light);
        }
        else if (e == LightQAndAEnum.allLight)
        {
            _def.question = "出现了多少盏灯";
            value = _dataHandle.InitQAndADataGet(QAndAEnum.light);
        }
        else
        {
            // An unlisted kind keeps value 0 and leaves the question text unset.
            DebugHelper.LogWarning("该灯光问题未配置" + e.ToString());
        }
        
        for (int i = 0; i < correctNum; i++)
        {
            _def.correctAnswer.Add(value.ToString() + "盏");
        }

        for (int i = 0; i < inCorrectNum; i++)
        {
            int num = _dataHandle.InitQAndADataGet(QAndAEnum.light);
            int realNum;
            if (num >= offsetValue)
            {
                // Integer Random.Range excludes the upper bound. With 5 lights this yields 3 to 6,
                // and with 1 light the branch below yields 0 to 2.
                realNum = Random.Range(num - offsetValue, num + offsetValue);
            }
            else
            {
                realNum = Random.Range(0, num + offsetValue);
            }

            // Redraws until the wrong answer differs from the correct one. When the correct value
            // is 0 the loop is skipped and the answer is set to 1 below.
            while (realNum == value && value != 0)
            {
                if (num >= offsetValue)
                {
                    realNum = Random.Range(num - offsetValue, num + offsetValue);
                }
                else
                {
                    realNum = Random.Range(0, num + offsetValue);
                }
            }

            if (value == 0)
            {
                realNum = 1;
            }
            _def.inCorrectAnswer.Add(realNum.ToString() + "盏");
        }

        return _def; 
    }
}
