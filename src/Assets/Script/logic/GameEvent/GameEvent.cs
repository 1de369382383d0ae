/*
 * Runs the day-based event queue. GameEventManager keeps one list of GameEvent objects,
 * DailySettlement adds new events at calendar-driven or random offsets, and UpdateEvent steps
 * pending events in priority order until one reports that it acted. Each event decides in Update
 * whether to raise a pop-up box or change game data, based on how many days have passed since
 * BeginDay. It sets IsDone when finished, and the manager then drops it. Events persist as <event>
 * XML elements; on load the manager rebuilds each object from its numeric type through
 * CreatGameEventByType and lets the object read its own attributes.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Waits for the kangle department to become unlockable, then announces it in a one-button box with
/// a 20% chance per step. EndDay is -1 and there is no day check, so it retries every day until the
/// department is open or the box callback runs.
/// </summary>
public class UnlockKanLeBuEvent : GameEvent
{
    public UnlockKanLeBuEvent(int beginTime)
        : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_unlockkanglebu;
    }
    /// <summary>
    /// The parameterless form is what CreatGameEventByType uses on load; GameEvent.Open then
    /// overwrites BeginDay, EndDay and StepDay from the saved element.
    /// </summary>
    public UnlockKanLeBuEvent()
        : base()
    {
        EndDay = -1;
        EventType = GameEventType.event_unlockkanglebu;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        int duration = GetDuration();
        int whatDay = GetWhatDay(day);
        DepInfo depInfo = Game.GameDataManager.GetDepartInfo(DepType.DepType_kangle);
        // An already open department ends the event at once. Returning true still counts as an
        // event that acted, so UpdateEvent stops stepping other events for this call.
        if (depInfo.IsOpen)
        {
            IsDone = true;
            return true;
        }
        string str = string.Empty;
        int hotelLvl = Game.GameDataManager.HotelLvl;
        // The roll happens only once the hotel level has reached the department's unlock level;
        // below that the method returns false and the event stays queued for a later day.
        if (depInfo.GetUnLockLvl() <= hotelLvl)
        {
            // Random.Range with float bounds can return both ends, so r <= 0.2 passes on roughly
            // one step in five.
            float r = Random.Range(0f, 1f);
            if (r <= 0.2f)
            {
                long moey = Game.GameDataManager.HotelMoney;
                // Event description 54 is a format string whose {0} receives the department name.
                str = string.Format(LgManager.GetEventDes(54), depInfo.GetName());
                PopBoxInfo onlyOneBTninfo = new PopBoxInfo(string.Empty);
                onlyOneBTninfo.btnTitle[0] = LgManager.GetLgById(34);
                onlyOneBTninfo.title = string.Empty;
                onlyOneBTninfo.des = str;
                // The event ends only when this callback runs; until then it stays in the list and
                // keeps being stepped.
                onlyOneBTninfo.onClickEvent = BoxClick1;
                Game.Instance.PopBox.Show(onlyOneBTninfo, 0);
                return true;
            }
        }
        return false;
    }
    protected int BoxClick1(int type)
    {
        IsDone = true;
        return 0;
    }
}
/// <summary>
/// Scripted sequence keyed on the day within the event (GetWhatDay, 1 on BeginDay): information
/// boxes on days 1, 6, 15, 17 and 90, a pay-or-refuse choice on day 20, and a customer-flow boost
/// on every step after day 15. High priority puts it ahead of medium and low events in UpdateEvent.
/// Matching is exact, so a day on which this event is not stepped misses its box.
/// </summary>
public class XinGuanEvent : GameEvent
{
    public XinGuanEvent(int beginTime)
        : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_xinguan;
        Priority = EventPriority.high;
    }
    public XinGuanEvent()
        : base()
    {
        EndDay = -1;
        EventType = GameEventType.event_xinguan;
        Priority = EventPriority.high;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        int duration = GetDuration();
        int whatDay = GetWhatDay(day);
        bool result = false;
        // day2 doubles as the threshold for the boost below, so changing it moves both the third
        // box and the start of the boost.
        int day2 = 15;
        int day3 = 90;
        if (whatDay == 1)
        {
            PopBoxInfo bi = new PopBoxInfo(string.Empty);
            bi.btnTitle[0] = LgManager.GetLgById(34);
            bi.title = string.Empty;
            bi.des = LgManager.GetLgById(167);
            bi.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(bi, 0);
            result = true;
        }
        else if (whatDay == 6)
        {
            PopBoxInfo bi = new PopBoxInfo(string.Empty);
            bi.btnTitle[0] = LgManager.GetLgById(34);
            bi.title = string.Empty;
            bi.des = LgManager.GetLgById(168);
            bi.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(bi, 0);
            result = true;
        }
        else if (whatDay == day2)
        {
            PopBoxInfo bi = new PopBoxInfo(string.Empty);
            bi.btnTitle[0] = LgManager.GetLgById(34);
            bi.title = string.Empty;
            bi.des = LgManager.GetLgById(169);
            bi.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(bi, 0);
            result = true;
        }
        else if (whatDay == 17)
        {
            PopBoxInfo bi = new PopBoxInfo(string.Empty);
            bi.btnTitle[0] = LgManager.GetLgById(34);
            bi.title = string.Empty;
            bi.des = LgManager.GetLgById(170);
            bi.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(bi, 0);
            result = true;
        }
        else if (whatDay == 20)
        {
            // Random.Range with int bounds excludes the upper one, so the demand is 10000 times
            // 5..9, i.e. 50000 to 90000. It is kept in tempMoney because BoxClick2 runs later and
            // reads it.
            tempMoney = 10000 * Random.Range(5, 10);
            PopBoxInfo bi = new PopBoxInfo(string.Empty);
            bi.btnTitle[0] = LgManager.GetLgById(173);   //赔偿
            bi.btnTitle[1] = LgManager.GetLgById(116);  //拒绝
            bi.title = string.Empty;
            bi.des = string.Format(LgManager.GetLgById(171), LgManager.GetMoneyStr(tempMoney));
            bi.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(bi, 0);
            result = true;
        }
        else if (whatDay == day3)
        {
            PopBoxInfo bi = new PopBoxInfo(string.Empty);
            bi.btnTitle[0] = LgManager.GetLgById(34);
            bi.title = string.Empty;
            bi.des = LgManager.GetLgById(172);
            bi.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(bi, 0);
            result = true;
            // Day 90 is the only place the event finishes. Its box and IsDone come in the same
            // step, and the boost below still applies once more on that step.
            IsDone = true;
        }
        else
        {
            result = false;
        }

        // Runs on every step from day 16 on, whether or not a box was shown and regardless of
        // result.
        if (day2 < whatDay)
        {
            //增加客流量
            Game.GameDataManager.AddKeLiuLiangRate(0.3f);
        }
        return result;
    }
    /// <summary>
    /// Plain acknowledgement; the boxes other than the day-20 one carry no consequence.
    /// </summary>
    protected int BoxClick1(int type)
    {
        return 0;
    }
    /// <summary>
    /// Set on day 20 by Update and read by BoxClick2, so the choice must follow that step.
    /// </summary>
    int tempMoney = 0;
    /// <summary>
    /// type is the index of the pressed button: 0 is the first (pay), and any other value counts as
    /// refusal.
    /// </summary>
    protected int BoxClick2(int type)
    {
        if (type == 0)
        {
            // DeductMoney reports whether the money was taken. On success ShengWang rises by
            // Random.Range(8, 13), i.e. 8 to 12, and text 134 shows that amount.
            if (Game.GameDataManager.DeductMoney(tempMoney))
            {
                int v = Random.Range(8, 13);
                string d = string.Format(LgManager.GetLgById(134), v);
                Game.GameDataManager.AddShengWang(v);
                Game.Instance.LogTextUI.Show(d, LogType.LogType_good);
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                // When the money cannot be deducted, nothing else changes and 1 is returned
                // instead of 0.
                return 1;
            }
        }
        else
        {
            // Refusal costs 5 to 9 ShengWang, the upper bound again being exclusive.
            int v = Random.Range(5, 10);
            string d = string.Format(LgManager.GetLgById(174), v);
            Game.Instance.LogTextUI.Show(d, LogType.LogType_error);
            Game.GameDataManager.AddShengWang(-v);
        }
        return 0;
    }
}

/// <summary>
/// Base event: BeginDay is the first day it may run, StepDay counts steps already taken, and Update
/// is the hook subclasses override. The base Update does nothing and returns false, so a plain
/// GameEvent never acts.
/// </summary>
public class GameEvent
{
    /// <summary>
    /// EndDay starts equal to BeginDay, a one-day span; the subclasses shown replace it with -1.
    /// </summary>
    public GameEvent(int beginDay)
    {
        BeginDay = beginDay;
        EndDay = beginDay;
        StepDay = 0;
        IsDone = false;
        Priority = EventPriority.low;
    }
    public GameEvent()
    {
        BeginDay = 0;
        EndDay = 0;
        StepDay = 0;
        IsDone = false;
        Priority = EventPriority.low;
    }
    public EventPriority Priority
    {
        get;
        set;
    }
    public GameEventType EventType
    {
        get;
        set;
    }
    public int BeginDay
    {
        get;
        protected set;
    }
    public int EndDay
    {
        get;
        protected set;
    }

    public int StepDay
    {
        get;
        protected set;
    }

    //是否有启动条件
    public virtual bool IsCanBegin(int day)
    {
        // Step increments StepDay after each run, so the threshold moves one day per step. With
        // BeginDay 10 the event runs on day 10 (10 <= 10), then needs day 11, then 12. If the day
        // jumps ahead, the event runs on each later call until the threshold catches up.
        int limitDay = this.BeginDay + StepDay;
        if (limitDay <= day)
        {
            return true;
        }
        return false;
    }

    public virtual void Stop()
    {
        this.IsDone = true;
    }

    /// <summary>
    /// Inclusive count: BeginDay 10 and EndDay 12 give 3.
    /// </summary>
    protected int GetDuration()
    {
        return EndDay - BeginDay + 1;
    }
    /// <summary>
    /// 1-based: BeginDay itself is day 1, so BeginDay 10 and day 15 give 6.
    /// </summary>
    protected int GetWhatDay(int day)
    {
        return day - BeginDay + 1;
    }
    //是否结束
    public bool IsDone
    {
        get;
        protected set;
    }

    //事件步进
    public virtual bool Step(int day)
    {
        // The check comes before the increment, and the increment happens whether or not Update
        // reports that it acted.
        if (IsCanBegin(day))
        {
            StepDay++;
            return Update(day);
        }
        return false;
    }

    public virtual bool Update(int day)
    {
        return false;
    }
    public virtual string Save()
    {
        string saveorther = SaveOther();
        // Values are written as integers, with EventType cast to int. SaveOther's text is pasted
        // raw inside the tag, so an override must return well-formed attribute text.
        string str = string.Format("<event type=\"{0}\" beginday=\"{1}\" endday=\"{2}\" stepday=\"{3}\" {4} /> ",(int)this.EventType,this.BeginDay, this.EndDay, this.StepDay, saveorther);
        return str;
    }
    public virtual void Open(XmlElement elm)
    {
        // Each attribute must be present and numeric, or int.Parse throws. IsDone and Priority are
        // not read; they keep what the parameterless constructor set.
        EventType = (GameEventType)int.Parse(elm.GetAttribute("type"));
        this.BeginDay = int.Parse(elm.GetAttribute("beginday"));
        this.EndDay = int.Parse(elm.GetAttribute("endday"));
        this.StepDay = int.Parse(elm.GetAttribute("stepday"));
        // Subclasses read their extra attributes in OpenOther, after the base fields are set.
        this.OpenOther(elm);
    }
    public virtual string SaveOther()
    {
        string str = string.Empty;
        return str;
    }
    public virtual void OpenOther(XmlElement elm)
    {

    }

}

public class GameEventManager : IGameManager
{
    /// <summary>
    /// Kept in insertion order; priority is applied only when UpdateEvent copies events out.
    /// </summary>
    List<GameEvent> gameEventList = new List<GameEvent>();
    public GameEventManager()
    {
    }
    public void InitInfo()
    {
    }
    //添加事件
    public void AddGameEvent(GameEvent gameevent)
    {
        gameEventList.Add(gameevent);
    }
    public void RemoveGameEvent(GameEvent gameevent)
    {
        gameEventList.Remove(gameevent);
    }

    /// <summary>
    /// Returns the oldest queued event regardless of priority or IsDone, or null when the list is
    /// empty.
    /// </summary>
    public GameEvent TopGameEvent()
    {
        int count = gameEventList.Count;
        if (0 < count)
        {
            return gameEventList[0];
        }
        return null;
    }
    public void RemoveAllEvent()
    {
        gameEventList.Clear();
    }
    public void DailySettlement(int day)
    {
        // Calendar fields come from GlobaleData.GetTimeInfo, in its 12-month, 30-day scheme;
        // totalDay 1 is year 1, month 1, day 1.
        TimeInfo time = GlobaleData.GetTimeInfo(day);
        int totalDay = time.totalDay;
        // Day one queues the department events at fixed offsets from the start; each is dated by
        // its constructor argument, not started now.
        if (totalDay == 1)
        {
            XingZhengBuEvent xzevent = new XingZhengBuEvent(time.totalDay + 37);
            gameEventList.Add(xzevent);

            CaiWuBuEvent cai = new CaiWuBuEvent(time.totalDay + 48);
            gameEventList.Add(cai);

            GongChengBuEvent goncc = new GongChengBuEvent(time.totalDay + 55);
            gameEventList.Add(goncc);

            KeFangBuEvent ke = new KeFangBuEvent(time.totalDay + 50);
            gameEventList.Add(ke);

            UnlockCanYinBuEvent can = new UnlockCanYinBuEvent(totalDay + 3);
            gameEventList.Add(can);

            UnlockKanLeBuEvent kl = new UnlockKanLeBuEvent(totalDay + 5);
            gameEventList.Add(kl);
        }
        // Happens once per game, on year 2, December 1. The begin day is 7 plus Random.Range(2,
        // 10), i.e. 9 to 16 days later.
        if (time.year == 2 && time.month == 12 && time.day == 1)
        {
            int tday = totalDay + 7 + Random.Range(2, 10);
            XinGuanEvent xin = new XinGuanEvent(tday);
            gameEventList.Add(xin);
        }

        // Monthly block on the first of each month. totalDay 1 also lands here, which is why the
        // concert branch below can test totalDay == 1.
        if (time.day == 1)
        {
            //无人管理
            NoPeopleEvent nop = new NoPeopleEvent(time.totalDay + 9);
            gameEventList.Add(nop);

            //本月月底
            int curMaxDay = GlobaleData.GetTimeMonthEnd(time);
            //月底还款
            PayoffEvent po = new PayoffEvent(curMaxDay);
            // curMaxDay, from GetTimeMonthEnd, is the totalDay of day 30 of this month, so all the
            // month-end events share one BeginDay.
            gameEventList.Add(po);
            //其他人生日
            OtherBirthdayEvent bir = new OtherBirthdayEvent(curMaxDay);
            gameEventList.Add(bir);

            if (time.month == 12)
            {
                NianZhongJiangEvent zhong = new NianZhongJiangEvent(curMaxDay);
                gameEventList.Add(zhong);
            }

            //退休
            TuiXiuEvent tui = new TuiXiuEvent(curMaxDay);
            gameEventList.Add(tui);


            // Year 1, March only: begins 2 plus Random.Range(2, 20) days after the 1st, i.e. 4 to
            // 21 days.
            if (time.year==1 && time.month == 3)
            {
                int tday = totalDay + 2 + UnityEngine.Random.Range(2, 20);
                DongEvent dong = new DongEvent(tday);
                gameEventList.Add(dong);
            }

            //添加电竞比赛
            if (time.year == 1 && time.month == 2)
            {
                // 1 to 6 days into February of year 1.
                int offsetday = UnityEngine.Random.Range(1, 7);
                int tday = time.totalDay + offsetday;
                DianMingZhouEvent dzev = new DianMingZhouEvent(tday);
                gameEventList.Add(dzev);
            }
            //月底离职
            LeaveJobEvent leave = new LeaveJobEvent(curMaxDay);
            gameEventList.Add(leave);

            // && binds tighter than ||, so the event comes in April of year 4, or from year 7 on
            // with a 5% chance each month. It is dated 5 to 17 days before month end; for example,
            // day 30 minus 12 gives day 18.
            if (time.year == 4 && time.month == 4 || (6<time.year && Random.Range(0f,1f)<=0.05f))
            {
                int whichDay = UnityEngine.Random.Range(5, 18);
                HuaiYuanGongEvent huai = new HuaiYuanGongEvent(curMaxDay - whichDay);
                gameEventList.Add(huai);
            }

            // 15% chance per month, dated 1 to 9 days before month end.
            if (Random.Range(0f, 1f) <= 0.15f)
            {
                //广告
                int offsetday = UnityEngine.Random.Range(1, 10);
                int tday = curMaxDay - offsetday;
                PlayAdsEvent ad = new PlayAdsEvent(tday);
                gameEventList.Add(ad);
            }
            //添加陪偿事件
            if (Random.Range(0f, 1f) <= 0.09f)
            {
                int tday = totalDay + UnityEngine.Random.Range(1, 10);
                PeiChangEvent peic = new PeiChangEvent(tday);
                gameEventList.Add(peic);
            }
            // On totalDay 1 the YuYue event and a concert built with totalDay+2 and totalDay+4 are
            // always added; in later months a concert comes with a 5% chance.
            if (totalDay == 1 || Random.Range(0f, 1f) <= 0.05f)
            {
                if (totalDay == 1)
                {
                    YuYueEvent yuev = new YuYueEvent(totalDay + 1);
                    gameEventList.Add(yuev);

                    YanChangHuiEvent yanev = new YanChangHuiEvent(totalDay + 2, totalDay + 4);
                    gameEventList.Add(yanev);
                }
                else
                {
                    //添加演唱会
                    int offset = UnityEngine.Random.Range(3, 8);
                    int offset2 = UnityEngine.Random.Range(6, 14);
                    // Starts 3 to 7 days away; the second argument lies 6 to 13 days after that
                    // start.
                    YanChangHuiEvent yanev = new YanChangHuiEvent(totalDay + offset, totalDay + offset + offset2);
                    gameEventList.Add(yanev);
                }
            }
          
            //保护费
            if (Random.Range(0f, 1f) <= 0.1f)
            {
                // 10% chance, 11 to 19 days after the 1st.
                int offsetday = UnityEngine.Random.Range(11, 20);
                int tday = totalDay + offsetday;
                BaohufeiEvent bhf = new BaohufeiEvent(tday);
                gameEventList.Add(bhf);
            }

            //情侣
            if (Random.Range(0f, 1f) <= 0.09f)
            {
                // 9% chance, 10 to 25 days after the 1st.
                int offsetday = UnityEngine.Random.Range(10, 26);
                int tday = totalDay + offsetday;
                QingLvEvent qinglv = new QingLvEvent(tday);
                gameEventList.Add(qinglv);
            }
        }
        //每年10月26日 更新星级
        if (time.month == 10 && time.day == 26)
        {
            // Dated the day after the check, i.e. the 27th.
            UpdateStarEvent ustar = new UpdateStarEvent(time.totalDay + 1);
            gameEventList.Add(ustar);
        }

        //每年11月12日 卡卡生日
        if (time.month == 11 && time.day == 12)
        {
            // Dated the 13th, the day after the check.
            KakaBirthdayEvent kaka = new KakaBirthdayEvent(totalDay + 1);
            gameEventList.Add(kaka);
        }

        // Added every day after the other events, so NextDayEvent sits behind them in list order
        // among events of its own priority.
        AddNextDayEvent();
    }
    //添加进入下一天事件
    public void AddNextDayEvent()
    {
        TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
        // Dated by Game.GameDataManager's current totalDay, not by the day passed to
        // DailySettlement.
        NextDayEvent nextdayevent = new NextDayEvent(timeinfo.totalDay);
        AddGameEvent(nextdayevent);
    }

    //添加 每日结算事件
    public void AddDailySettlementEvent()
    {
        //生成时间点上
        Game.GameDataManager.AddTimeReport();
        // Time is read after AddTimeReport, so any change it makes is reflected in the event's
        // BeginDay.
        TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
        DailySettlementEvent dailyeve = new DailySettlementEvent(timeinfo.totalDay);
        string debugstr = string.Format("放入每日更新事件：第{0}天",timeinfo.totalDay);
        Debug.Log(debugstr);
        AddGameEvent(dailyeve);
    }
    //获取指定优先级的 事件
    void GetEventListByPriority(List<GameEvent> listInfo, EventPriority priority)
    {
        // Appends rather than clears, so repeated calls build one list in call order, with
        // insertion order kept within each priority.
        for (int i = 0; i < gameEventList.Count; i++)
        {

            GameEvent ge = gameEventList[i];
            if (ge.Priority == priority)
            {
                listInfo.Add(ge);
            }
        }
    }
    //更新事件
    public bool UpdateEvent(int day)
    {
        // Purging first drops events that a box callback finished since the last call.
        RmoveDoneEvent();

        List<GameEvent> listInfo = new List<GameEvent>();
       
        // Concatenates the four priorities, high first; an event whose Priority is none of these
        // four is never stepped.
        GetEventListByPriority(listInfo, EventPriority.high);
        GetEventListByPriority(listInfo, EventPriority.medium);
        GetEventListByPriority(listInfo, EventPriority.low);
        GetEventListByPriority(listInfo, EventPriority.very_low);

        // Stops at the first event whose Step returns true, so at most one event acts per call.
        // Later events in the snapshot are not stepped and keep their StepDay, while earlier ones
        // that returned false have already advanced.
        for (int i = 0; i < listInfo.Count; i++)
        {

            GameEvent ge = listInfo[i];
            if (ge.IsDone) continue;
            bool result = ge.Step(day);
            if (result)
            {
                TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
                string str = string.Format("更新事件：<{0}-{1}-{2}> = {3} -eventtype:{4}", timeinfo.year, timeinfo.month, timeinfo.day, timeinfo.totalDay, ge.EventType);
                Debug.Log(str);

                RmoveDoneEvent();
                // A NextDayEvent that acted is reported to the caller as false, unlike any other
                // event.
                if (ge.EventType == GameEventType.event_nextday)
                {
                    return false;
                }
                return result;
            }
        }


        RmoveDoneEvent();
        return false;
    }

    void RmoveDoneEvent()
    {
        // Runs backwards so RemoveAt never shifts an unvisited element into the current index and
        // skips it.
        for (int i = gameEventList.Count - 1; 0 <= i; i--)
        {
            if (gameEventList[i].IsDone)
            {
                gameEventList.RemoveAt(i);
            }
        }
    }
    //创建事件
    public GameEvent CreateEvent(GameEventType eventType)
    {
        GameEvent mevent = null;
        return mevent;
    }

    public string Save()
    {
        string str = string.Empty;
        // Done events are left out, so every restored event starts with IsDone false after Open.
        foreach (GameEvent ge in gameEventList)
        {
            if (ge.IsDone) continue;
            string eveStr = ge.Save();
            // Each element goes on its own line, and the result starts with a newline even before
            // the first one.
            str = string.Format("{0}\n{1}", str, eveStr);
        }
        string logstr = string.Format("<gameeventlist> \n{0}\n</gameeventlist>", str);
        return logstr;
    }

    public void Open(XmlElement gameeventListElm)
    {
        // Replaces the current list rather than merging with it.
        gameEventList.Clear();
        XmlNodeList nodeList = gameeventListElm.ChildNodes;
        //遍历所有的子节点
        foreach (XmlElement xe in nodeList)
        {
            // The type attribute is read here to choose the class and again inside GameEvent.Open.
            GameEventType type = (GameEventType)int.Parse(xe.GetAttribute("type"));
            // CreatGameEventByType returns null for types it has no class for, and Open is called
            // on the result directly.
            GameEvent gameev = CreatGameEventByType(type);
            gameev.Open(xe);
            gameEventList.Add(gameev);
        }
    }

    /// <summary>
    /// Maps each saved type number back to a subclass through its parameterless constructor, so a
    /// new event type must be added here to survive save and load. event_chafangshijian and any
    /// unlisted value leave ge null; an unlisted value also logs an error.
    /// </summary>
    public GameEvent CreatGameEventByType(GameEventType type)
    {
        GameEvent ge = null;
        switch (type)
        {
            case GameEventType.event_null:
                ge = new GameEvent();
                break;
            case GameEventType.event_payoff:
                ge = new PayoffEvent();
                break;
            case GameEventType.event_tips:
                ge = new TipsEvent();
                break;
            case GameEventType.event_pause:
                ge = new PauseEvent();
                break;
            case GameEventType.event_nextday:
                ge = new NextDayEvent();
                break;
            case GameEventType.event_dailySettlement:
                ge = new DailySettlementEvent();
                break;
            case GameEventType.event_baohufei:
                ge = new BaohufeiEvent();
                break;
            case GameEventType.event_chafangshijian:
                break;
            case GameEventType.event_leaveJob:
                ge = new LeaveJobEvent();
                break;
            case GameEventType.event_palyAds:
                ge = new PlayAdsEvent();
                break;
            case GameEventType.event_yanchanghui:
                ge = new YanChangHuiEvent();
                break;
            case GameEventType.event_nopeopleTips:
                ge = new NoPeopleEvent();
                break;
            case GameEventType.event_peichang:
                ge = new PeiChangEvent();
                break;
            case GameEventType.event_xingzhengbu:
                ge = new XingZhengBuEvent();
                break;
            case GameEventType.event_caiwubu:
                ge = new CaiWuBuEvent();
                break;
            case GameEventType.event_gongchengbu:
                ge = new GongChengBuEvent();
                break;
            case GameEventType.event_kefangbu:
                ge = new KeFangBuEvent();
                break;
            case GameEventType.event_dianmingzhou:
                ge = new DianMingZhouEvent();
                break;
            case GameEventType.event_unlockcanyinbu:
                ge = new UnlockCanYinBuEvent();
                break;
            case GameEventType.event_unlockkanglebu:
                ge = new UnlockKanLeBuEvent();
                break;
            case GameEventType.event_updateStar:
                ge = new UpdateStarEvent();
                break;
                case GameEventType.event_xinguan:
                ge = new XinGuanEvent();
                break;
            case GameEventType.event_kakaBirthday:
                ge = new KakaBirthdayEvent();
                break;
            case GameEventType.event_otherBirthday:
                ge = new OtherBirthdayEvent();
                break;
            case GameEventType.event_nianzhongjiang:
                ge = new NianZhongJiangEvent();
                break;
            case GameEventType.event_dong3:
                ge = new DongEvent();
                break;
            case GameEventType.event_yuyue:
                ge = new YuYueEvent();
                break;
            case GameEventType.event_tuixiu:
                ge = new TuiXiuEvent();
                break;
            case GameEventType.event_qinglvdongj:
                ge = new QingLvEvent();
                break;
            case GameEventType.event_zanzhu:
                ge = new ZanZhuEvent();
                break;
            case GameEventType.event_huaiyuangong:
                ge = new HuaiYuanGongEvent();
                break;
            default:
                Debug.LogError("error event");
                break;
        }
        return ge;
    }
}
