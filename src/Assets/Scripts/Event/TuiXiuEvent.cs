/*
 * Handles staff returned by TuiXiuEvent. The player can view them, pay a lump sum of a year's
 * wages each times a chosen year count, or refuse. Update fills tuixiuList and tempMoney and sets
 * tempYear to 1. The number buttons call TuiXiuNumClick, which rewrites tempYear through
 * GetTuiXiuDes. Paying adds 1 to 10 through AddShengWang, or 20 in one case; refusing subtracts.
 * Both paths then end through BoxClick2.
 */
using System.Collections.Generic;
using UnityEngine;

public class TuiXiuEvent : GameEvent {
    private int tempYear;
    private long tempMoney;
    private List<PeopleInfo> tuixiuList = new List<PeopleInfo>();

    public TuiXiuEvent(int beginTime) : base(beginTime) {
        this.EventType = GameEventType.event_tuixiu;
    }

    public TuiXiuEvent() : base() {
        this.EventType = GameEventType.event_tuixiu;
    }

    public override bool Update(int day) {
        base.Update(day);
        Game.GameDataManager.TuiXiuEvent(tuixiuList);
        // No matching staff ends the event without showing a box.
        if (tuixiuList.Count == 0) {
            IsDone = true;
            return true;
        }
        GetTuiXiuMoney();
        tempYear = 1;
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = GetTuiXiuDes(tempYear);
        info.btnTitle[0] = LgManager.GetLgById(92);
        info.btnTitle[1] = LgManager.GetLgById(225);
        info.btnTitle[2] = LgManager.GetLgById(224);
        info.IsShowNumBtn = true;
        info.isReport = false;
        info.isShowMoney = true;
        info.onNumClickEvent = TuiXiuNumClick;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    private int TuiXiuNumClick(int num) {
        Game.Instance.PopBox.UpdateDes(GetTuiXiuDes(num));
        return 0;
    }

    /// <summary>
    /// Stores m in tempYear, so BoxClick charges the count last shown.
    /// </summary>
    private string GetTuiXiuDes(int m) {
        tempYear = m;
        long totalMoney = tempMoney * tempYear;
        string des = string.Format(LgManager.GetLgById(223), tuixiuList.Count, tempYear, LgManager.GetMoneyStr(totalMoney),
                                    GlobaleData.GetTuiXiuAge(false), GlobaleData.GetTuiXiuAge(true));
        return des;
    }

    private void GetTuiXiuMoney() {
        tempMoney = 0;
        for (int i = 0; i < tuixiuList.Count; i++) {
            PeopleInfo info = tuixiuList[i];
            // Twelve monthly wages per person; two people at 3000 each give 72000 per year.
            tempMoney += info.GetWages() * 12;
        }
    }

    protected int BoxClick(int type) {
        if (type == 0) {
            // Button 0 only lists the people; the event stays open.
            Game.Instance.PeopleListUI.Show(tuixiuList, LgManager.GetLgById(226));
            return 1;
        } else if (type == 2) {
            Game.GameDataManager.AddReport(GetTuiXiuDes(tempYear));
            int num = tuixiuList.Count;
            // The upper bound is excluded, so 5 people remove 5 to 9. For one person, Range(1, 2)
            // gives 1, and Max keeps the result at least 1.
            int shengwang = Random.Range(num, num * 2);
            shengwang = Mathf.Max(1, shengwang);
            PopBoxInfo info1 = new PopBoxInfo(string.Empty);
            info1.title = LgManager.GetLgById(229);
            info1.des = string.Format(LgManager.GetLgById(227), shengwang);
            info1.btnTitle[0] = LgManager.GetLgById(34);
            info1.isShowMoney = true;
            info1.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(info1);
            Game.GameDataManager.AddShengWang(-shengwang);
            return 1;
        }
        // Button 1 and any other index not handled above pay tempMoney × tempYear. A failed
        // deduction only logs an error and leaves the event open.
        long totalMoney = tempMoney * tempYear;
        if (Game.GameDataManager.DeductMoney(totalMoney)) {
            Game.GameDataManager.AddReport(GetTuiXiuDes(tempYear));
            float yearFactor = GlobaleData.LinearFunc(1f, 3f, 1f, 2f, tempYear);
            int num = tuixiuList.Count;
            // Takes num/10 times the year factor, then clamps to 1..10. For example, 25 people
            // with a factor of 2 give 5.
            int shengwang = (int)(num / 10f * yearFactor);
            shengwang = Mathf.Max(1, shengwang);
            shengwang = Mathf.Min(shengwang, 10);
            // At least 50 people with a year count of 99 overrides the clamp with 20.
            if (50 <= num && tempYear == 99) {
                shengwang = 20;
            }
            PopBoxInfo info1 = new PopBoxInfo(string.Empty);
            info1.title = LgManager.GetLgById(230);
            info1.des = string.Format(LgManager.GetLgById(228), shengwang);
            info1.btnTitle[0] = LgManager.GetLgById(34);
            info1.isShowMoney = true;
            info1.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(info1);
            Game.GameDataManager.AddShengWang(shengwang);
        } else {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
        }
        return 1;
    }

    protected int BoxClick2(int type) {
        IsDone = true;
        return 0;
    }
}
