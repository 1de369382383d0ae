/*
 * Models one person in a staffing simulation, first as a job candidate produced from a recruiting
 * channel and a department, then as an employee whose pay, tenure, loyalty and ability change over
 * game days. ZhaoPinInitData has to run first, because it sets education, age, ability, wages,
 * name and the résumé deadline. EntryEvent then stamps EntryTime. Every tenure, monthly pay,
 * severance and anniversary figure measures from that stamp against Game.GameDataManager.Day.
 * DailySettlement is the per-day hook. Save writes the fields into one XML element string, and
 * Open reads them back from a parsed element.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class PeopleInfo : CellDataInfo
{
    /// <summary>
    /// Set in InitGetXueLiFactor and used to scale every ability gain. Save and Open leave it out,
    /// so on a loaded person it keeps its initializer value of 0.
    /// </summary>
    private float growthFactor = 0;
    public int Loyal { get; set; } //忠诚度

    public int SurnameId { get; private set; }

    public int NameId { get; private set; }

    public override string GetName()
    {
        return LgManager.GetPeoName(Sex, SurnameId, NameId);
    }

    public bool Sex { get; private set; } //性别 true 男


    public int Age { get; private set; } //年龄

    public int BirthDay { get; private set; } //一年360天 1 指的是第一年


    public DepType DepType { get; private set; } //部门类型

    public XueLiType XueLi { get; private set; } //学历

    public ZhaoPingType ZhaoPinType { get; private set; } //来自于那个招聘渠道

    public int BaseWages { get; private set; } //基础工资
    public int GrowthWages { get; private set; } //成长工资
    public int UpgradehWages { get; private set; }// 升级工资


    public int GetWages()
    {

        // Monthly pay is the sum of three parts: the hiring base, training raises and yearly
        // anniversary raises.
        return BaseWages + UpgradehWages + GrowthWages;
    }

    //按月结工资
    public int GetMonthWages()
    {
        int NowDay = Game.GameDataManager.Day;
        // The entry day counts as day 1, so someone hired today has Day = 1.
        int Day = NowDay - EntryTime + 1;
        int wages = GetWages();
        // Once at least MonthNum days have been worked, the full wage is paid. Before that, pay is
        // prorated over a fixed 30 days. For example, 3000 with Day 10 gives round(30000 / 30) =
        // 1000.
        if (Day / GlobaleData.MonthNum != 0)
        {
            return wages;
        }
        float addwages = Mathf.Round((Day * wages) / 30f);
        return (int)addwages;
    }


    //简历期限 符合条件说明
    //如果过期清理简历
    public int JianLiTime { get; private set; }
    /// <summary>
    /// The number of days after JianLiTime during which the résumé stays valid.
    /// </summary>
    public int JianLiOutTime { get; private set; }

    //已过时间
    public int GetJianLiHaveTime()
    {
        int old = JianLiTime;
        int nowDay = Game.GameDataManager.Day;
        int day = nowDay - old;
        return day;
    }
    public bool IsOutTime()
    {
        int time = GetJianLiHaveTime();
        // The check is strict, so on the day the elapsed time equals JianLiOutTime the résumé
        // still counts as valid.
        if (time <= JianLiOutTime)
        {
            return false;
        }
        return true;
    }


    public int EntryTime { get; private set; } //入职时间
    public void EntryEvent(DepInfo info)
    {
        // Must be called at hiring. Before that, EntryTime keeps its default of 0, and tenure
        // would be counted from day 0.
        EntryTime = Game.GameDataManager.Day;
        string log = string.Format("员工{0} 入职{1} ,时间{2}", GetName(), info.GetName(), EntryTime);
        Debug.Log(log);
    }


    //入职时间 -年
    public int EntryYear()
    {
        int nowDay = Game.GameDataManager.Day;
        int day = nowDay - EntryTime + 1;
        // Integer division, so the count only rises on full years. With YearNum 360, day 359 gives
        // 0 and day 360 gives 1.
        int year = day / GlobaleData.YearNum;
        return year;
    }

    public int EntryMonth()
    {
        int nowDay = Game.GameDataManager.Day;
        int day = nowDay - EntryTime + 1;
        int month = day / GlobaleData.MonthNum;
        return month;
    }

    public string GetEntryYearStr()
    {
        int year = EntryYear();
        // In the first year the text shows months instead, and Max(1, …) keeps it from ever
        // showing 0 months.
        if (year == 0)
        {
            int month = EntryMonth();
            //刚入职  1个月


            month = Mathf.Max(1, month);
            return string.Format(LgManager.GetLgById(236), month);
        }
        return string.Format(LgManager.GetLgById(47), year);
    }

    //离职事件    rate 计算 本应该工资调节
    //返回true 离职
    public bool LeaveJobEvent(float rate)
    {

        float yearMinRate = 0.2f;
        // Tenure lowers the chance of leaving. The line runs through (1 year, 1) and (10 years,
        // 0.2), and the Max below keeps the factor from falling under 0.2.
        float yearFactor = GlobaleData.LinearFunc(1, 10, 1, yearMinRate, EntryYear());
        yearFactor = Mathf.Max(yearFactor, yearMinRate);



        int mid = 92;
        float loyalMinRate = 0.02f;

        float loyalMaxRate = 0f;


        //1到92  100%到 2%
        float leaveFactor = GlobaleData.LinearFunc(1, mid, 1f, loyalMinRate, Loyal) * rate;
        // Loyal is created near 99, so most people use this upper segment. It runs from
        // loyalMinRate at 92 down to loyalMaxRate (0) at 100.
        if (mid < Loyal)
        {
            //92到100 
            leaveFactor = GlobaleData.LinearFunc(mid, 100, loyalMinRate, loyalMaxRate, Loyal) * rate;
        }

        leaveFactor *= yearFactor;



        // The roll is spread over [0, 2], so a leaveFactor of 1 gives about a 50% chance of
        // leaving and 0.02 gives about 1%.
        return UnityEngine.Random.Range(0f, 2f) < leaveFactor;
    }

    //工号 代码排序工作
    public int JobNumber { get; set; }
    //能力值
    //0-100
    public float Ability { get; private set; }
    /// <summary>
    /// Runs on each anniversary and adds the department's current upgrade step to GrowthWages, so
    /// raises build up year after year.
    /// </summary>
    void EntryOneYearEvent()
    {
        DepInfo info = Game.GameDataManager.GetDepartInfo(DepType);
        GrowthWages = GrowthWages + info.GetUpgradeWages();
        Debug.Log(GetName() + ":入职满一年");
    }

    void BirthDayEvent()
    {
        Age++;
    }

    public int BirthMonth()
    {
        int mouth = (BirthDay - 1) / GlobaleData.MonthNum + 1;
        return mouth;
    }

    public string GetBirthStr()
    {

        int mouth = BirthMonth();
        int day = (BirthDay - 1) % GlobaleData.MonthNum + 1;
        string ret = string.Format(LgManager.GetLgById(191), mouth, day);
        return ret;
    }


    /// <summary>
    /// Builds the human-readable form of the FireWages formula. It uses the year multiplier that
    /// FireWages writes back through ref, and shows the 0.5 factor under the same six-month rule.
    /// </summary>
    public string FireWagesString()
    {
        int year = 0;

        int month = EntryMonth();
        int wages = FireWages(ref year);

        string wagesstr = LgManager.GetMoneyStr(wages);




        string monthStr = LgManager.GetMoneyStr(GetWages());

        string ret = string.Format("{0} = {1} * {2} ", wagesstr, monthStr, year);
        if (month < 6)
        {
            ret = string.Format("{0} = {1} * 0.5 * {2} ", wagesstr, monthStr, year);
        }
        return ret;
    }

    //辞退 返回赔偿金额
    public int FireWages(ref int year)
    {
        // The multiplier is full years plus 2, so someone with 0 full years is paid two months.
        year = EntryYear() + 1 + 1;
        int month = EntryMonth();
        int wages = GetWages();
        // Under six months of tenure the monthly base is halved. For example, wages 4000 at 3
        // months give (4000 * 0.5) * 2 = 4000.
        if (month < 6)
        {
            wages = (int)(wages * 0.5f);
        }
        int ret = year * wages;
        return ret;
    }


    //培训  
    public void PeiXun(DepInfo info)
    {
        //等级1，提升快，后期慢甚至不涨，让位与更高资质的员工
        //等级2，提升慢，后期也慢
        int lvl = info.Level;
        float minFactor = 0.1f;
        // The level curve runs through (1, 20) and (2, 18) and is floored at 0.1. It is then
        // scaled by growthFactor and blurred with spread 1.5. The Max keeps a training session
        // from lowering Ability.
        float factor2 = GlobaleData.LinearFunc(1, 2, 20, 18, lvl);
        factor2 = Mathf.Max(factor2, minFactor);
        factor2 = growthFactor * factor2;

        factor2 = GlobaleData.NormalRand(factor2, 1.5f);
        factor2 = Mathf.Max(factor2, 0);
        Ability += factor2;
        // Every training call also adds one department upgrade step to the wage, whatever the
        // ability gain was.
        UpgradehWages += info.GetUpgradeWages();
    }



    public void ZhaoPinInitData(ZhaoPinInfo zhaopInfo, DepInfo depInfo)
    {
        int level = depInfo.Level;
        this.ZhaoPinType = zhaopInfo.ZhaoPinType;

        if (ZhaoPinType == ZhaoPingType.ZhaoPingType_shijie)
        {
            XueLi = (XueLiType)UnityEngine.Random.Range(0, 5);

            // Open-market odds: 10% high school, 40% junior college, 30% bachelor, 15%
            // postgraduate, 5% doctorate.
            int rand = UnityEngine.Random.Range(0, 100);

            if (rand < 10)
            {
                XueLi = XueLiType.XueLi_gaozhong;
            }
            else if (rand < 50)
            {
                XueLi = XueLiType.XueLi_dazhuan;
            }
            else if (rand < 80)
            {
                XueLi = XueLiType.XueLi_benke;
            }
            else if (rand < 95)
            {
                XueLi = XueLiType.XueLi_yanjiusheng;
            }
            else
            {
                XueLi = XueLiType.XueLi_boshi;
            }
        }
        else if (ZhaoPinType == ZhaoPingType.ZhaoPingType_xuexiao)
        {
            // School recruiting never yields high school. Its odds are 50/30/12/8 from junior
            // college to doctorate.
            int rand = UnityEngine.Random.Range(0, 100);
            if (rand < 50)
            {
                XueLi = XueLiType.XueLi_dazhuan;
            }
            else if (rand < 80)
            {
                XueLi = XueLiType.XueLi_benke;
            }
            else if (rand < 92)
            {
                XueLi = XueLiType.XueLi_yanjiusheng;
            }
            else
            {
                XueLi = XueLiType.XueLi_boshi;
            }
        }
        else
        {
            // Any other channel uses the odds 40/30/16/14 from junior college to doctorate.
            int rand = UnityEngine.Random.Range(0, 100);
            if (rand < 40)
            {
                XueLi = XueLiType.XueLi_dazhuan;
            }
            else if (rand < 70)
            {
                XueLi = XueLiType.XueLi_benke;
            }
            else if (rand < 86)
            {
                XueLi = XueLiType.XueLi_yanjiusheng;
            }
            else
            {
                XueLi = XueLiType.XueLi_boshi;
            }
        }

        //时间设置
        int lever = Game.GameDataManager.HotelLvl;
        JianLiTime = Game.GameDataManager.Day;
        //时间期限
        //超过截止时间后清空
        int rand1 = UnityEngine.Random.Range(1, 40);
        float per1 = GlobaleData.LinearFunc(1, 40, 0.05f, 0.99f, rand1);
        // The deadline is a random part, round(per1 * 40), plus 10 days plus 2 days per hotel
        // level. For example, per1 0.5 at hotel level 3 gives 20 + 10 + 6 = 36 days.
        int day = (int)(Mathf.Round(per1 * 40)) + 10 + lever * 2;
        JianLiOutTime = day;





        this.DepType = depInfo.DepType;
        // Must come after XueLi is chosen and before the level loop. It assigns Ability and
        // BaseWages, and the loop then adds to them, so calling it later would wipe out those
        // additions.
        InitGetXueLiFactor(this.ZhaoPinType, depInfo);


        // About 60% of candidates are male. In the security department the figure drops to 3%.
        this.Sex = UnityEngine.Random.Range(0, 100) < 60;
        if (this.DepType == DepType.DepType_baoan)
        {
            this.Sex = UnityEngine.Random.Range(0, 100) < 3;
        }

        int id = 0, id1 = 0;
        LgManager.RandomName(this.Sex, ref id, ref id1);
        this.SurnameId = id;
        this.NameId = id1;

        Loyal = (int)GlobaleData.NormalRand((99f), 2f);
        //随机生日
        BirthDay = UnityEngine.Random.Range(1, GlobaleData.YearNum);
        UpgradehWages = 0;
        //能力值

        int wages2 = depInfo.GetUpgradeWages();

        float minFactor = 0.1f;

        // Level 1 departments skip the loop. Each higher level adds one randomized ability gain
        // and one upgrade wage step, so a level 3 hire starts with two of each.
        for (int i = 2; i <= level; i++)
        {

            float factor2 = GlobaleData.LinearFunc(1, 2, 20, 18, i);
            factor2 = Mathf.Max(factor2, minFactor);
            factor2 = growthFactor * factor2;



            float ff = GlobaleData.NormalRand(0.85f, 0.1f);
            factor2 = GlobaleData.NormalRand(factor2 * ff, 1f);
            factor2 = Mathf.Max(factor2, 0);
            Ability += factor2;
            BaseWages += wages2;
        }
    }

    void InitGetXueLiFactor(ZhaoPingType type, DepInfo depInfo)
    {
        // Channel bonuses are added to starting ability and growth. The default is +4 and +0.05,
        // the open market gives +2 and +0.02, and school gives 0 and +0.01.
        float addFactor = 4.0f;
        float addGrowth = 0.05f;
        if (type == ZhaoPingType.ZhaoPingType_shijie)
        {
            addFactor = 2.0f;
            addGrowth = 0.02f;
        }
        else if (type == ZhaoPingType.ZhaoPingType_xuexiao)
        {
            addFactor = 0.0f;
            addGrowth = 0.01f;
        }

        switch (XueLi)
        {
            case XueLiType.XueLi_gaozhong:
                Age = UnityEngine.Random.Range(18, 40);
                growthFactor = GlobaleData.NormalRand(0.72f, 0.1f);
                Ability = GlobaleData.NormalRand(40 + addFactor, 8);
                break;
            case XueLiType.XueLi_dazhuan:
                Age = UnityEngine.Random.Range(22, 40);
                growthFactor = GlobaleData.NormalRand(0.77f, 0.1f);
                Ability = GlobaleData.NormalRand(43 + addFactor, 8);
                break;
            case XueLiType.XueLi_benke:
                Age = UnityEngine.Random.Range(23, 40);
                growthFactor = GlobaleData.NormalRand(0.82f, 0.1f);
                Ability = GlobaleData.NormalRand(45 + addFactor, 8);
                break;
            case XueLiType.XueLi_yanjiusheng:
                Age = UnityEngine.Random.Range(26, 40);
                growthFactor = GlobaleData.NormalRand(0.88f, 0.1f);
                Ability = GlobaleData.NormalRand(47 + addFactor, 8);
                break;
            case XueLiType.XueLi_boshi:
                Age = UnityEngine.Random.Range(29, 40);
                growthFactor = GlobaleData.NormalRand(0.95f, 0.1f);
                Ability = GlobaleData.NormalRand(50 + addFactor, 8);
                break;
        }

        // Growth is floored at 0.1 before the channel bonus is added, so it never falls below 0.1
        // plus that bonus.
        growthFactor = Mathf.Max(0.1f, growthFactor) + addGrowth;

        int baseDep = depInfo.BaseWages();
        // The education enum value times 0.5 sets the mean of a small extra. It is rounded and
        // paid in steps of 100. A value of 4 centers on 2, which is usually +200.
        float data = ((int)XueLi) * 0.5f;
        float rand = GlobaleData.NormalRand(data, 0.1f);
        rand = Mathf.Round(rand);

        BaseWages = baseDep + ((int)rand) * 100;
    }


    public override void DailySettlement()
    {
        int nowDay = Game.GameDataManager.Day;

        int day = nowDay - EntryTime + 1;
        int year = day / GlobaleData.YearNum;
        // With the entry day counted as day 1, this fires when employment reaches a multiple of
        // YearNum days.
        if (day % GlobaleData.YearNum == 0)
        {
            //入职满一年
            EntryOneYearEvent();
        }
        //生日
        if (BirthDay == (nowDay % GlobaleData.YearNum))
        {
            BirthDayEvent();
        }
    }

    public string Save()
    {
        // The attribute names must match the ones Open reads. Note that the out-time attribute is
        // spelled "jianlitouttime" in both places.
        string pepstr = string.Format("<people jobnumber=\"{0}\" surname=\"{1}\" name=\"{2}\" sex=\"{3}\" age=\"{4}\"  birthday=\"{5}\" deptype=\"{6}\" xueli=\"{7}\" zhaopintype=\"{8}\" basewages=\"{9}\" upgradewages=\"{10}\"  jianlitime=\"{11}\" jianlitouttime=\"{12}\" entrytime=\"{13}\" ability=\"{14}\"  loyal=\"{15}\" growthwages=\"{16}\"></people>",
               JobNumber,
               SurnameId,
               NameId,
               this.Sex ? 1 : 0,
               Age,
               BirthDay,
               (int)DepType,
               (int)XueLi,
               (int)ZhaoPinType,
               BaseWages,
               UpgradehWages,
               JianLiTime,
               JianLiOutTime,
               EntryTime,
               Ability,
               Loyal,
               GrowthWages);
 
        return pepstr;
    }

    public void Open(System.Xml.XmlElement peoElm)
    {
        // When an attribute is missing, GetAttribute returns an empty string and int.Parse throws.
        // The only exception is growthwages, which is checked first.
        JobNumber = int.Parse(peoElm.GetAttribute("jobnumber"));
        SurnameId = int.Parse(peoElm.GetAttribute("surname"));
        NameId = int.Parse(peoElm.GetAttribute("name"));
        Sex = int.Parse(peoElm.GetAttribute("sex")) == 1 ? true : false;
        Age = int.Parse(peoElm.GetAttribute("age"));
        BirthDay = int.Parse(peoElm.GetAttribute("birthday"));
        DepType = (DepType)int.Parse(peoElm.GetAttribute("deptype"));
        XueLi = (XueLiType)int.Parse(peoElm.GetAttribute("xueli"));
        ZhaoPinType = (ZhaoPingType)int.Parse(peoElm.GetAttribute("zhaopintype"));
        BaseWages = int.Parse(peoElm.GetAttribute("basewages"));
        UpgradehWages = int.Parse(peoElm.GetAttribute("upgradewages"));
        JianLiTime = int.Parse(peoElm.GetAttribute("jianlitime"));
        JianLiOutTime = int.Parse(peoElm.GetAttribute("jianlitouttime"));
        EntryTime = int.Parse(peoElm.GetAttribute("entrytime"));
        Ability = float.Parse(peoElm.GetAttribute("ability"));
        Loyal = int.Parse(peoElm.GetAttribute("loyal"));
        // If the attribute is absent, GrowthWages stays at 0.
        GrowthWages = 0;
        if (peoElm.HasAttribute("growthwages"))
        {
            GrowthWages = int.Parse(peoElm.GetAttribute("growthwages"));
        }
    }

}
