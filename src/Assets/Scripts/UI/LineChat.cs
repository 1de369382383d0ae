/*
 * Holds a line chart's points: AddDatas appends, Clear empties, and Points hands out the live
 * list, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 折线图
/// </summary>
public class LineChat : MonoBehaviour
{
    private List<Vector2> points = new List<Vector2>();

    public List<Vector2> Points
    {
        get { return points; }
    }

    public void Clear()
    {
        points.Clear();
    }

    public void AddDatas(Vector2[] datas)
    {
        points.AddRange(datas);
    }
}
