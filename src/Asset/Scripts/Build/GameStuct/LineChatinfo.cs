/*
 * Holds a titled chart series of up to 30 points; GetDataArr copies the first count points into a
 * new array and returns count.
 */
using System.Security.Cryptography;
using UnityEngine;
public class LineChatinfo : CellDataInfo
{
    public string title;
    public int count;
    public Vector2[] vec = new Vector2[30];

    /// <summary>
    /// With count 0 it gives a single zero point, so the array is never empty, but it still returns
    /// 0.
    /// </summary>
    public int GetDataArr(out Vector2[] vecArr)
    {
        if (count == 0)
        {
            vecArr = new Vector2[1];
            vecArr[0] = Vector2.zero;
        }
        else
        {
            vecArr = new Vector2[count];

            for (int i = 0; i < count; i++)
            {
                vecArr[i] = vec[i];
            }
        }

        return count;
    }
}
