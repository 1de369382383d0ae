/*
 * Runs daily hotel-management events. Each is a GameEvent subclass whose Update receives a day
 * number and decides whether to act, usually by reading shared state from Game.GameDataManager and
 * opening a Game.Instance.PopBox dialog. The handler set as the dialog's onClickEvent gets the
 * pressed button index, applies money, reputation or staff changes, and sets IsDone to end the
 * event; handlers that leave IsDone unset let the event keep running. Department events pick a
 * period, a chance and a level from the department's tiredness. Events that keep state across days
 * write it as XML attribute text in SaveOther and read it back in OpenOther under the same
 * attribute names.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

//礼品赞助
public class ZanZhuEvent : GameEvent
{
    /// <summary>
    /// Sponsorship amount rolled in Update and paid only by the ad callback, so it must be kept
    /// between the popup and the ad finishing.
    /// </summary>
    private long tempMoney;

    public ZanZhuEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_zanzhu;
    }

    public ZanZhuEvent()
    {
        EventType = GameEventType.event_zanzhu;
    }

    /// <summary>
    /// The reputation reward equals the current hotel level; it fills the popup text and sets the
    /// amount actually granted.
    /// </summary>
    int GetZhanZhuSW()
    {
        int lvl = Game.GameDataManager.HotelLvl;
        return lvl;
    }

    /// <summary>
    /// Offers a sponsorship each time it runs: the money range scales with current funds, the popup
    /// shows it, and the reward waits for the ad flow started from Zhanzhubox. Always returns true.
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        int lvl = Game.GameDataManager.HotelLvl;
        // Floors: the low end never drops below 50,000 and the high end never below 100,000,
        // however little money the hotel has.
        long moneyMin = 50000;
        long moneyMax = moneyMin * 2;
        int randMin = 15;
        int randMax = 10;

        long money = Game.GameDataManager.HotelMoney;
        // The bounds are a fifteenth and a tenth of current money. Example: 3,000,000 gives
        // 200,000 to 300,000; 200,000 gives 13,333 and 20,000, which the floors lift to 50,000 and
        // 100,000.
        float randMinF = 1.0f / randMin;
        float randMaxF = 1.0f / randMax;
        long fanMoneyMin = (long)(money * randMinF);
        long fanMoneyMax = (long)(money * randMaxF);
        fanMoneyMin = Math.Max(moneyMin, fanMoneyMin);
        fanMoneyMax = Math.Max(moneyMax, fanMoneyMax);
        // Keeps the bounds ordered before the draw so Range gets the smaller value first.
        if (fanMoneyMax < fanMoneyMin)
        {
            long lastMax = fanMoneyMax;
            fanMoneyMax = fanMoneyMin;
            fanMoneyMin = lastMax;
        }
        // Long arguments bind to the float overload of Random.Range, so the drawn float is
        // truncated back to long.
        tempMoney = (long)(UnityEngine.Random.Range(fanMoneyMin, fanMoneyMax));

        // These two values only fill format arguments of the description text; the reputation roll
        // itself happens in the ad callback.
        int swRate = 40;
        int swVal = GetZhanZhuSW();
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(212);
        info.des = string.Format(LgManager.GetLgById(211), LgManager.GetMoneyStr(fanMoneyMin), LgManager.GetMoneyStr(fanMoneyMax), swRate, swVal);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isShowMoney = true;
        info.isShowClose = true;
        info.onClickEvent = Zhanzhubox;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    /// <summary>
    /// Button 0 starts an ad and leaves the event open until the ad callback runs; any other button
    /// declines and ends the event with no reward. Returns 1 on the ad path and 0 otherwise.
    /// </summary>
    int Zhanzhubox(int type)
    {
        if (type == 0)
        {
            PalyAdsInfo info = new PalyAdsInfo();
            info.palyAdsCallBack = ZhanzhuPlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
            return 1;
        }
        else
        {
            IsDone = true;
        }
        return 0;
    }

    /// <summary>
    /// Only a completed ad pays out; for any other ad state nothing changes and IsDone stays unset,
    /// so the event stays pending.
    /// </summary>
    void ZhanzhuPlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            int r = 0;
            // Range(0, 100) yields 0 to 99, so values 0 through 38 grant reputation equal to the
            // hotel level; otherwise r stays 0 and the report shows zero reputation.
            int randV = UnityEngine.Random.Range(0, 100);
            if (randV <= 38)
            {
                r = GetZhanZhuSW();
                Game.GameDataManager.AddShengWang(r);

            }
            // Pays the amount fixed in Update; it is not rolled again here.
            Game.GameDataManager.AddMoney(tempMoney);
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            // Counts the watched ad toward achievements before the report line and the toast are
            // written.
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            string logStr = string.Format(LgManager.GetLgById(213), LgManager.GetMoneyStr(tempMoney), r);
            Game.GameDataManager.AddReport(logStr);
            Game.Instance.LogTextUI.Show(logStr, LogType.LogType_good);
            IsDone = true;
        }
    }
}

//坏员工
public class HuaiYuanGongEvent : GameEvent
{
    /// <summary>
    /// Employees listed by the data manager in Update; read by the fee total, the firing loop, the
    /// loyalty penalty and the list view.
    /// </summary>
    List<PeopleInfo> badlist = new List<PeopleInfo>();

    public HuaiYuanGongEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_huaiyuangong;
    }

    public HuaiYuanGongEvent()
    {
        EventType = GameEventType.event_huaiyuangong;
    }

    /// <summary>
    /// Hands the list to the data manager to fill. With nobody listed the event ends without a
    /// popup; otherwise a three-button dialog offers fire (0), keep (1) or view list (2).
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        Game.GameDataManager.HuaiYuanGongEvent(badlist);
        if (badlist.Count == 0)
        {
            IsDone = true;
            return true;
        }

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        // The severance shown here comes from GetFireMoney, which BoxClick calls again when the
        // player chooses to fire.
        info.des = string.Format(LgManager.GetEventDes(64), LgManager.GetMoneyStr(GetFireMoney()));
        info.btnTitle[0] = LgManager.GetLgById(272);
        info.btnTitle[1] = LgManager.GetLgById(273);
        info.btnTitle[2] = LgManager.GetLgById(92);
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    /// <summary>
    /// Sums FireWages over every listed employee; the ref argument is a scratch value that is
    /// thrown away. An empty list gives 0.
    /// </summary>
    public long GetFireMoney( ) 
    {
        long fireMoney = 0;
        for (int i = 0; i < badlist.Count; ++i)
        {
            PeopleInfo info = badlist[i];
            int randV = 0;
            fireMoney += info.FireWages(ref randV);
        }

        return fireMoney;
    }

    /// <summary>
    /// Handles the main dialog. Every branch returns 1; the event ends only through BoxClick2 on
    /// the follow-up boxes.
    /// </summary>
    protected int BoxClick(int type)
    {
        if (type == 0)
        {
            long fireMoney = GetFireMoney();
            // Payment must succeed before anyone is removed; if funds are short, an error toast
            // appears, staff stay, and IsDone is not set.
            if (Game.GameDataManager.DeductMoney(fireMoney))
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(274), LogType.LogType_good);
                PopBoxInfo info2 = new PopBoxInfo(string.Empty);
                info2.title = string.Empty;
                info2.des = LgManager.GetEventDes(65);
                info2.btnTitle[0] = LgManager.GetLgById(34);
                info2.onClickEvent = BoxClick2;
                Game.Instance.PopBox.Show(info2);

                // Each listed employee is removed from the department given by their DepType; a
                // department that comes back null is skipped.
                for (int i = 0; i < badlist.Count; ++i)
                {
                    PeopleInfo info = badlist[i];
                    DepInfo depInfo = Game.GameDataManager.GetDepartInfo(info.DepType);
                    if (depInfo != null)
                    {
                        depInfo.DelPeople(info);
                    }
                }
                return 1;
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return 1;
            }
        }
        else if (type == 1)
        {
            // Keeping the listed staff costs loyalty among their coworkers instead of money.
            PopBoxInfo info2 = new PopBoxInfo(string.Empty);
            info2.title = string.Empty;
            info2.des = LgManager.GetEventDes(66);
            info2.btnTitle[0] = LgManager.GetLgById(34);
            info2.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(info2);
            for (int i = 0; i < badlist.Count; ++i)
            {
                PeopleInfo info = badlist[i];
                DepInfo depInfo = Game.GameDataManager.GetDepartInfo(info.DepType);
                if (depInfo != null)
                {
                    List<CellDataInfo> list;
                    depInfo.GetPeopleList(out list);

                    //随机选一些人,增加不满意度
                    int randmax = UnityEngine.Random.Range(1, 4);
                    // Range(1, 4) on ints gives 1 to 3 attempts per listed employee, each picking
                    // a random entry from that department's people list.
                    for (int j = 0; j < randmax; ++j)
                    {
                        // Stops once at most one entry is left, as in a department holding only
                        // the listed employee, so nobody else can be picked.
                        if (list.Count <= 1)
                        {
                            break;
                        }
                        int rindex = UnityEngine.Random.Range(0, list.Count);
                        PeopleInfo clickInfo = (PeopleInfo)list[rindex];
                        // A pick that lands on the listed employee still uses up an attempt. A
                        // coworker loses 2 to 5 loyalty and is removed from the local list, so the
                        // same person is not hit twice in this loop.
                        if (clickInfo != info)
                        {
                            clickInfo.Loyal -= UnityEngine.Random.Range(2, 6);//忠诚度减少
                            list.RemoveAt(rindex);
                        }
                    }
                }
            }
            return 1;
        }
        else if (type == 2)
        {
            // Shows the listed employees and returns without setting IsDone.
            Game.Instance.PeopleListUI.Show(badlist, LgManager.GetLgById(121));
            return 1;
        }
        return 1;
    }

    /// <summary>
    /// Shared close handler for the fired and kept outcomes; ends the event.
    /// </summary>
    public int BoxClick2(int type)
    {
        IsDone = true;
        return 0;
    }
}

//演唱会
public class YanChangHuiEvent : GameEvent
{
    /// <summary>
    /// Star name picked on the announcement day; saved and restored so later texts name the same
    /// star after a reload.
    /// </summary>
    string mingxin;

    /// <summary>
    /// endTime becomes EndDay, which the announcement shows as month and day.
    /// </summary>
    public YanChangHuiEvent(int beginTime, int endTime) : base(beginTime)
    {
        EndDay = endTime;
        Priority = EventPriority.high;
        EventType = GameEventType.event_yanchanghui;
    }

    public YanChangHuiEvent()
    {
        EndDay = 0;
        Priority = EventPriority.high;
        EventType = GameEventType.event_yanchanghui;
    }

    /// <summary>
    /// Writes the star name as an XML attribute fragment that OpenOther reads back by the same
    /// name.
    /// </summary>
    public override string SaveOther()
    {
        string str = string.Format("mingxin=\"{0}\"", mingxin);
        return str;
    }

    public override void OpenOther(System.Xml.XmlElement elm)
    {
        mingxin = elm.GetAttribute("mingxin");
    }

    /// <summary>
    /// Three stages keyed by the day index from GetWhatDay: 1 announces, GetDuration checks whether
    /// guests can be received, GetDuration + 1 shows the closing reward. Returns true for the first
    /// two stages and false otherwise, the reward stage included.
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        int dur = GetDuration();
        int toDay = GetWhatDay(day);
        // If GetDuration is 1, this branch wins and the check-in stage never runs.
        if (toDay == 1)
        {
            mingxin = LgManager.RandomMingXin();
            TimeInfo info = GlobaleData.GetTimeInfo(EndDay);
            PopBoxInfo pop = new PopBoxInfo(string.Empty);
            pop.title = string.Empty;
            pop.des = string.Format(LgManager.GetEventDes(13), info.month, info.day, mingxin);
            pop.btnTitle[0] = LgManager.GetLgById(34);
            pop.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(pop);
            return true;
        }
        else if (toDay == dur)
        {
            bool isCanCheck = Game.GameDataManager.GetIsCanCheckIn();
            int canUseRoomNum = Game.GameDataManager.GetCurCanUseRoomNum();
            // Success needs check-in allowed and at least one usable room; it only raises customer
            // flow through BoxClick2 and leaves the event running so the reward stage can follow.
            if (isCanCheck && 0 < canUseRoomNum)
            {
                PopBoxInfo pop = new PopBoxInfo(string.Empty);
                pop.title = string.Empty;
                pop.des = string.Format(LgManager.GetEventDes(14), mingxin);
                pop.btnTitle[0] = LgManager.GetLgById(34);
                pop.onClickEvent = BoxClick2;
                Game.Instance.PopBox.Show(pop);
            }
            else
            {
                // Both failure paths cost 10 SWJiang and end the event through BoxClick3, so the
                // reward stage is never reached; the message tells closed check-in apart from no
                // free rooms.
                if (!isCanCheck)
                {
                    PopBoxInfo pop = new PopBoxInfo(string.Empty);
                    pop.title = string.Empty;
                    pop.des = string.Format(LgManager.GetEventDes(44));
                    pop.btnTitle[0] = LgManager.GetLgById(34);
                    pop.onClickEvent = BoxClick3;
                    Game.Instance.PopBox.Show(pop);
                    Game.GameDataManager.SWJiangChange(-10);//威信下降
                }
                else
                {
                    PopBoxInfo pop = new PopBoxInfo(string.Empty);
                    pop.title = string.Empty;
                    pop.des = string.Format(LgManager.GetEventDes(59));
                    pop.btnTitle[0] = LgManager.GetLgById(34);
                    pop.onClickEvent = BoxClick3;
                    Game.Instance.PopBox.Show(pop);
                    Game.GameDataManager.SWJiangChange(-10);//威信下降
                }
            }
            return true;
        }
        else if (toDay == (1 + dur))
        {
            PopBoxInfo pop = new PopBoxInfo(string.Empty);
            pop.title = LgManager.GetLgById(132);
            pop.des = string.Format(LgManager.GetEventDes(45), Game.GameDataManager.GetHotleName2());
            pop.btnTitle[0] = LgManager.GetLgById(133);
            pop.onClickEvent = BoxClick4;
            Game.Instance.PopBox.Show(pop);
        }
        return false;
    }

    /// <summary>
    /// Acknowledges the announcement and leaves the event running.
    /// </summary>
    protected int BoxClick1(int type)
    {
        return 0;
    }

    /// <summary>
    /// Final reward of 30 reputation and 3 on the customer flow rate, then the event ends.
    /// </summary>
    protected int BoxClick4(int type)
    {
        int swv = 30;
        string str = string.Format(LgManager.GetLgById(134), swv);
        Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
        Game.GameDataManager.AddShengWang(swv);
        Game.GameDataManager.AddKeLiuLiangRate(3);
        IsDone = true;
        return 0;
    }

    /// <summary>
    /// Adds 2 to the customer flow rate on concert day without ending the event.
    /// </summary>
    protected int BoxClick2(int type)
    {
        Game.GameDataManager.AddKeLiuLiangRate(2);
        return 0;
    }

    protected int BoxClick3(int type)
    {
        IsDone = true;
        return 0;
    }
}


//行政部门
public class XingZhengBuEvent : GameEvent
{
    /// <summary>
    /// Level from the latest tiredness band, 0 to 4, or 5 when a cooldown ends under high
    /// tiredness.
    /// </summary>
    int curTridLvl = 0;
    /// <summary>
    /// Days left in the cooldown set by the repeated level-4 incident; while positive, Update
    /// counts it down and skips everything else.
    /// </summary>
    int coolDay = 0;
    /// <summary>
    /// True until a level-4 incident happens; any incident at levels 0 to 3 sets it back, so the
    /// harsher level-4 branch needs two level-4 incidents with none of those in between.
    /// </summary>
    bool isFirstJG = true;

    public XingZhengBuEvent(int beginTime) : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_xingzhengbu;
    }

    public XingZhengBuEvent()
    {
        EndDay = -1;
        EventType = GameEventType.event_xingzhengbu;
    }

    /// <summary>
    /// Stores the three state fields as XML attributes, the flag as 1 or 0; OpenOther parses the
    /// same names.
    /// </summary>
    public override string SaveOther()
    {
        string str = string.Format("curlvl=\"{0}\" coolday=\"{1}\" isfirstjg=\"{2}\"", curTridLvl, coolDay, isFirstJG?1:0);
        return str;
    }

    /// <summary>
    /// int.Parse throws if an attribute is missing or not numeric, since GetAttribute then returns
    /// an empty string.
    /// </summary>
    public override void OpenOther(System.Xml.XmlElement elm)
    {
        curTridLvl = int.Parse(elm.GetAttribute("curlvl"));
        coolDay = int.Parse(elm.GetAttribute("coolday"));
        isFirstJG = int.Parse(elm.GetAttribute("isfirstjg")) == 1;
    }

    //xingzheng
    public override bool Update(int day)
    {
        base.Update(day);

        int dur = GetDuration();
        int toDay = GetWhatDay(day);

        DepInfo info = Game.GameDataManager.GetDepartInfo(DepType.DepType_xingzheng);
        float tired = info.GetTired();
        int pepleNum = info.PeopleCount();
        bool isCanCheck = Game.GameDataManager.GetIsCanCheckIn();

        int canUseRoomNum = Game.GameDataManager.GetCurCanUseRoomNum();
        // Fewer than 5 usable rooms counts the same as check-in being closed.
        if (canUseRoomNum < 5)
        {
            isCanCheck = false;
        }

        // The staff and check-in gate applies only with no cooldown running, so a cooldown keeps
        // ticking even if the department empties.
        if (coolDay == 0)
        {
            if (pepleNum == 0 || !isCanCheck)
            {
                return false;
            }
        }

        int day0 = 5;
        float r0 = 0;
        int rlvl = curTridLvl;
        // Bands are tested from the highest tiredness down. Example: tiredness 2.0 fails the 2.5
        // test and passes 1.9, so incidents can happen on days divisible by 20 with a 50% chance
        // at level 3.
        if (2.5f < tired)
        {
            day0 = 12;
            r0 = 0.5f;
            curTridLvl = 4;
        }
        else if (1.9f < tired)
        {
            day0 = 20;
            r0 = 0.5f;
            curTridLvl = 3;
        }
        else if (1.3f < tired)
        {
            day0 = 30;
            r0 = 0.2f;
            curTridLvl = 2;
        }
        else if (1f < tired)
        {
            day0 = 35;
            r0 = 0.1f;
            curTridLvl = 1;
        }
        else
        {
            day0 = 45;
            r0 = 0.01f;
            curTridLvl = 0;
        }
        // Each call lowers coolDay by one and exits until it reaches 0. On that call a band of
        // level 3 or more becomes level 5 with period 1 and chance 1, so the check below passes
        // except on a roll of exactly 1.
        if (0 < coolDay)
        {
            coolDay--;
            if (coolDay == 0)
            {
                if (3 <= curTridLvl)
                {
                    curTridLvl = 5;
                    day0 = 1;
                    r0 = 1;
                }
            }
            else
            {
                return false;
            }
            
        }

        string talkStr = string.Empty;
        PopBoxInfo info2 = new PopBoxInfo(string.Empty);
        // An incident needs the day to be a multiple of the band period and a float roll below the
        // band's chance.
        if (day % day0 == 0 && UnityEngine.Random.Range(0, 1.0f) < r0)
        {
            // Levels 0 to 2 only change reputation (+2, -2, -4) and set the repeat flag back to
            // true.
            if (curTridLvl == 0)
            {
                int[] lgIdArr = { 42 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                talkStr = LgManager.GetEventDes(lgIdArr[r]);
                Game.GameDataManager.AddShengWang(2);
                isFirstJG = true;
            }
            else if (curTridLvl == 1)
            {
                int[] lgIdArr = { 16, 17, 18 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                talkStr = LgManager.GetEventDes(lgIdArr[r]);
                Game.GameDataManager.AddShengWang(-2);
                isFirstJG = true;
            }
            else if (curTridLvl == 2)
            {
                int[] lgIdArr = { 19, 20 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                talkStr = LgManager.GetEventDes(lgIdArr[r]);
                Game.GameDataManager.AddShengWang(-4);
                isFirstJG = true;
            }
            else if (curTridLvl == 3)
            {
                int[] lgIdArr = { 23, 24 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                long money = Game.GameDataManager.HotelMoney;
                int lvl = Game.GameDataManager.HotelLvl;
                // Example: hotel level 3, a multiplier roll of 2 (from 0 to 4) and 10,000,000 in
                // funds give 5,000 + 60,000 + 10,000 = 75,000, capped at 300,000. The return value
                // of DeductMoney2 is what the message reports.
                int baseMoney = 5000 + 10000 * lvl * UnityEngine.Random.Range(0, 5) + (int)(money * 0.001f);
                baseMoney = Mathf.Min(300000, baseMoney);
                int dm0 = Game.GameDataManager.DeductMoney2(baseMoney);
                Game.GameDataManager.AddShengWang(-10);
                talkStr = string.Format(LgManager.GetEventDes(lgIdArr[r]), LgManager.GetMoneyStr(dm0));
                info2.isShowMoney = true;
                isFirstJG = true;
            }
            else if (curTridLvl == 4 && isFirstJG)
            {
                isFirstJG = false;
                int[] lgIdArr = { 21 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                long money = Game.GameDataManager.HotelMoney;
                int lvl = Game.GameDataManager.HotelLvl;
                int baseMoney = 20000 + 10000 * lvl * UnityEngine.Random.Range(1, 5) + (int)(money * 0.01f);
                baseMoney = Mathf.Min(8888888, baseMoney);
                int dm0 = Game.GameDataManager.DeductMoney2(baseMoney);
                talkStr = string.Format(LgManager.GetEventDes(lgIdArr[r]), LgManager.GetMoneyStr(dm0));
                Game.GameDataManager.AddShengWang(-20);
                info2.isShowMoney = true;
            }
            else  if (curTridLvl == 4 && !isFirstJG)
            {
                int[] lgIdArr = { 22 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                long money = Game.GameDataManager.HotelMoney;
                int lvl = Game.GameDataManager.HotelLvl;
                int baseMoney = 100000 + 50000 * lvl * UnityEngine.Random.Range(1, 5) + (int)(money * 0.01f);
                baseMoney = Mathf.Min(1000000, baseMoney);
                int dm0 = Game.GameDataManager.DeductMoney2(baseMoney);
                Game.GameDataManager.AddShengWang(-30);
                coolDay = 30;
                talkStr = string.Format(LgManager.GetEventDes(lgIdArr[r]), LgManager.GetMoneyStr(dm0), coolDay);
                info2.isShowMoney = true;

            }
            else if (5 <= curTridLvl)
            {
                int[] lgIdArr = { 43 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                talkStr = string.Format(LgManager.GetEventDes(lgIdArr[r]));

            }
            info2.title = string.Empty;
            info2.des = talkStr;
            info2.btnTitle[0] = LgManager.GetLgById(34);
            info2.onClickEvent = BoxClick1;
            // Level 5 sets BoxClick2 and a different button label and pauses the turn loop before
            // the box opens, so the click returns to the main UI and ends the event.
            if(5 <= curTridLvl)
            {
                info2.onClickEvent = BoxClick2;
                info2.btnTitle[0] = LgManager.GetLgById(131);
                Game.TurnBased.IsPause = true;
            }
            Game.Instance.PopBox.Show(info2);
        }
        
        return true;

    }

    /// <summary>
    /// Plain acknowledgement; the event stays active for later days.
    /// </summary>
    protected int BoxClick1(int type)
    {
        return 0;
    }

    protected int BoxClick2(int type)
    {
        Game.Instance.BackToMainUI();
        IsDone = true;
        return 0;
    }
}

//财务部门
public class CaiWuBuEvent : GameEvent
{
    public CaiWuBuEvent(int beginTime) : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_caiwubu;
    }

    public CaiWuBuEvent()
    {
        EndDay = -1;
        EventType = GameEventType.event_caiwubu;
    }

    /// <summary>
    /// Daily check on the finance department, gated only by it having staff. Tiredness of 1 or less
    /// returns false; above that, incidents on days divisible by the band period cost money and
    /// reputation. Returns true when a band applies, whether or not anything fired.
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        int dur = GetDuration();
        int toDay = GetWhatDay(day);
        DepInfo info = Game.GameDataManager.GetDepartInfo(DepType.DepType_caiwu);
        float tired = info.GetTired();
        int pepleNum = info.PeopleCount();
        if (pepleNum == 0)
        {
            return false;
        }

        int day0 = 5;
        float r0 = 0;
        int rlvl = 0;
        // The top band waits 55 days with a 60% chance; the others share a 20-day period with 50%,
        // 20% and 10%. Example: tiredness 2.4 is in the over-2 band, so day 40 fires on a roll
        // below 0.2.
        if (4 < tired)
        {
            day0 = 55;
            r0 = 0.6f;
            rlvl = 4;
        }
        else if (3 < tired)
        {
            day0 = 20;
            r0 = 0.5f;
            rlvl = 3;
        }
        else if (2 < tired)
        {
            day0 = 20;
            r0 = 0.2f;
            rlvl = 2;
        }
        else if (1 < tired)
        {
            day0 = 20;
            r0 = 0.1f;
            rlvl = 1;
        }
        else
        {
            return false;
        }

        string talkStr = string.Empty;
        PopBoxInfo info2 = new PopBoxInfo(string.Empty);
        if (day % day0 == 0 && UnityEngine.Random.Range(0, 1.0f) < r0)
        {
            // At level 4, EscapeEvent yields the name used in the message; an empty name returns
            // false before any money moves.
            if (4 <= rlvl)
            {
                int[] lgIdArr = { 25};
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                string miName = info.EscapeEvent();
                if (miName == string.Empty)
                {
                    return false;
                }
                long money = Game.GameDataManager.HotelMoney;
                int lvl = Game.GameDataManager.HotelLvl;
                // Example: hotel level 2, a roll of 3 (from 0 to 4) and funds of 5,000,000 give
                // 100,000 + 600,000 + 5,000 = 705,000, under the 2,000,000 cap; 10 reputation is
                // lost.
                int baseMoney = 100000 + 100000 * lvl * UnityEngine.Random.Range(0, 5) + (int)(money * 0.001f);
                baseMoney = Mathf.Min(2000000, baseMoney);
                int dm0 = Game.GameDataManager.DeductMoney2(baseMoney);
                Game.GameDataManager.AddShengWang(-10);
                talkStr = string.Format(LgManager.GetEventDes(lgIdArr[r]), miName, LgManager.GetMoneyStr(dm0));
                info2.btnTitle[0] = LgManager.GetLgById(136);
            }
            else
            {
                int[] lgIdArr = { 46 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                long money = Game.GameDataManager.HotelMoney;
                int lvl = Game.GameDataManager.HotelLvl;
                // Levels 1 to 3: 10,000 + 5,000 × hotel level × a roll of 0 to 8 plus 0.01% of
                // funds, capped at 100,000, and 3 reputation lost. Example: level 2, roll 4, funds
                // 1,000,000 give 50,100.
                int baseMoney = 10000 + 5000 * lvl * UnityEngine.Random.Range(0, 9) + (int)(money * 0.0001f);
                baseMoney = Mathf.Min(100000, baseMoney);
                int dm0 = Game.GameDataManager.DeductMoney2(baseMoney);
                Game.GameDataManager.AddShengWang(-3);
                talkStr = string.Format(LgManager.GetEventDes(lgIdArr[r]), LgManager.GetMoneyStr(dm0));
                info2.btnTitle[0] = LgManager.GetLgById(137);
            }
            
            info2.title = string.Empty;
            info2.des = talkStr;
            info2.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info2);
        }

        return true;

    }

    /// <summary>
    /// Acknowledge-only; nothing in this class sets IsDone.
    /// </summary>
    protected int BoxClick1(int type)
    {
        return 0;
    }
}

//工程部门
public class GongChengBuEvent : GameEvent
{
    public GongChengBuEvent(int beginTime) : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_gongchengbu;
    }

    public GongChengBuEvent()
    {
        EndDay = -1;
        EventType = GameEventType.event_gongchengbu;
    }

    /// <summary>
    /// Daily check on the engineering department with the same staff and five-room check-in gate as
    /// administration. Every band uses a 23-day period; the chance grows with tiredness from 2% to
    /// 55%, and tiredness of 1 or less returns false.
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        int dur = GetDuration();
        int toDay = GetWhatDay(day);
        DepInfo info = Game.GameDataManager.GetDepartInfo(DepType.DepType_gongcheng);
        float tired = info.GetTired();
        int pepleNum = info.PeopleCount();

        bool isCanCheck = Game.GameDataManager.GetIsCanCheckIn();
        int canUseRoomNum = Game.GameDataManager.GetCurCanUseRoomNum();
        if(canUseRoomNum < 5)
        {
            isCanCheck = false;
        }
        if (pepleNum == 0 || !isCanCheck)
        {
            return false;
        }

        int day0 = 5;
        float r0 = 0;
        int rlvl = 0;
        // Above 2.5 tiredness the incident is level 2, otherwise level 1. Example: tiredness 2.7
        // on day 46 fires on a roll below 0.3 at level 2.
        if (3 < tired)
        {
            day0 = 23;
            r0 = 0.55f;
            rlvl = 2;
        }
        else if (2.5f < tired)
        {
            day0 = 23;
            r0 = 0.3f;
            rlvl = 2;
        }
        else if (1.5f < tired)
        {
            day0 = 23;
            r0 = 0.2f;
            rlvl = 1;
        }
        else if (1.1f < tired)
        {
            day0 = 23;
            r0 = 0.1f;
            rlvl = 1;
        }
        else if (1f < tired)
        {
            day0 = 23;
            r0 = 0.02f;
            rlvl = 1;
        }
        else
        {
            return false;
        }

        string talkStr = string.Empty;
        PopBoxInfo info2 = new PopBoxInfo(string.Empty);
        if (day % day0 == 0 && UnityEngine.Random.Range(0, 1.0f) < r0)
        {
            // Level 1 only shows one of three messages, with no cost.
            if (rlvl == 1)
            {
                int[] lgIdArr = { 27, 28, 29 };
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                talkStr = LgManager.GetEventDes(lgIdArr[r]);
                info2.btnTitle[0] = LgManager.GetLgById(34);
            }
            else
            {
                int[] lgIdArr = { 30, 31};
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                long money = Game.GameDataManager.HotelMoney;
                int lvl = Game.GameDataManager.HotelLvl;
                // Level 2 costs 500,000 + 20,000 × hotel level × a roll of 0 to 9 plus 0.1% of
                // funds, capped at 2,000,000, and 30 reputation. Example: a roll of 0 with no
                // funds still asks DeductMoney2 for 500,000.
                int baseMoney = 500000 + 20000 * lvl * UnityEngine.Random.Range(0, 10) + (int)(money * 0.001f);
                baseMoney = Mathf.Min(2000000, baseMoney);
                int dm0 = Game.GameDataManager.DeductMoney2(baseMoney);
                Game.GameDataManager.AddShengWang(-30);
                talkStr = string.Format(LgManager.GetEventDes(lgIdArr[r]), LgManager.GetMoneyStr(dm0));
                info2.isShowMoney = true;
                info2.btnTitle[0] = LgManager.GetLgById(137);
            }
            
            info2.title = string.Empty;
            info2.des = talkStr;
            info2.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info2, 34);
        }

        return true;

    }

    /// <summary>
    /// Acknowledge-only; nothing in this class sets IsDone.
    /// </summary>
    protected int BoxClick1(int type)
    {
        

        return 0;
    }


}

//客房部门
public class KeFangBuEvent : GameEvent
{
    public KeFangBuEvent(int beginTime) : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_kefangbu;
    }

    public KeFangBuEvent()
    {
        EndDay = -1;
        EventType = GameEventType.event_kefangbu;
    }

    /// <summary>
    /// Daily check on the housekeeping department with the staff and five-room gate; the tiredness
    /// thresholds, chances and levels match engineering, but the period is 30 days.
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        int dur = GetDuration();
        int toDay = GetWhatDay(day);
        DepInfo info = Game.GameDataManager.GetDepartInfo(DepType.DepType_kefang);
        float tired = info.GetTired();
        int pepleNum = info.PeopleCount();

        bool isCanCheck = Game.GameDataManager.GetIsCanCheckIn();
        int canUseRoomNum = Game.GameDataManager.GetCurCanUseRoomNum();
        if (canUseRoomNum < 5)
        {
            isCanCheck = false;
        }
        if (pepleNum == 0 || !isCanCheck)
        {
            return false;
        }

        int day0 = 5;
        float r0 = 0;
        int rlvl = 0;
        if (3 < tired)
        {
            day0 = 30;
            r0 = 0.55f;
            rlvl = 2;
        }
        else if (2.5f < tired)
        {
            day0 = 30;
            r0 = 0.3f;
            rlvl = 2;
        }
        else if (1.5f < tired)
        {
            day0 = 30;
            r0 = 0.2f;
            rlvl = 1;
        }
        else if (1.1f < tired)
        {
            day0 = 30;
            r0 = 0.1f;
            rlvl = 1;
        }
        else if (1f < tired)
        {
            day0 = 30;
            r0 = 0.02f;
            rlvl = 1;
        }
        else
        {
            return false;
        }

        string talkStr = string.Empty;
        PopBoxInfo info2 = new PopBoxInfo(string.Empty);
        if (day % day0 == 0 && UnityEngine.Random.Range(0, 1.0f) < r0)
        {
            // Level 1 shows one of five messages and costs 2 reputation.
            if (rlvl == 1)
            {
                int[] lgIdArr = { 32, 33, 34, 35, 36};
                int r = UnityEngine.Random.Range(0, lgIdArr.Length);
                talkStr = LgManager.GetEventDes(lgIdArr[r]);
                info2.btnTitle[0] = LgManager.GetLgById(34);
                info2.title = string.Empty;
                info2.des = talkStr;
                info2.onClickEvent = BoxClick1;
                Game.Instance.PopBox.Show(info2);
                Game.GameDataManager.AddShengWang(-2);
            }
            else
            {
                // Level 2 shows nothing now; it adds a PeiChangEvent beginning the next day to the
                // game event manager.
                PeiChangEvent pe = new PeiChangEvent(day + 1);
                Game.GameDataManager.GameEventM.AddGameEvent(pe);
                return true;
            }
        }

        return true;

    }

    /// <summary>
    /// Acknowledge-only; nothing in this class sets IsDone.
    /// </summary>
    protected int BoxClick1(int type)
    {
        return 0;
    }
}



//电明洲
public class DianMingZhouEvent : GameEvent
{
    /// <summary>
    /// Requests made so far; each one raises the next ask by 500.
    /// </summary>
    int comeSize = 0;
    /// <summary>
    /// Amount asked in the current request; it is recomputed before every dialog, which is why
    /// SaveOther leaves it out.
    /// </summary>
    int helpMoney = 0;
    /// <summary>
    /// Times the player has paid; two or more allow the likely reward when refusing later.
    /// </summary>
    int helpCount = 0;

    public DianMingZhouEvent(int beginTime) : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_dianmingzhou;
    }

    public DianMingZhouEvent()
    {
        EndDay = -1;
        EventType = GameEventType.event_dianmingzhou;
    }

    /// <summary>
    /// Saves request and payment counts as XML attributes; OpenOther parses them back by the same
    /// names.
    /// </summary>
    public override string SaveOther()
    {
        string str = string.Format("comesize=\"{0}\" helpcount=\"{1}\" ", comeSize, helpCount);
        return str; 
    }

    public override void OpenOther(System.Xml.XmlElement elm)
    {
        comeSize = int.Parse(elm.GetAttribute("comesize"));
        helpCount = int.Parse(elm.GetAttribute("helpcount"));
    }

    /// <summary>
    /// Makes a request on each day divisible by 4 and returns false on other days. The ask is 1,000
    /// plus 500 per earlier request, e.g. 2,500 when comeSize is 3. If funds are below the ask, it
    /// returns false and the request is not counted.
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        int dur = GetDuration();
        int toDay = GetWhatDay(day);
        string talkStr = string.Empty;
        if (day % 4 == 0)
        {
            long money = Game.GameDataManager.HotelMoney;
            helpMoney = comeSize * 500 + 1000;
            if (money < helpMoney)
            {
                return false;
            }

            if (comeSize == 0)
            {
                talkStr = string.Format(LgManager.GetEventDes(48), LgManager.GetMoneyStr(helpMoney));
            }
            else
            {
                talkStr = string.Format(LgManager.GetEventDes(49), LgManager.GetMoneyStr(helpMoney));
            }
            // The counter rises before the player answers, so the next ask grows by 500 whether or
            // not this one is paid.
            comeSize++;
        }
        else
        {
            return false;
        }
        PopBoxInfo info2 = new PopBoxInfo(string.Empty);
        info2.btnTitle[0] = LgManager.GetLgById(139);
        info2.btnTitle[1] = LgManager.GetLgById(140);
        info2.title = string.Empty;
        info2.des = talkStr;
        info2.isShowMoney = true;
        info2.onClickEvent = BoxClick1;
        Game.Instance.PopBox.Show(info2);
        return true;
    }

    /// <summary>
    /// Button 0 pays the ask and ends the event once five requests have been made; button 1 refuses
    /// and resolves through one of three random outcomes. Returns 1 for a refusal and 0 otherwise.
    /// </summary>
    protected int BoxClick1(int type)
    {
        if(type == 0)
        {
            Game.GameDataManager.DeductMoney2(helpMoney);
            helpCount++;
            // Paying an earlier request keeps the event alive until the next day divisible by 4.
            if(5 <= comeSize)
            {
                IsDone = true;
            }
        }
        else if (type == 1)
        {
            // Range(0, 100) < 4 hits 4 of 100 values: the turn loop is paused, an achievement
            // counter is bumped and saved, and BoxClick2 returns to the main UI.
            if (UnityEngine.Random.Range(0, 100) < 4)
            {
                PopBoxInfo info2 = new PopBoxInfo(string.Empty);
                info2.btnTitle[0] = LgManager.GetLgById(141);
                info2.title = string.Empty;
                info2.des = LgManager.GetEventDes(50);
                info2.isShowMoney = true;
                info2.onClickEvent = BoxClick2;
                Game.Instance.PopBox.Show(info2);
                Game.TurnBased.IsPause = true;
                Game.GameDataManager.ChengJiuM.AddFeiQiuCount();
                Game.GameDataManager.SaveChengJiu();
            }
            else if(2 <= helpCount && UnityEngine.Random.Range(0, 100) < 90)
            {
                PopBoxInfo info2 = new PopBoxInfo(string.Empty);
                info2.btnTitle[0] = LgManager.GetLgById(143);
                info2.title = string.Empty;
                int m = 8888;
                info2.des = string.Format(LgManager.GetEventDes(52), LgManager.GetMoneyStr(m));
                info2.isShowMoney = true;
                info2.onClickEvent = BoxClick3;
                Game.Instance.PopBox.Show(info2);
                Game.GameDataManager.SWJiangChange(1);
            }
            else
            {
                long money = Game.GameDataManager.HotelMoney;
                // Otherwise a penalty of 10,000 to 19,999 is requested, since int Range excludes
                // the top; the amount DeductMoney2 returns is the one shown, and SWJiang drops by
                // 1 or 2.
                int jm = UnityEngine.Random.Range(10000, 20000);
                jm = Game.GameDataManager.DeductMoney2(jm);
                PopBoxInfo info2 = new PopBoxInfo(string.Empty);
                info2.btnTitle[0] = LgManager.GetLgById(34);
                info2.title = string.Empty;
                info2.des = string.Format(LgManager.GetEventDes(51), LgManager.GetMoneyStr(jm));
                info2.isShowMoney = true;
                info2.onClickEvent = BoxClick4;
                Game.Instance.PopBox.Show(info2);
                int sw = UnityEngine.Random.Range(1, 3);
                Game.GameDataManager.SWJiangChange(-sw);
            }
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Returns to the main UI and ends the event.
    /// </summary>
    protected int BoxClick2(int type)
    {
        Game.Instance.BackToMainUI();
        IsDone = true;
        return 0;
    }

    /// <summary>
    /// Pays the 8,888 promised in the reward message, logs it and ends the event.
    /// </summary>
    protected int BoxClick3(int type)
    {
        IsDone = true;
        int m = 8888;
        Game.GameDataManager.AddMoney(m);
        string strLog = string.Format(LgManager.GetLgById(142), LgManager.GetMoneyStr(m));
        Game.Instance.LogTextUI.Show(strLog, LogType.LogType_good);

        return 0;
    }

    /// <summary>
    /// Closes the penalty outcome and ends the event.
    /// </summary>
    protected int BoxClick4(int type)
    {
        IsDone = true;
        return 0;
    }
}

//解锁餐饮项目
public class UnlockCanYinBuEvent : GameEvent
{

    public UnlockCanYinBuEvent(int beginTime) : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_unlockcanyinbu;
    }

    public UnlockCanYinBuEvent()
    {
        EndDay = -1;
        EventType = GameEventType.event_unlockcanyinbu;
    }

    /// <summary>
    /// Ends itself once the catering department is open. Until then, each call at or above the
    /// department's unlock level has a 20% chance to show a notice naming it, and the event ends
    /// only when that notice is dismissed; otherwise it returns false.
    /// </summary>
    public override bool Update(int day)
    {
        base.Update(day);

        int dur = GetDuration();
        int toDay = GetWhatDay(day);
        string talkStr = string.Empty;

        int lvl = Game.GameDataManager.HotelLvl;

        DepInfo info = Game.GameDataManager.GetDepartInfo(DepType.DepType_canyin);
        if (info.IsOpen) 
        {
            IsDone = true;
            return true;
        }
        // Range(0, 1.0f) <= 0.2f gives about one chance in five per call, so the notice may take
        // several days to appear.
        if(info.GetUnLockLvl() <= lvl && UnityEngine.Random.Range(0, 1.0f) <= 0.2f)
        {
            long money = Game.GameDataManager.HotelMoney;
            talkStr = string.Format(LgManager.GetEventDes(53), info.GetName ());
            PopBoxInfo info2 = new PopBoxInfo(string.Empty);
            info2.btnTitle[0] = LgManager.GetLgById(34);
            info2.title = string.Empty;
            info2.des = talkStr;
            info2.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info2);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ends the event when the unlock notice is dismissed.
    /// </summary>
    protected int BoxClick1(int type)
    {
        IsDone = true;
        return 0;
    }



}
