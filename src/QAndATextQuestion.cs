/*
 * Makes a multiplication question from two numbers drawn by Refresh. The product is the correct
 * answer, and the wrong answers never equal it.
 */
using UnityEngine;

public class QAndATextQuestion
{
    private int firstNum = 0;
    private int secondNum = 0;
    private int answer = 0;
    private int inCorrectAnswer = 0;
    public QAndATextQuestion()
    {
        Refresh();
    }

    public void Refresh()
    {
        // Integer Random.Range excludes 9, so each factor is 1 to 8; for example, 3 * 4 gives 12.
        firstNum = Random.Range(1, 9);
        secondNum = Random.Range(1, 9);
        answer = firstNum * secondNum;
    }

    public QuestionDef QuestionGet(int correctNum, int inCorrectNum)
    {
        QuestionDef def = new QuestionDef(0);
        for (int i = 0; i < correctNum; i++)
        {
            def.correctAnswer.Add(answer.ToString());
        }

        for (int i = 0; i < inCorrectNum; i++)
        {
            // Wrong answers are 1 to 80, redrawn until different from the product.
            inCorrectAnswer = Random.Range(1, 81);
            while (inCorrectAnswer == answer)
            {
                inCorrectAnswer = Random.Range(1, 81);
            }
            def.inCorrectAnswer.Add(inCorrectAnswer.ToString());
        }

        def.question = firstNum + " * " + secondNum + " ?";
        return def;
    }
}
