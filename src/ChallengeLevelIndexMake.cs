/*
 * Builds the shelf-break challenge room index list: a 0 first, then three to five 1 entries.
 */
using UnityEngine;
public class ChallengeLevelIndexMake
{
    public int[] LotShelfBreakGet()
    {
        int zeroOrOneNum = Random.Range(3, 6);
        int[] temp = new int[1 + zeroOrOneNum];
        //最开始0
        temp[0] = 0;
        for (int i = 0; i < zeroOrOneNum; i++)
        {
            temp[i + 1] = 1;
        }

        return temp;
    }
}
