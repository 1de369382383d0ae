/*
 * Models one hotel department: its type, level, open flag, staff list and monthly pay and income
 * tallies. DailySettlement drives the daily cycle for an open department. It adds maintenance to
 * MonthPay, runs each employee's daily update, earns revenue for the DepType_canyin and
 * DepType_kangle types from today's room use, and counts down a pending upgrade that raises Level.
 * The tiredness ratio compares the required ability, scaled from the hotel's total room factor,
 * with the staff's summed ability, and it feeds the job-leaving event. The event methods move
 * chosen staff into caller-supplied lists, and Save and Open write and read the same XML
 * attributes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Text;


/// <summary>
/// 部门信息
/// </summary>
public class DepInfo : CellDataInfo
{
    /// <summary>
    /// New departments start closed, at Level 1, with no upgrade pending.
    /// </summary>
    public DepInfo(DepType type)
    {
        this.DepType = type;
        this.Level = 1;
        this.IsOpen = false;
    }


    public long MonthPay { get; protected set; }//本月开销
    public long MonthIncome { get; protected set; }//本月收入
    /// <summary>
    /// DailySettlement keeps adding to both tallies, so they grow across months unless this zeroes
    /// them.
    /// </summary>
    public void MonthBeinInit() //月初始化
    {
        MonthPay = 0;
        MonthIncome = 0;
    }

    public bool IsOpen { get; set; }//是否开放使用
    public DepType DepType { get; protected set; }//部门类型
    public int Level { get; protected set; }//经营水平[维护费，工资，员工数量，功能]
    /// <summary>
    /// Resets only the level and the upgrade countdown; IsOpen, staff and the monthly tallies keep
    /// their values.
    /// </summary>
    public virtual void Init()
    {
        Level = 1;
        UpgradeTime = 0;
    }



    /// <summary>
    /// Days left on a pending upgrade; 0 means none is running, and DailySettlement decrements it
    /// and calls Upgrade when it reaches 0.
    /// </summary>
    public int UpgradeTime { get; protected set; } //升级 需要的时间
    /// <summary>
    /// Grows by 8 days per level from 38 at Level 1, capped at 120: Level 5 gives 30+40=70, and
    /// Level 12 gives 126, which is cut to 120.
    /// </summary>
    public int GetUpgradeTime()
    {
        int time = 30 + Level * 8;
        time = Mathf.Min(time, 120);
        return time;
    }


    //当前升级消耗
    public void UpgradeCost(ref int cost, ref int time)
    {
        int peopleCount = PeopleCount();
        float lineK = GlobaleData.Fun_Line(1, 100, 0.8f, PeopleCount()); //人数越多需要的钱越少
        // Per-person cost is three base wages plus Level times 0.7 of the upgrade wage, then
        // scaled by headcount and the Fun_Line factor; DepType_canshi at Level 2 gives 3000*3 +
        // 2*150*0.7 = 9210 per person before that factor. With no staff the cost is 0.
        float c = (BaseWages() * 3 + Level * GetUpgradeWages() * 0.7f) * peopleCount * lineK;
        cost = (int)c;
        time = GetUpgradeTime();
    }

    public void BeginUpgrade(bool isPalyAds)
    {
        // An upgrade that is already counting down is not restarted or shortened.
        if (0 < UpgradeTime)
            return;

        int time = GetUpgradeTime();
        // Watching an ad halves the time, truncated, so 70 days become 35; the floor of 1 keeps
        // the countdown positive so DailySettlement still completes it.
        if (isPalyAds)
        {
            time = (int)(time * 0.5f);
            time = Mathf.Max(1, time);
        }

        UpgradeTime = time;
        string logStr = string.Format(LgManager.GetLgById(179), GetName(), UpgradeTime);
        Game.GameDataManager.AddReport(logStr);
    }

    /// <summary>
    /// Called from DailySettlement when the countdown reaches 0; after raising Level it runs PeiXun
    /// with this department for each employee.
    /// </summary>
    void Upgrade()
    {
        Level++;
        string logStr = string.Format("{0}:升级完成", GetName());
        Debug.Log(logStr);
        foreach (var item in peopleList)
        {
            item.PeiXun(this);
        }
    }



    /// <summary>
    /// Sums GetMonthWages over the staff, while GetTotalSalary below sums GetWages instead.
    /// </summary>
    public long GetMonthTotalWages()
    {
        long wages = 0;
        int count = peopleList.Count;
        for (int i = 0; i < count; i++)
        {
            wages += peopleList[i].GetMonthWages();
        }
        return wages;
    }


    #region 员工操作
    List<PeopleInfo> peopleList = new List<PeopleInfo>();//人员列表
    /// <summary>
    /// Fills a new list, so adding to it or removing from it leaves peopleList unchanged.
    /// </summary>
    public void GetPeopleList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        foreach (var item in peopleList)
        {
            list.Add(item);
        }
    }
    public int PeopleCount()
    {
        return peopleList.Count;
    }

    //添加饭店员工[基础属性，给加速部门给出加速]
    public bool AddPeople(PeopleInfo people)
    {
        // There is no duplicate check, so adding the same person twice lists them twice;
        // EntryEvent runs after the add, and the result is always true.
        peopleList.Add(people);
        people.EntryEvent(this);
        return true;
    }

    //删除饭店员工
    public bool DelPeople(PeopleInfo people)
    {
        // Returns true even when the person was not in the list.
        peopleList.Remove(people);
        return true;
    }

    #endregion



    //得到需要的能力
    public virtual float GetNeedAbility()
    {
        // Required ability is the hotel's total room factor times a per-type ratio, with 1 for
        // unlisted types; a room factor of 200 gives 100 for DepType_kefang (0.5) and 16 for
        // DepType_baoan (0.08).
        float bilv = 1;
        if (DepType == DepType.DepType_canshi)
        {
            bilv = 0.2f;
        }
        else if (DepType == DepType.DepType_caiwu)
        {
            bilv = 0.1f;
        }
        else if (DepType == DepType.DepType_canyin)
        {
            bilv = 0.1f;
        }
        else if (DepType == DepType.DepType_gongcheng)
        {
            bilv = 0.2f;
        }
        else if (DepType == DepType.DepType_kefang)
        {
            bilv = 0.5f;
        }
        else if (DepType == DepType.DepType_kangle)
        {
            bilv = 0.3f;
        }
        else if (DepType == DepType.DepType_baoan)
        {
            bilv = 0.08f;
        }



        float totalRoom = Game.GameDataManager.GetTotalRoomFactor();
        float d = totalRoom * bilv;
        return d;
    }

    //得到总的能力
    public virtual int GetTotalAbility()
    {
        // Abilities are summed as a float and truncated once at the end.
        float c = 0;
        foreach (var item in peopleList)
        {
            c += item.Ability;
        }
        int des = (int)c;
        return des;
    }

    //得到疲劳度
    public virtual float GetTired()
    {
        // Required ability divided by available ability; no staff gives 0 instead of dividing by
        // zero, and a staffed result is floored at 0.01. A need of 12 against an ability of 40
        // gives 0.3.
        int totalAbility = GetTotalAbility();
        if (totalAbility == 0)
        {
            return 0;
        }
        float needAbility = GetNeedAbility();
        float c = needAbility / totalAbility;
        c = Mathf.Max(c, 0.01f);
        return c;
    }

    public virtual string GetTiredStr()
    {
        // The percent is truncated: 0.3 shows as 30%, 1.25 shows as a red 125%, and 0 shows as a
        // red 0%.
        float c = GetTired() * 100;
        int n = (int)c;
        string des = string.Format("{0}%", n);
        if (n == 0)
        {
            des = string.Format("<color=red>{0}%</color>", "0");
        }
        else if (100 < n)
        {
            des = string.Format("<color=red>{0}%</color>", n);
        }
        else
        {
            des = string.Format("{0}%", n);
        }

        return des;
    }





    //每天的稳定更新
    protected virtual void UpdatePeopleInfo()
    {
        // Runs each employee's own daily settlement in list order.
        int count = peopleList.Count;
        for (int i = 0; i < count; i++)
        {
            peopleList[i].DailySettlement();
        }
    }


    //每日结算，疲劳，升级员工
    public override void DailySettlement()
    {
        // A closed department skips everything, including maintenance cost and the upgrade
        // countdown.
        if (!IsOpen)
            return;


        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();
        // Maintenance for the current level and headcount is only accumulated in MonthPay; no
        // money is deducted here.
        MonthPay += GetWeiHuCostByLvl(Level);
        //每天的稳定更新
        UpdatePeopleInfo();

        //餐饮部经营-合计入住率决定营业额
        if (DepType == DepType.DepType_canyin || DepType == DepType.DepType_kangle)
        {
            int totalAbility = GetTotalAbility();
            List<CellDataInfo> roomList;
            Game.GameDataManager.GetRoomList(out roomList);
            float bilv = 0;
            int todayTotal = 0;
            float money = 0;

            if (DepType == DepType.DepType_canyin || DepType == DepType.DepType_kangle)
            {
                if (DepType == DepType.DepType_canyin)
                {
                    bilv = 0.11f;
                }
                else
                {
                    bilv = 0.19f;
                }

                // Each open room adds today's use count × its price × a factor drawn from
                // NormalRand around 0.11 (canyin) or 0.19 (kangle), clamped at 0 so a draw cannot
                // subtract revenue.
                for (int i = 0; i < roomList.Count; i++)
                {
                    RoomInfo roomInfo = (RoomInfo)roomList[i];
                    if (roomInfo.IsOpen)
                    {
                        int tu = roomInfo.GetTodayRoomUseNum(timeInfo.day);
                        todayTotal += tu;
                        int price = roomInfo.Price;
                        float u = GlobaleData.NormalRand(bilv, 0.1f);
                        u = Mathf.Max(u, 0);
                        money += tu * price * u;
                    }
                }
            }
            // With no room use today nothing is earned, which also keeps d3 from dividing by zero.
            if (0 < todayTotal)
            {
                float max = 1;
                // Level factor from LinearFunc over Level, capped at 1.
                float d2 = GlobaleData.LinearFunc(1, 2, 0.3f, 0.4f, Level);
                d2 = Mathf.Min(max, d2);
                float d3 = (float)totalAbility / todayTotal;
                float min = 0.02f;
                float max2 = 1.5f;
                // Staffing factor from ability per room use, clamped to [0.02, 1.5]; the room sum
                // times both factors is added to MonthIncome and to hotel money as a truncated
                // int.
                float tu = GlobaleData.LinearFunc(1, 10, min, 1, d3);
                tu = Mathf.Max(min, tu);
                tu = Mathf.Min(tu, max2);
                money = money * d2 * tu;
                MonthIncome += (int)money;
                Game.GameDataManager.AddMoney((int)money);
            }
        }


        //升级部门
        if (0 < UpgradeTime)
        {
            // When the count reaches 0 the upgrade completes on this same day.
            UpgradeTime --;
            if (UpgradeTime == 0)
            {
                Upgrade();
            }
         
        }


        
    }


    #region 员工的事件状态
    /// <summary>
    /// Walks the list backwards so that RemoveAt does not skip the next person. Men (Sex true) and
    /// women have separate retirement ages; at or past that age a person leaves with a chance from
    /// LinearFunc over the years beyond it, and moves from peopleList to tuixiuList.
    /// </summary>
    public void TuiXiuEvent(List<PeopleInfo> tuixiuList)
    {
        int manAge = GlobaleData.GetTuiXiuAge(true);
        int womanAge = GlobaleData.GetTuiXiuAge(false);

        for (int i = peopleList.Count - 1; i >= 0; i--)
        {
            PeopleInfo info = peopleList[i];
            int age = info.Age;
            int myAge = womanAge;
            if (info.Sex)
            {
                myAge = manAge;
            }

            if (myAge <= age)
            {
                int xAge = age - myAge;
                float randV = GlobaleData.LinearFunc(0, 10, 0.5f, 1, xAge);
                if (Random.Range(0f, 1f) <= randV)
                {
                    tuixiuList.Add(info);
                    peopleList.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// With 2 or fewer staff nothing happens; otherwise one random employee is added to badlist but
    /// stays in peopleList. Int Random.Range excludes the upper bound, so the index is valid.
    /// </summary>
    public void BadPeoEvent(List<PeopleInfo> badlist)
    {
        //最少保留2个员工
        if (peopleList.Count <= 2)
        {
            return;
        }
        int ran = UnityEngine.Random.Range(0, peopleList.Count);
        PeopleInfo info = peopleList[ran];
        badlist.Add(info);
    }


    public void LeaveJobEvent(List<PeopleInfo> leaveList)
    {
        TimeInfo time = Game.GameDataManager.GetTimeInfo();
        // No one leaves during the first four months of year 1.
        if (time.year == 1 && time.month <= 4)
        {
            return;
        }

        //员工流动性有季节机率啊
        float timeBili = 1;

        // Seasonal multiplier: 1.5 in months 1–2, 1.4 in months 3–4, 1.2 in months 9–10, 0.3 in
        // month 11, 0.1 in month 12, and 1 otherwise.
        if (time.month == 1 || time.month == 2)
        {
            timeBili = 1.5f;
        }
        else if (time.month == 3 || time.month == 4)
        {
            timeBili = 1.4f;
        }
        else if (time.month == 9 || time.month == 10)
        {
            timeBili = 1.2f;
        }
        else if (time.month == 11)
        {
            timeBili = 0.3f;
        }
        else if (time.month == 12)
        {
            timeBili = 0.1f;
        }

        //员工流动性有个饱和度啊
        float tired = GetTired();
        // Tiredness multiplier, clamped to [0.1, 1.4].
        float tiredBili = GlobaleData.LinearFunc(0.5f, 1.0f, 0.5f, 0.9f, tired);
        tiredBili = Mathf.Min(tiredBili, 1.4f);
        tiredBili = Mathf.Max(0.1f, tiredBili);

        int totalNo = 0;
        // Cap on departures for this call is 1 + 30% of staff, truncated: 10 staff allow 4, and 2
        // staff allow 1.
        int randMax = 1 + (int)(peopleList.Count * 0.30f);
        for (int i = peopleList.Count - 1; i >= 0; i--)
        {
            PeopleInfo info = peopleList[i];
            float leaveBili = timeBili * tiredBili;
            // Employees aged 60 or over get a leave chance of 0.
            if (60 <= info.Age)
            {
                leaveBili = 0;
            }

            bool r = info.LeaveJobEvent(leaveBili);
            if (r)
            {
                leaveList.Add(info);
                peopleList.RemoveAt(i);
                totalNo++;
            }

            //控制离职总数
            if (randMax <= totalNo)
            {
                // Once the cap is reached, employees at lower indices are not checked.
                break;
            }
        }

    }
    #endregion




    #region 事件，职员过生日，是否逃跑
    //每月，员工生日
    public void BirthdaybEvent(List<PeopleInfo> birthdayList)
    {
        // Adds each employee whose BirthMonth equals the current month; nobody is removed.
        TimeInfo time = Game.GameDataManager.GetTimeInfo();
        int curMonth = time.month;
        for (int i = peopleList.Count - 1; i >= 0; i--)
        {
            PeopleInfo peopleInfo = peopleList[i];
            int month = peopleInfo.BirthMonth();
            if (month == curMonth)
            {
                birthdayList.Add(peopleInfo);
            }
        }
    }

    //员工逃跑
    public string EscapeEvent()
    {
        // Only a department with one or two staff loses them: all are removed and their names are
        // returned, using text 135 for two. Otherwise the list is unchanged and an empty string is
        // returned.
        string str = string.Empty;
        int count = peopleList.Count;
        //员工逃跑
        if (1 <= count && count <= 2)
        {
            if (1 == count)
            {
                PeopleInfo info1 = peopleList[0];
                str = info1.GetName();
                peopleList.RemoveAt(0);
            }
            else
            {
                PeopleInfo info1 = peopleList[0];
                PeopleInfo info2 = peopleList[1];
                str = string.Format(LgManager.GetLgById(135), info1.GetName(), info2.GetName());
                peopleList.RemoveAt(0);
                // info2 has shifted to index 0 after the first removal.
                peopleList.RemoveAt(0);
            }
        }

        return str;
    }
    #endregion


    public override string GetName()
    {
        string str = LgManager.GetDepartmentName(DepType);
        return str;
    }


    /// <summary>
    /// Sums GetWages over the staff as an int.
    /// </summary>
    public int GetTotalSalary()
    {
        int c = 0;
        foreach (var item in peopleList)
        {
            c += item.GetWages();
        }
        return c;
    }

    public virtual string GetTotalSalaryStr()
    {
        float m = GetTotalSalary();
        return LgManager.GetMoneyStr((int)m);
    }





    #region File
    /// <summary>
    /// Writes &lt;dep&gt; with type as its int value, isopen as 1 or 0, pay, income, level and
    /// upgradetime, followed by a &lt;peoplelist&gt; holding each employee's own Save output on
    /// separate lines.
    /// </summary>
    public string Save()
    {
        string ss = string.Format("\n<peoplelist>");

        string ins = string.Empty;
        StringBuilder sb = new StringBuilder();
        int count = this.peopleList.Count;
        for (int i = 0; i < count; i++)
        {
            string aa = peopleList[i].Save();
            sb.Append(ins);
            sb.Append("\n");
            sb.Append(aa);
        }

        ins = sb.ToString();

        string des = string.Format("</peoplelist>");
        string des2 = string.Format("{0}\n{1}\n{2}", ss, ins, des);
        string des3 = string.Format("<dep type=\"{0}\" isopen=\"{1}\" pay=\"{2}\" income=\"{3}\" level=\"{4}\" upgradetime=\"{5}\">{6}" + "\n</dep>", (int)DepType, IsOpen ? 1 : 0, MonthPay, MonthIncome, Level, UpgradeTime, des2);
        return des3;
    }

    /// <summary>
    /// Reads every attribute except type, which the constructor supplies; a missing or non-numeric
    /// attribute makes Parse throw. Staff are replaced rather than merged, with each peoplelist
    /// child loaded into a new PeopleInfo.
    /// </summary>
    public void Open(XmlElement depElm)
    {
        IsOpen = int.Parse(depElm.GetAttribute("isopen")) == 1;
        MonthPay = long.Parse(depElm.GetAttribute("pay"));
        MonthIncome = long.Parse(depElm.GetAttribute("income"));
        Level = int.Parse(depElm.GetAttribute("level"));
        UpgradeTime = int.Parse(depElm.GetAttribute("upgradetime"));

        peopleList.Clear();
        XmlNodeList nodeList = depElm.SelectSingleNode("peoplelist").ChildNodes;
        foreach (XmlElement peopleElm in nodeList)
        {
            PeopleInfo info = new PeopleInfo();
            info.Open(peopleElm);
            peopleList.Add(info);
        }
    }

    #endregion


    #region 部门parm
    /// <summary>
    /// Unlock level is 3 for canyin, 2 for baoan and 4 for all other types.
    /// </summary>
    public int GetUnLockLvl()
    {
        if (DepType == DepType.DepType_canyin)
        {
            return 3;
        }
        else if (DepType == DepType.DepType_baoan)
        {
            return 2;
        }
        return 4;
    }
    /// <summary>
    /// Unlock cost is 5,000,000 for canyin, 3,000,000 for baoan and 9,000,000 for all other types.
    /// </summary>
    public int GetUnLockCost()
    {
        int c = 1 * 10000;
        if (DepType == DepType.DepType_canyin)
        {
            c = 500 * 10000;
        }
        else if (DepType == DepType.DepType_baoan)
        {
            c = 300 * 10000;
        }
        else
        {
            c = 900 * 10000;
        }
        return c;
    }

    //基本工资
    public virtual int BaseWages()
    {
        // Per-type base wage: 3000 canshi, 3200 caiwu, 2900 canyin and gongcheng, 3000 kefang,
        // 3100 baoan, and 3300 otherwise.
        int c = 2800;
        if (DepType == DepType.DepType_canshi)
        {
            c = 3000;
        }
        else if (DepType == DepType.DepType_caiwu)
        {
            c = 3200;
        }
        else if (DepType == DepType.DepType_canyin)
        {
            c = 2900;
        }
        else if (DepType == DepType.DepType_gongcheng)
        {
            c = 2900;
        }
        else if (DepType == DepType.DepType_kefang)
        {
            c = 3000;
        }
        else if (DepType == DepType.DepType_baoan)
        {
            c = 3100;
        }
        else
        {
            c = 3300;
        }
        return c;
    }

    //每级升级成本
    public virtual int GetUpgradeWages()
    {
        // Overridable; UpgradeCost multiplies it by Level.
        int c = 150;
        return c;
    }

    //根据等级得到维护成本
    public int GetWeiHuCostByLvl(int lvl)
    {
        // The per-type (c, d) pair goes to LinearFunc with the level, and the result is multiplied
        // by headcount, so a department with no staff costs 0; from level 10 the cost rises 25%,
        // then it is truncated to int.
        int c = 20;
        int d = 30;
        if (DepType == DepType.DepType_canshi)
        {
            c = 15;
            d = 25;
        }
        else if (DepType == DepType.DepType_caiwu)
        {
            c = 14;
            d = 26;
        }
        else if (DepType == DepType.DepType_canyin)
        {
            c = 20;
            d = 30;
        }
        else if (DepType == DepType.DepType_gongcheng)
        {
            c = 20;
            d = 35;
        }
        else if (DepType == DepType.DepType_kefang)
        {
            c = 20;
            d = 34;
        }
        else if (DepType == DepType.DepType_baoan)
        {
            c = 18;
            d = 33;
        }
        else
        {
            c = 25;
            d = 40;
        }

        int peopleCount = PeopleCount();

        float n = GlobaleData.LinearFunc(1, 2, c, d, lvl) * peopleCount;
        if (10 <= lvl)
        {
            n *= 1.25f;
        }
        return (int)n;
    }
    #endregion
}
