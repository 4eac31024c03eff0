/*
 * Holds one question's text, sprite, card values and answer strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestionDef
{
    public string question;

    public GameObject questionObj;

    public Sprite questionSprite;

    public int[] config;

    public List<string> correctAnswer;

    public List<string> inCorrectAnswer;

    /// <summary>
    /// A positive num allocates config with that many slots; zero or less leaves it null. Both
    /// answer lists always start empty.
    /// </summary>
    public QuestionDef(int num)
    {
        if (num > 0)
        {
            config = new int[num];
        }
        correctAnswer = new List<string>();
        inCorrectAnswer = new List<string>();
    }
}
