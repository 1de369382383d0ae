/*
 * Builds a list of cells, one per GameType value, and places each under this object with a display
 * name, an icon file name and three store links. InitInfo walks the enum from GameType_kjxxl up to
 * but not including GameType_count, and calls AddCell for each value. AddCell instantiates the
 * serialized prefab, lets BuilderGameCell fill its fields, attaches and rescales it, then calls
 * the cell's UpdateInfo. cellList is the only state, and it also keeps the list from being built
 * more than once per component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OtherGame : MonoBehaviour
{
    [SerializeField]
    private OtherGameCell cellPrefab;

    /// <summary>
    /// Holds every spawned cell. InitInfo skips rebuilding whenever this is non-empty, and nothing
    /// here removes entries.
    /// </summary>
    private List<OtherGameCell> cellList = new List<OtherGameCell>();



    public void InitInfo()
    {
        // Repeat calls, such as each time the other-games tab is opened, return here once the
        // cells exist, so no duplicate rows are created.
        if(cellList.Count > 0)
        {
            return;
        }
        GameType temp = GameType.GameType_kjxxl;

        // Relies on the enum values from GameType_kjxxl to GameType_count being contiguous;
        // GameType_count is only the end marker and gets no cell. A value in that range with no
        // case in BuilderGameCell still gets a cell, but its fields keep whatever the prefab had.
        for (; temp < GameType.GameType_count ;temp++)
        {
            AddCell(temp);
        }
    }

    void AddCell(GameType type)
    {
        OtherGameCell cell = UnityEngine.Object.Instantiate(cellPrefab);
        // The fields are set before UpdateInfo is called below, so the cell refreshes with this
        // type's data.
        BuilderGameCell(type, cell);
        cell.transform.SetParent(this.transform);
        // SetParent(Transform) keeps the world-space scale by default, so the local scale is reset
        // to 1 to make the cell match its parent layout.
        cell.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        cell.UpdateInfo();

        cellList.Add(cell);
    }

    /// <summary>
    /// Maps one GameType to a name, an icon resource name and three per-store URLs. A type with no
    /// case falls through the switch and leaves the cell untouched. Because this is public, a
    /// caller can also fill a cell it created itself.
    /// </summary>
    public void BuilderGameCell(GameType type , OtherGameCell cell)
    {
        switch (type)
        {
            case GameType.GameType_kjxxl:
                {
                    cell.gamename = "空间想象力";
                    cell.iconfile = "icon";
                    cell.url_tap = "https://www.taptap.com/app/185818";
                    cell.url_haoyou = "https://www.3839.com/a/120631.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1483143971";
                }
                break;
            case GameType.GameType_kjxxl2:
                {
                    cell.gamename = "空间想象力2";
                    cell.iconfile = "icon";
                    cell.url_tap = "https://www.taptap.com/app/189854";
                    cell.url_haoyou = "https://www.3839.com/a/122338.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1510085311";
                }
                break;
            case GameType.GameType_yibixiao:
                {
                    cell.gamename = "一笔消";
                    cell.iconfile = "icon-9";
                    cell.url_tap = "https://www.taptap.com/app/195702";
                    cell.url_haoyou = "https://www.3839.com/a/125000.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1524013286";
                }
                break;
            case GameType.GameType_litijihe6:
                {
                    cell.gamename = "立体几何6";
                    cell.iconfile = "icon-8";
                    cell.url_tap = "https://www.taptap.com/app/185877";
                    cell.url_haoyou = "https://m.3839.com/a/120674.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1499655537";
                }
                break;
            case GameType.GameType_lifangqishi:
                {
                    cell.gamename = "立方骑士";
                    cell.iconfile = "icon-7";
                    cell.url_tap = "https://www.taptap.com/app/192597";
                    cell.url_haoyou = "https://www.3839.com/a/123477.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1517143992";
                }
                break;
            case GameType.GameType_heibaidiedai:
                {
                    cell.gamename = "黑白迭代";
                    cell.iconfile = "icon-6";
                    cell.url_tap = "https://www.taptap.com/app/193118";
                    cell.url_haoyou = "https://www.3839.com/a/123697.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1518265080";
                }
                break;
            case GameType.GameType_liusemipan:
                {
                    cell.gamename = "六色谜盘";
                    cell.iconfile = "icon-5";
                    cell.url_tap = "https://www.taptap.com/app/193639";
                    cell.url_haoyou = "https://www.3839.com/a/123936.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1519249302";
                }
                break;
            case GameType.GameType_renshengzhilu:
                {
                    cell.gamename = "人生之路";
                    cell.iconfile = "icon-4";
                    cell.url_tap = "https://www.taptap.com/app/196326";
                    cell.url_haoyou = "https://www.3839.com/a/125302.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1526041439";
                }
                break;
            case GameType.GameType_fanhkuaiguiwei:
                {
                    cell.gamename = "方块归位";
                    cell.iconfile = "icon-10";
                    cell.url_tap = "https://www.taptap.com/app/193118";
                    cell.url_haoyou = "https://www.3839.com/a/125804.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1527898938";
                }
                break;
            case GameType.GameType_zhixingyingjkiu:
                {
                    cell.gamename = "智行营救";
                    cell.iconfile = "icon-3";
                    cell.url_tap = "https://www.taptap.com/app/195941";
                    cell.url_haoyou = "https://www.3839.com/a/125078.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1525074281";
                }
                break;
            case GameType.GameType_shuzimiti:
                {
                    cell.gamename = "数字谜题";
                    cell.iconfile = "icon-2";
                    cell.url_tap = "https://www.taptap.com/app/188998";
                    cell.url_haoyou = "https://www.3839.com/a/121948.htm";
                    cell.url_ios = "https://apps.apple.com/cn/app/id1507406166";
                }
                break;

        }
    }
}
