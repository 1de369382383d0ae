/*
 * Builds the monthly settlement list. It shows a row for each open department, then a separator,
 * department totals and a separator, a row for each open room, a separator, room totals and a
 * separator, and last a tax row. Each row is a StringInfo whose three strings fill the cell's
 * three text columns, mostly two lines each. The list is rebuilt from game data on every Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonthSettleUI : MonoBehaviour, IUIManager
{
    private ScroViewList scroViewList;

    /// <summary>
    /// The tax amount shown in the last row. This class never assigns it, so its value must be set
    /// before Show.
    /// </summary>
    public long shuiShou;
    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        Hide();
    }

    /// <summary>
    /// Each entry must be a StringInfo, or the cast throws.
    /// </summary>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        var itemInfo = (StringInfo)dataInfo;
        Text title = cell.transform.Find("text1").GetComponent<Text>();
        Text income = cell.transform.Find("text2").GetComponent<Text>();
        Text tip = cell.transform.Find("text3").GetComponent<Text>();

        title.text = itemInfo.str1;
        income.text = itemInfo.str2;
        tip.text = itemInfo.str3;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        UpdateList();
        this.transform.SetAsLastSibling();
    }

    private void UpdateList()
    {
        List<CellDataInfo> list = new List<CellDataInfo>();
        InitDataList(list);
        scroViewList.UpdateShow(list);
    }

    /// <summary>
    /// Uses text id 46 as the two-argument label/value template for every line. Pay, income and
    /// wage totals are summed as long values only over open entries.
    /// </summary>
    private void InitDataList(List<CellDataInfo> list)
    {
        string defaultStr = LgManager.GetLgById(46);
        long totalPay = 0;
        long totalIncome= 0;
        long allTotoal = 0;

        List<CellDataInfo> allList;
        Game.GameDataManager.GetDepartmentList(out allList);

        foreach(var cellInfo in allList)
        {
            DepInfo info = (DepInfo)cellInfo;
            // Closed departments add neither a row nor anything to the totals.
            if (!info.IsOpen)
            {
                continue;
            }

            long monthPay = info.MonthPay;
            long monthIncome = info.MonthIncome;
            // Wages come from GetMonthTotalWages, apart from MonthPay, and add up into allTotoal.
            // For example, pays of 1000 and 2500 give a totalPay of 3500.
            long totalMoney = info.GetMonthTotalWages();
            totalPay += monthPay;
            totalIncome += monthIncome;
            allTotoal += totalMoney;

            string title1 = string.Format(defaultStr, LgManager.GetLgById(3), info.GetName());
            string lvl = string.Format(defaultStr, LgManager.GetLgById(45), info.Level);

            string pay = string.Format(defaultStr, LgManager.GetLgById(94), LgManager.GetMoneyStr(monthPay));
            string income = string.Format(defaultStr, LgManager.GetLgById(95), LgManager.GetMoneyStr(monthIncome));

            string total = string.Format(defaultStr, LgManager.GetLgById(6), LgManager.GetMoneyStr(totalMoney));
            string count = string.Format(defaultStr, LgManager.GetLgById(5), info.PeopleCount());

            StringInfo strInfo = new StringInfo();
            strInfo.str1 = string.Format( "{0}\n{1}" , title1, lvl);
            strInfo.str2 = string.Format( "{0}\n{1}" , pay, income);
            strInfo.str3 = string.Format( "{0}\n{1}" , total, count);
            list.Add(strInfo);
        }

        // A separator row carries text only in its middle column.
        string midStr = "++++++++++\n++++++++++";
        StringInfo mid1 = new StringInfo();
        mid1.str1 = string.Empty;
        mid1.str2 = midStr;
        mid1.str3 = string.Empty;
        list.Add(mid1);
        //分割线
        //总部门总开销等
        string totalPayStr = string.Format(defaultStr, LgManager.GetLgById(96), LgManager.GetMoneyStr(totalPay));
        string totalDepartIns = string.Format(defaultStr, LgManager.GetLgById(97), LgManager.GetMoneyStr(totalIncome));
        string totalDepartPal = string.Format(defaultStr, LgManager.GetLgById(98), LgManager.GetMoneyStr(allTotoal));
        StringInfo strInfo2 = new StringInfo();
        // The department summary uses only the first column, with pay and income on one line and
        // wages on the next.
        strInfo2.str1 = string.Format("#{0}     {1}\n#{2}", totalPayStr, totalDepartIns, totalDepartPal);
        strInfo2.str2 = string.Empty;
        strInfo2.str3 = string.Empty;
        list.Add(strInfo2);

        StringInfo mid2 = new StringInfo();
        mid2.str1 = string.Empty;
        mid2.str2 = midStr;
        mid2.str3 = string.Empty;
        list.Add(mid2);
        // Room totals track only pay and income; rooms have no wage total.
        long roomtotalPay = 0;
        long roomtotalIncome = 0;
        List<CellDataInfo> list2;
        Game.GameDataManager.GetRoomList(out list2);
        foreach (var cellInfo in list2)
        {
            RoomInfo info = (RoomInfo)cellInfo;
            if (!info.IsOpen)
            {
                continue;
            }

            long monthPay = info.MonthPay;
            long monthIncome = info.MonthIncome;
            roomtotalPay += monthPay;
            roomtotalIncome += monthIncome;

            string title1 = string.Format(defaultStr, LgManager.GetLgById(0), info.GetName());
            string lvl = string.Format(defaultStr, LgManager.GetLgById(45), info.Level);

            string pay = string.Format(defaultStr, LgManager.GetLgById(94), LgManager.GetMoneyStr(monthPay));
            string income = string.Format(defaultStr, LgManager.GetLgById(95), LgManager.GetMoneyStr(monthIncome));

            string roomCount = string.Format(defaultStr, LgManager.GetLgById(1), info.RoomCount);
            string price = string.Format(defaultStr, LgManager.GetLgById(2), LgManager.GetMoneyStr(info.Price));

            StringInfo strInfo = new StringInfo();
            strInfo.str1 = string.Format("{0}\n{1}", title1, lvl);
            strInfo.str2 = string.Format("{0}\n{1}", pay, income);
            // The third column shows the price first and the room count second.
            strInfo.str3 = string.Format("{0}\n{1}", price, roomCount);
            list.Add(strInfo);
        }

        StringInfo mid3 = new StringInfo();
        mid3.str1 = string.Empty;
        mid3.str2 = midStr;
        mid3.str3 = string.Empty;
        list.Add(mid3);
        //分割线
        //总房间总开销等
        string roomPayStr = string.Format(defaultStr, LgManager.GetLgById(99), LgManager.GetMoneyStr(roomtotalPay));
        string roomInsStr = string.Format(defaultStr, LgManager.GetLgById(100), LgManager.GetMoneyStr(roomtotalIncome));
        StringInfo strInfo3 = new StringInfo();
        strInfo3.str1 = string.Format("#{0}\n#{1}", roomPayStr, roomInsStr);
        strInfo3.str2 = string.Empty;
        strInfo3.str3 = string.Empty;
        list.Add(strInfo3);
        StringInfo mid4 = new StringInfo();
        mid4.str1 = string.Empty;
        mid4.str2 = midStr;
        mid4.str3 = string.Empty;
        list.Add(mid4);

        // The closing row pairs text 252 with the tax amount from shuiShou.
        string tipStr = LgManager.GetLgById(252);
        string tax = string.Format(defaultStr,LgManager.GetLgById(251),LgManager.GetMoneyStr(shuiShou));
        StringInfo strInfo4 = new StringInfo();
        strInfo4.str1 = string.Format("#{0}\n#{1}", tipStr, tax);
        strInfo4.str2 = string.Empty;
        strInfo4.str3 = string.Empty;
        list.Add(strInfo4);

    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }
}
