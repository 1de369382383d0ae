/*
 * Holds one list cell's data and owning list, and forwards button clicks, with their number, to
 * that list's click delegate.
 */
using UnityEngine;

/// <summary>
/// 滚动列表的格子
/// </summary>
public class ScroViewCell : MonoBehaviour
{
    public CellDataInfo CellData { get; set; }

    //所在列表
    public ScroViewList List { get; set; }

    //格子里的按钮点击 type:按钮编号
    public void ClickEvent(int type)
    {
        if (List.onClickDelegate != null)
        {
            List.onClickDelegate(CellData, type);
        }
    }
}
