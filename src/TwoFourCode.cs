/*
 * Builds a yes/no 24-points question from TwoFourCodeData. Each call flips whether the four cards
 * shown come from the solvable dictionary or the unsolvable list, and sets which answer is correct
 * to match. The chosen card set goes in QuestionDef.config.
 */
using System.Collections.Generic;
using UnityEngine;

public class TwoFourCode
{
    //题目
    private int[] question;

    /// <summary>
    /// Keyed by four-card int arrays, which compare by reference.
    /// </summary>
    private Dictionary<int[], string> dic;

    //从TowFourCodeData中的inCorrectList获取错误的24数组，如果开发时间宽松则可以使用算法生成
    private List<TwoFourCodeInCorrectContainer> inCorrectList;

    //如果从文件夹获取的数据不为24则为1，为24则为2
    private int correction;

    private int randomCorrectQuestion;
    private int randomIncorrectQuestion;
    

    public TwoFourCode()
    {
        dic = new Dictionary<int[], string>();
    }

    public void Refresh()
    {
        // Takes the singleton's dictionary only while dic is empty; the unsolvable list is re-read
        // every call.
        if (dic.Count == 0)
        {
            dic = TwoFourCodeData.instance.twoFourCodeDic;
        }

        inCorrectList = TwoFourCodeData.instance.twoFourCodeInCorrectList;
        //生成1-198的随机整数，除以100后判断正确与否，这样有50%的机会是正确的题目，有50%的机会是错误的题目
        correction = Random.Range(1, 199) / 100;
        randomCorrectQuestion = Random.Range(0, dic.Count - 1);
        randomIncorrectQuestion = Random.Range(0, inCorrectList.Count - 1);
    }

    public QuestionDef GetQuestion(int correctNum, int inCorrectNum)
    {
        Refresh();
        QuestionDef def = new QuestionDef(4);
        if (correction == 1)
        {
            //生成四个随机不重复的数字，根据list中容器的序号
            int index = 0;//序号
            // Counts through Keys to position randomCorrectQuestion and takes that array; the loop
            // does not stop early.
            foreach (int[] i in dic.Keys)
            {
                if (index == randomCorrectQuestion)
                {
                    DebugHelper.Log("当前随机到的24点序号：" + randomCorrectQuestion);
                    def.config = i;
                }
                index++;
            }

            def.question = "以下四张牌是否可以通过简单的加减乘法得到24？";
            def.correctAnswer.Add("可以");
            def.inCorrectAnswer.Add("不行");
            DebugHelper.Log("当前24点为正确答案");
        }
        else
        {
            //正确从列表里面获取生成的不重复数字
            def.config = inCorrectList[randomIncorrectQuestion].InCorrect;
            def.question = "以下四张牌是否可以通过简单的加减乘法得到24？";
            def.inCorrectAnswer.Add("可以");
            def.correctAnswer.Add("不行");
            DebugHelper.Log("当前24点为错误答案");
        }


        return def;
    }
}
