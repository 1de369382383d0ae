/*
 * Handles birthdays of people that BirthdayEvent puts into birthdayList. The player can list them,
 * pay a per-person sum of 150 × hotel level, or skip. Skipping gives each listed person a 5%
 * chance to lose 1 or 2 loyalty, then ends the event. Paying shows a follow-up box whose close
 * handler ends the event.
 */
using System.Collections.Generic;
using UnityEngine;

public class OtherBirthdayEvent : GameEvent {
    private int money;
    /// <summary>
    /// Passed to BirthdayEvent on every Update, and read later by BoxClick for the count, the cost
    /// and the loyalty rolls.
    /// </summary>
    private List<PeopleInfo> birthdayList = new List<PeopleInfo>();

    public OtherBirthdayEvent(int beginTime) : base(beginTime) {
        this.EventType = GameEventType.event_otherBirthday;
    }

    public OtherBirthdayEvent() : base() {
        this.EventType = GameEventType.event_otherBirthday;
    }

    public override bool Update(int day) {
        base.Update(day);
        Game.GameDataManager.BirthdayEvent(birthdayList);
        // An empty list ends the event without showing a box.
        if (birthdayList.Count == 0) {
            IsDone = true;
            return true;
        }
        int lvl = Game.GameDataManager.HotelLvl;
        money = lvl * 150;
        string des = string.Format(LgManager.GetLgById(193), birthdayList.Count, LgManager.GetMoneyStr(money));
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(192);
        info.des = des;
        info.btnTitle[0] = LgManager.GetLgById(194);
        info.btnTitle[1] = LgManager.GetLgById(186);
        info.btnTitle[2] = LgManager.GetLgById(116);
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    protected int BoxClick(int type) {
        if (type == 0) {
            // Button 0 only shows the list and leaves the event open.
            Game.Instance.PeopleListUI.Show(birthdayList, LgManager.GetLgById(194));
            return 1;
        } else if (type == 1) {
            // Three people at hotel level 2 cost 3 × 300 = 900.
            int totalMoney = money * birthdayList.Count;
            if (Game.GameDataManager.DeductMoney(totalMoney)) {
                string str = LgManager.GetOtehrPeopleBirthday();
                PopBoxInfo info = new PopBoxInfo(string.Empty);
                info.title = LgManager.GetLgById(195);
                info.des = str;
                info.btnTitle[0] = LgManager.GetLgById(34);
                info.isShowMoney = true;
                info.onClickEvent = BoxClick2;
                Game.Instance.PopBox.Show(info);
            } else {
                // A failed deduction only logs an error; IsDone stays false.
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            }
            return 1;
        }
        for (int i = 0; i < birthdayList.Count; i++) {
            PeopleInfo info = birthdayList[i];
            if (Random.Range(0f, 1f) < 0.05f) {
                // Int Range(1, 3) removes 1 or 2 loyalty.
                info.Loyal -= Random.Range(1, 3);
            }
        }
        IsDone = true;
        return 0;
    }

    protected int BoxClick2(int type) {
        IsDone = true;
        return 0;
    }
}
