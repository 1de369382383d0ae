/*
 * Runs a payout event where the player picks how many months of total monthly wages to pay, or
 * declines. Only staff in open departments count. Update sums the wages into money and shows a box
 * whose number buttons call ExpendNumClick, which also rewrites month. BoxClick then charges money
 * × month or declines, changes each counted person's loyalty through NianZhongJiangResult and
 * calls SWJiangChange. Which text and which outcome apply depends on whether the in-game year is
 * 2. BoxClick2 closes the event.
 */
using System.Collections.Generic;
using UnityEngine;

public class NianZhongJiangEvent : GameEvent {
    private long money;
    private int month;

    public NianZhongJiangEvent(int beginTime) : base(beginTime) {
        this.EventType = GameEventType.event_nianzhongjiang;
    }

    public NianZhongJiangEvent() : base() {
        this.EventType = GameEventType.event_nianzhongjiang;
    }

    public override bool Update(int day) {
        base.Update(day);
        GetNianZhongJiangMoney();
        // A zero wage sum, such as no people in open departments, ends the event without showing a
        // box.
        if (money == 0) {
            IsDone = true;
            return true;
        }
        // Defaults to one month. GetNianZhongJiangDes below also writes month from its argument.
        month = 1;
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = GetNianZhongJiangDes(month);
        info.btnTitle[0] = LgManager.GetLgById(201);
        info.btnTitle[1] = LgManager.GetLgById(116);
        info.onClickEvent = BoxClick;
        info.isReport = false;
        info.isShowMoney = true;
        info.IsShowNumBtn = true;
        info.onNumClickEvent = ExpendNumClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    protected int BoxClick(int type) {
        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();
        bool jxj = false;
        // The year-2 flag selects the text, the loyalty outcome and the SWJiangChange effect for
        // both paying and declining.
        if (timeInfo.year == 2) {
            jxj = true;
        }
        if (type == 0) {
            // For example, 30000 of monthly wages chosen for 3 months deducts 90000.
            long totalDel = money * month;
            if (Game.GameDataManager.DeductMoney(totalDel)) {
                PopBoxInfo info = new PopBoxInfo(string.Empty);
                info.title = string.Empty;
                if (jxj) {
                    info.des = LgManager.GetLgById(199);
                    NianZhongJiangResult(0);
                    Game.GameDataManager.SWJiangChange(2);
                } else {
                    info.des = LgManager.GetLgById(200);
                    NianZhongJiangResult(1);
                    Game.GameDataManager.SWJiangChange(1);
                }
                info.btnTitle[0] = LgManager.GetLgById(34);
                info.isShowMoney = true;
                info.isReport = true;
                info.onClickEvent = BoxClick2;
                Game.GameDataManager.AddReport(GetNianZhongJiangDes(month));
                Game.Instance.PopBox.Show(info);
            } else {
                // If the deduction fails, only an error line is shown. No loyalty or SWJiangChange
                // effect is applied, and IsDone stays false.
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            }
            return 1;
        }
        PopBoxInfo info1 = new PopBoxInfo(string.Empty);
        info1.title = string.Empty;
        if (jxj) {
            info1.des = LgManager.GetLgById(198);
            NianZhongJiangResult(2);
        } else {
            info1.des = LgManager.GetLgById(197);
            NianZhongJiangResult(3);
            int hotelLvl = Game.GameDataManager.HotelLvl;
            // The int Range excludes its upper bound, so the loss runs from hotelLvl to 2×hotelLvl
            // inclusive; at level 3 that is 3 to 6.
            int lostSW = Random.Range(hotelLvl, hotelLvl * 2 + 1);
            Game.GameDataManager.SWJiangChange(-lostSW);
        }
        info1.btnTitle[0] = LgManager.GetLgById(34);
        info1.isShowMoney = true;
        info1.isReport = true;
        info1.onClickEvent = BoxClick2;
        Game.GameDataManager.AddReport(GetNianZhongJiangDes(month));
        Game.Instance.PopBox.Show(info1);
        return 1;
    }

    protected int BoxClick2(int type) {
        IsDone = true;
        return 0;
    }

    private int ExpendNumClick(int num) {
        Game.Instance.PopBox.UpdateDes(GetNianZhongJiangDes(num));
        return 0;
    }

    /// <summary>
    /// Recomputes money from zero on each call. Each department entry is cast to DepInfo, closed
    /// ones are skipped, and GetWages of every person in the rest is added.
    /// </summary>
    private void GetNianZhongJiangMoney() {
        GameDataManager gameData = Game.GameDataManager;
        List<CellDataInfo> depList;
        gameData.GetDepartmentList(out depList);
        money = 0;
        for (int i = 0; i < depList.Count; i++) {
            DepInfo info = (DepInfo)depList[i];
            if (info.IsOpen) {
                List<CellDataInfo> peopleList;
                info.GetPeopleList(out peopleList);
                for (int j = 0; j < peopleList.Count; j++) {
                    PeopleInfo pinfo = (PeopleInfo)peopleList[j];
                    money += pinfo.GetWages();
                }
            }
        }
    }

    /// <summary>
    /// Types 0 and 1 are the paid outcomes (year 2 and not), and types 2 and 3 are the declined
    /// ones. On paid outcomes, DelLoyal grows with month up to a cap, but becomes a loss of 1 or 2
    /// when a roll over a range that widens with month falls below the LinearFunc weight. On
    /// declined outcomes, there is a 6% chance of a loss of 1–2 or a 10% chance of a loss of 2–4;
    /// otherwise DelLoyal is 0.
    /// </summary>
    private void NianZhongJiangResult(int type) {
        GameDataManager gameData = Game.GameDataManager;
        List<CellDataInfo> depList;
        gameData.GetDepartmentList(out depList);
        for (int i = 0; i < depList.Count; i++) {
            DepInfo info = (DepInfo)depList[i];
            if (info.IsOpen) {
                List<CellDataInfo> peopleList;
                info.GetPeopleList(out peopleList);
                for (int j = 0; j < peopleList.Count; j++) {
                    PeopleInfo pinfo = (PeopleInfo)peopleList[j];
                    int year = pinfo.EntryYear();
                    int DelLoyal = 0;
                    if (type == 0) {
                        // For 3 months this gives 6 points (capped at 15), and the roll below
                        // compares 0..4.5 with the weight.
                        DelLoyal = month * 2;
                        DelLoyal = Mathf.Min(15, DelLoyal);
                        float weight = GlobaleData.LinearFunc(1f, 2f, 0.03f, 0.015f, month);
                        if (Random.Range(0f, month * 1.5f) < weight) {
                            DelLoyal = -Random.Range(1, 3);
                        }
                    } else if (type == 1) {
                        DelLoyal = month;
                        DelLoyal = Mathf.Min(10, DelLoyal);
                        float weight = GlobaleData.LinearFunc(1f, 2f, 0.04f, 0.02f, month);
                        if (Random.Range(0f, month + 0.5f) < weight) {
                            DelLoyal = -Random.Range(1, 3);
                        }
                    } else if (type == 2) {
                        DelLoyal = 0;
                        if (Random.Range(0f, 1f) <= 0.06f) {
                            DelLoyal = -Random.Range(1, 3);
                        }
                    } else {
                        if (Random.Range(0f, 1f) <= 0.1f) {
                            // Int Range(2, 5) yields 2, 3 or 4.
                            DelLoyal = -Random.Range(2, 5);
                        }
                    }
                    pinfo.Loyal += DelLoyal;
                }
            }
        }
    }

    /// <summary>
    /// Stores m in month as a side effect, so the last count shown in the box is the one BoxClick
    /// charges.
    /// </summary>
    private string GetNianZhongJiangDes(int m) {
        month = m;
        long totalMoney = money * month;
        string des = string.Format(LgManager.GetLgById(196), month, LgManager.GetMoneyStr(totalMoney));
        return des;
    }
}
