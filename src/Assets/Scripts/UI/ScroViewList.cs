/*
 * Shows a list of CellDataInfo in a scroll view by pooling cells. UpdateShow reuses cell i for
 * item i and clones cellPrefab under the scroll content only when the pool is too short. It then
 * hides the leftover cells and calls onUpdateDelegate to fill each shown cell. InitInfo must run
 * first, since it fetches the ScrollRect that UpdateShow parents cells to and scrolls. Cells are
 * never destroyed, only hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滚动列表 每条数据一个格子
/// </summary>
public class ScroViewList : MonoBehaviour
{
    public delegate void MyUpdateCellDelegate(ScroViewCell cell, CellDataInfo data);
    public delegate void MyClickCellDelegate(CellDataInfo data, int type);

    //刷新格子显示
    public MyUpdateCellDelegate onUpdateDelegate;
    //格子按钮点击
    public MyClickCellDelegate onClickDelegate;

    //格子模板
    [SerializeField]
    private ScroViewCell cellPrefab = null;

    private ScrollRect scrollRect;
    private List<ScroViewCell> cellList = new List<ScroViewCell>();

    //行间距
    public int SpaceRow { get; set; }

    public void InitInfo()
    {
        scrollRect = GetComponent<ScrollRect>();
    }

    //显示列表 isReset回到顶部
    public void UpdateShow(List<CellDataInfo> list, bool isReset = true)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (cellList.Count <= i)
            {
                ScroViewCell newCell = Instantiate(cellPrefab);
                newCell.name = i.ToString();
                newCell.transform.SetParent(scrollRect.content);
                newCell.List = this;
                cellList.Add(newCell);
            }
            ScroViewCell cell = cellList[i];
            cell.CellData = list[i];
            cell.gameObject.SetActive(true);
            if (onUpdateDelegate != null)
            {
                onUpdateDelegate(cell, list[i]);
            }
        }
        // With 5 pooled cells and 3 items, cells 3 and 4 are hidden but kept for a later, longer
        // list.
        for (int i = list.Count; i < cellList.Count; i++)
        {
            cellList[i].gameObject.SetActive(false);
        }
        if (isReset)
        {
            scrollRect.normalizedPosition = new Vector2(0, 1);
        }
    }

    public void HideAllCell()
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].gameObject.SetActive(false);
        }
    }
}
