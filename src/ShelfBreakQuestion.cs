/*
 * Builds the broken-platforms question: the correct answer is the current shelfBreak count,
 * repeated correctNum times, and each wrong answer is drawn near the initial count.
 */
using UnityEngine;

public class ShelfBreakQuestion
{
    private QAndADataHandle _dataHandle;
    private QuestionDef _def;

    private const int offsetValue = 2;
    public QuestionDef GetQuestion(int correctNum, int inCorrectNum, QAndADataHandle handle)
    {
        _dataHandle = handle;
        _def = new QuestionDef(-1);
        _def.question = "踩碎了多少平台？";
        int correct = _dataHandle.QAndADataGet(QAndAEnum.shelfBreak);
        for (int i = 0; i < correctNum; i++)
        {
            _def.correctAnswer.Add("" + correct + "块");
        }
        
        for (int i = 0; i < inCorrectNum; i++)
        {
            var initData = _dataHandle.InitQAndADataGet(
                QAndAEnum.shelfBreak);
            int inCorrect;
            // Integer Random.Range excludes the top, so initData 5 gives 3 to 6 and initData 1
            // gives 0 to 2.
            if (initData > offsetValue)
            {
                inCorrect = Random.Range(initData - offsetValue, initData + offsetValue);
            }
            else
            {
                inCorrect = Random.Range(0, initData + offsetValue);
            }
            // Redraws until the wrong answer differs from the correct one; wrong answers may still
            // repeat each other.
            while (inCorrect == correct && correct != 0)
            {
                if (initData > offsetValue)
                {
                    inCorrect = Random.Range(initData - offsetValue, initData + offsetValue);
                }
                else
                {
                    inCorrect = Random.Range(0, initData + offsetValue);
                }
            }

            // When the correct count is 0, every wrong answer is 1.
            if (correct == 0)
            {
                inCorrect = 1;
            }
            
            _def.inCorrectAnswer.Add("" + inCorrect + "块");
        }

        return _def;
    }
}
