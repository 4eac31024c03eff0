/*
 * Wraps one card set from the unsolvable 24-points list.
 */
using UnityEngine;
[SerializeField]
public class TwoFourCodeInCorrectContainer 
{
    public int[] InCorrect;
    public TwoFourCodeInCorrectContainer(int[] objects)
    {
        InCorrect = objects;
    }
}
