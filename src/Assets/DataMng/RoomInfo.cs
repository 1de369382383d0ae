/*
 * Models one room type of the hotel: its room count, level, open state and the daily simulation
 * that turns occupancy into income. DailySettlement drives it: when no upgrade is pending it rolls
 * each room against a check-in chance built from the room-level, reputation, hotel-level and
 * department-fatigue factors, stores the day's occupancy, adds upkeep to MonthPay and revenue to
 * MonthIncome, then counts down the timers that BeginUpgrade and BeginExpand start. Prices, upkeep
 * and the upgrade, expansion and unlock costs and times are built from GetPriceByLvl and
 * GetUpgradeTimeByLvl per room type. Save and Open write and read the same XML attributes, and
 * MonthBeinInit clears the monthly totals and daily rates.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Xml;


public class RoomInfo : CellDataInfo
{
    /// <summary>
    /// Occupancy share for each day of the month, indexed day - 1; each slot holds checked-in rooms
    /// divided by RoomCount for that day, so values lie in 0..1. It is cleared by MonthBeinInit and
    /// round-tripped by Save and Open.
    /// </summary>
    private float[] useRoomRate = new float[GlobaleData.MonthNum];

    /// <summary>
    /// A count of zero makes the room type start closed; any other count opens it at level 1.
    /// </summary>
    public RoomInfo(RoomType type, int count)
    {
        RoomType = type;
        RoomCount = count;
        Level = 1;
        IsOpen = true;

        if (count == 0)
            IsOpen = false;
    }

    /// <summary>
    /// Creates a locked room type with no rooms; UnLockRoom later opens it with one room.
    /// </summary>
    public RoomInfo(RoomType type)
    {
        RoomType = type;
        RoomCount = 0;
        Level = 1;
        IsOpen = false;
    }


    /// <summary>
    /// Called by DailySettlement when UpgradeTime counts down to zero; raising Level changes Price,
    /// upkeep and the level check-in factor from the next settlement on.
    /// </summary>
    private void Upgrade()
    {
        Level++;
        string str = string.Format(LgManager.GetLgById(181), this.GetName(), Level);
        Game.GameDataManager.AddReport(str);
        Debug.Log(str);
    }

    /// <summary>
    /// Completes an expansion when ExpandTime reaches zero; ExpandCount is reset after being added
    /// so the same rooms cannot be added twice.
    /// </summary>
    private void Expend()
    {
        RoomCount += ExpandCount;
        ExpandCount = 0;

        string str = string.Format(LgManager.GetLgById(182), this.GetName(), RoomCount);
        Game.GameDataManager.AddReport(str);
        Debug.Log(str);
    }
    

    /// <summary>
    /// MonthPay collects daily upkeep from GetWeiHuCost and MonthIncome the daily room revenue;
    /// both grow only in DailySettlement and are zeroed by MonthBeinInit.
    /// </summary>
    public long MonthPay { get; private set; }
    public long MonthIncome { get; private set; }

    
    /// <summary>
    /// Rebuilds the day's used-room count from the stored rate and the current RoomCount; the cast
    /// truncates, so a rate of 0.35 with 17 rooms gives 5 (from 5.95).
    /// </summary>
    public int GetTodayRoomUseNum(int day)
    {
        int num = (int)(GetUseRoomRateByDay(day) * RoomCount);
        return num;
    }

    public float GetUseRoomRateByDay(int day)
    {
        // Days are 1-based: day 1 reads slot 0, while day 0 or a day past the array returns 0
        // instead of throwing.
        int index = day - 1;
        
        if (index < 0 || useRoomRate.Length <= index)
            return 0;
        return useRoomRate[index];
    }
    

    /// <summary>
    /// Must run at the start of each month, before the first DailySettlement, so totals and daily
    /// rates from the previous month do not carry over.
    /// </summary>
    public void MonthBeinInit()
    {
        MonthPay = 0;
        MonthIncome = 0;

        for (int i = 0; i < GlobaleData.MonthNum; ++i)
        {
            useRoomRate[i] = 0;
        }
    }

    public bool IsOpen { get; private set; }
    /// <summary>
    /// Sets RoomCount to exactly 1, replacing any existing count.
    /// </summary>
    public void UnLockRoom()
    {
        IsOpen = true;
        RoomCount = 1;
    }

    public RoomType RoomType { get; private set; }
    public int RoomCount { get; private set; }
    
    /// <summary>
    /// Computed on each read from the current Level, so it changes as soon as Upgrade runs.
    /// </summary>
    public int Price { get { return GetPriceByLvl(Level); } }

    public int Level { get; private set; }
    
    /// <summary>
    /// Days left on a running upgrade; 0 means none is running, and while it is positive
    /// DailySettlement skips check-ins for this room type.
    /// </summary>
    public int UpgradeTime { get; private set; }
    /// <summary>
    /// Ignored while an upgrade is running, and only the time output of GetUpgradeFinalCost is used
    /// here. The ads option halves the time, truncates it and keeps at least one day: 15 becomes 7,
    /// and 1 becomes 0, then 1.
    /// </summary>
    public void BeginUpgrade(bool isPalyAds)
    {
        if (0 < UpgradeTime)
            return;

        int cost = 0;
        int time = 0;
        GetUpgradeFinalCost(ref cost, ref time);
        if (isPalyAds)
        {
            time = (int)(time * 0.5f);
            time = Mathf.Max(1, time);
        }

        UpgradeTime = time;

        string info = string.Format(LgManager.GetLgById(179), this.GetName(), UpgradeTime);
        Game.GameDataManager.AddReport(info);
    }

    /// <summary>
    /// Daily upkeep for the whole room type: per-room upkeep at the current level times RoomCount
    /// times a LinearFunc factor over RoomCount 0..100, floored at 0.75. For example, upkeep 12, 40
    /// rooms and a factor of 0.9 give 432, and the long cast truncates any fraction.
    /// </summary>
    private long GetWeiHuCost()
    {
        float minFactor = 0.75f;
        float factor = GlobaleData.LinearFunc(0, 100, 1.0f, minFactor, RoomCount);
        factor = Mathf.Max(factor, minFactor);
        
        long cost = GetCostByLvl(Level);
        long final = (long)(cost * RoomCount * factor);
        return final;
    }

    /// <summary>
    /// ExpandCount rooms are added once ExpandTime days have passed; BeginExpand replaces any
    /// pending count and time rather than adding to them.
    /// </summary>
    public int ExpandCount { get; private set; }
    public int ExpandTime { get; private set; }
    /// <summary>
    /// Checks neither cost nor a running expansion; the caller supplies count and time, for example
    /// from GetExpandFinalCost.
    /// </summary>
    public void BeginExpand(int count, int time)
    {
        ExpandCount = count;
        ExpandTime = time;

        string info = string.Format(LgManager.GetLgById(180), this.GetName(), time);
        Game.GameDataManager.AddReport(info);
    }

    public override string GetName()
    {
        return LgManager.GetRoomName(this.RoomType);
    }

    /// <summary>
    /// Runs once per game day, and closed rooms skip everything, including timer countdowns.
    /// Check-ins, income and upkeep happen only when no upgrade is pending; the timers count down
    /// afterwards, so an expansion keeps progressing during an upgrade.
    /// </summary>
    public override void DailySettlement()
    {
        if (!IsOpen)
            return;

        TimeInfo curTimeInfo = Game.GameDataManager.GetTimeInfo();
        if (UpgradeTime <= 0)
        {
            int roomCount = RoomCount;
            // A type with zero rooms leaves the method here, which also keeps the occupancy
            // division below from dividing by zero.
            if (roomCount == 0)
                return;

            int price = Price;

            bool isCanCheck = Game.GameDataManager.GetIsCanCheckIn();
            float addRate = 1.0f;

            // Weekends add 0.1–0.3 to the multiplier for every type; on weekdays only
            // RoomType_qinglvfang gets 0.05–0.1.
            if (GlobaleData.IsWeekend(curTimeInfo))
                addRate += UnityEngine.Random.Range(0.1f, 0.3f);
            else if (RoomType == RoomType.RoomType_qinglvfang)
                addRate += UnityEngine.Random.Range(0.05f, 0.1f);

            // Two fixed calendar days add a further 1.0 for RoomType_qinglvfang, roughly doubling
            // its chance on those days.
            if (RoomType == RoomType.RoomType_qinglvfang)
            {
                if ((curTimeInfo.month == 2 && curTimeInfo.day == 14) ||
                    (curTimeInfo.month == 7 && curTimeInfo.day == 7))
                    addRate += 1.0f;
            }
            
            float roomLiuLiang = Game.GameDataManager.GetExternKeLiuLiangRate();
            float calc = GetFinalRoomChheckInFactor();

            // When check-in is blocked, the probability becomes 0, so no room is taken, but upkeep
            // is still added to MonthPay below.
            if (!isCanCheck)
            {
                addRate = 0;
                roomLiuLiang = 0;
                calc = 0;
            }
            
            // Per-room check-in probability, where 1 or more fills every room; for example, calc
            // 0.6, addRate 1.2 and traffic 0.9 give 0.648.
            float final = calc * addRate * roomLiuLiang;

            int checkInCount = 0;
            // Each room is rolled independently, so 10 rooms at 0.648 average about 6.5 check-ins.
            for(int i = 0;i<roomCount;++i)
            {
                if (UnityEngine.Random.Range(0.0f, 1.0f) < final)
                {
                    checkInCount++;
                }
            }

            if (this.RoomType == RoomType.RoomType_qinglvfang && 0 < checkInCount)
            {
                Game.GameDataManager.ChengJiuM.AddQingLvRZCount(checkInCount);
            }

            // Assumes curTimeInfo.day lies in 1..MonthNum; for example, 3 of 10 rooms on day 5
            // stores 0.3 in slot 4.
            useRoomRate[curTimeInfo.day - 1] = (checkInCount * 1.0f) / roomCount;

            // Revenue is check-ins times the current Price, for example 3 × 120 = 360; rounding
            // leaves such integer products unchanged.
            float money = checkInCount * price;
            money = (long)Mathf.Round(money);

            // Only revenue is credited to the money balance here; upkeep is just recorded in
            // MonthPay.
            MonthPay += GetWeiHuCost();
            MonthIncome += (long)money;

            Game.GameDataManager.AddMoney((long)money);
        }


        // The countdown comes after settlement, so an upgrade of N days blocks check-ins on N
        // settlements, and Upgrade fires on the one that reaches 0.
        if (0 < UpgradeTime)
        {
            UpgradeTime--;
            if (UpgradeTime == 0)
                Upgrade();
        }
        
        // Expansion finishes the same way, and the added rooms first earn on the next settlement.
        if (0 < ExpandTime)
        {
            ExpandTime--;
            if (ExpandTime == 0)
                Expend();
        }
    }

    /// <summary>
    /// Writes the daily rates as one comma-separated list in invariant culture, so the decimal
    /// point does not depend on locale, then the room element with numeric attributes, with IsOpen
    /// written as 1 or 0.
    /// </summary>
    public string Save()
    {
        string str1 = "<useroomrate>";
        int userCount = useRoomRate.Length;
        for (int i = 0; i < userCount; ++i)
        {
            if (i < userCount - 1)
            {
                str1 = string.Format(CultureInfo.InvariantCulture, "{0}{1},", str1, useRoomRate[i]);
            }
            else
            {
                str1 = string.Format(CultureInfo.InvariantCulture, "{0}{1}</useroomrate>", str1, useRoomRate[i]);
            }
        }

        string str = string.Format("<room type=\"{0}\" isopen=\"{1}\" pay=\"{2}\" income=\"{3}\" level=\"{4}\" roomcount=\"{5}\" upgradetime=\"{6}\" expandtime=\"{7}\" expandcount=\"{8}\" >\n   {9}\n</room>", (int)RoomType,
            IsOpen ? 1 : 0, MonthPay, MonthIncome, this.Level, this.RoomCount, this.UpgradeTime, 
            this.ExpandTime, this.ExpandCount, str1);
        return str;
    }

    /// <summary>
    /// Restores the attributes written by Save. RoomType is not read back and stays as given to the
    /// constructor, and a missing or non-numeric attribute makes Parse throw.
    /// </summary>
    public void Open(XmlElement elm)
    {
        IsOpen = int.Parse(elm.GetAttribute("isopen")) == 1;
        MonthPay = long.Parse(elm.GetAttribute("pay"));
        MonthIncome = long.Parse(elm.GetAttribute("income"));
        Level = int.Parse(elm.GetAttribute("level"));
        RoomCount = int.Parse(elm.GetAttribute("roomcount"));
        UpgradeTime = int.Parse(elm.GetAttribute("upgradetime"));
        ExpandTime = int.Parse(elm.GetAttribute("expandtime"));
        ExpandCount = int.Parse(elm.GetAttribute("expandcount"));

        // Rates missing from the list stay 0 and extra entries are ignored, so a list of a
        // different length still loads.
        XmlElement elmUseRoomRate = (XmlElement)elm.SelectSingleNode("useroomrate");
        string str = elmUseRoomRate.InnerText;
        string[] strs = str.Split(new char[] { ',' });
        int totalCount1 = useRoomRate.Length;
        int totalCount = strs.Length;
        for (int i = 0; i < totalCount1; ++i)
        {
            useRoomRate[i] = 0;

            if (i < totalCount)
            {
                useRoomRate[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
            }
            
        }
    }
    
    #region 
    
    
    /// <summary>
    /// A negative product can occur when the reputation term is below zero and the level term is
    /// small (0.01 − 0.1), and it is floored at 0.
    /// </summary>
    private float GetFinalRoomChheckInFactor()
    {
        /**
         * 最终入住比列计算方法： 房间等级 + 酒店声望 + 酒店等级  +  部门劳累
         */
        float factor0 = RoomLvlCheckInFactor();
        float factor1 = RoomShengWangFactor();
        float factor2 = RoomHotelLvlFactor();
        float factor3 = RoomDepFactor();
        
        float finalVal = (factor0 + factor1) * factor2 * factor3;
        finalVal = Mathf.Max(0, finalVal);
        return finalVal;
    }

    /// <summary>
    /// Both outputs scale with RoomCount through LinearFunc over 1..100: the cost factor is floored
    /// at 0.8, the time factor is capped at 5, and both results are rounded up. For example, a
    /// level time of 11 with a factor of 1.3 gives ceil(14.3) = 15 days.
    /// </summary>
    public void GetUpgradeFinalCost(ref int cost, ref int time)
    {
        //因为钱太多， 所以要打 money 花销百分数
        float minCostFactor = 0.8f;
        float costFactor = GlobaleData.LinearFunc(1, 100, 1.0f, minCostFactor, RoomCount);
        costFactor = Mathf.Max(minCostFactor, costFactor);
        int costByLvl = GetUpgradeCostByLvl(Level);
        float finalCostF = costByLvl * RoomCount * costFactor;
        cost = (int)Mathf.Ceil(finalCostF);

        float maxTimeFactor = 5.0f;
        float timeFactor = GlobaleData.LinearFunc(1, 100, 1.0f, maxTimeFactor, RoomCount);
        timeFactor = Mathf.Min(maxTimeFactor, timeFactor);
        float timeByLvl = GetUpgradeTimeByLvl(Level);
        float time0 = timeByLvl * timeFactor;
        time = (int)Mathf.Ceil(time0);
    }

    /// <summary>
    /// The cost has a fixed part per new room from GetInitExpandCost plus the summed upgrade costs
    /// of every level up to the current one; only that summed part is scaled, by a level factor
    /// floored at 0.8 and a batch factor over expandRoom 1..199 floored at 0.7. The time is the
    /// base expansion time plus the summed upgrade times, scaled by a level factor floored at 0.7
    /// and a batch factor capped at 4.5, rounded up.
    /// </summary>
    public void GetExpandFinalCost(ref int cost, ref int time, int expandRoom)
    {
        //计算扩建花销
        float minCostFactor = 0.7f;
        float costFactor = GlobaleData.LinearFunc(1, 199, 1.0f, minCostFactor, expandRoom);
        costFactor = Mathf.Max(minCostFactor, costFactor);

        int sumLvlCost = 0;
        for (int i = 1; i <= Level; ++i)
        {
            sumLvlCost += GetUpgradeCostByLvl(i);
        }
        float minLvlCostFactor = 0.8f;
        float costLvlFactor = GlobaleData.LinearFunc(1, 10, 1.0f, minLvlCostFactor, Level);
        costLvlFactor = Mathf.Max(minLvlCostFactor, costLvlFactor);

        int initCost = GetInitExpandCost();
        float cost0 = initCost * expandRoom + sumLvlCost * costLvlFactor * expandRoom * costFactor;
        cost = (int)Mathf.Ceil(cost0);
      
        float maxTimeFactor = 4.5f;
        float timeFactor = GlobaleData.LinearFunc(1, 199, 1.0f, maxTimeFactor, expandRoom);
        timeFactor = Mathf.Min(maxTimeFactor, timeFactor);
        float timeLvlSum = 0.0f;
        for (int i = 1; i <= Level; ++i)
        {
            timeLvlSum += GetUpgradeTimeByLvl(i);
        }
        float minTimeLvlFactor = 0.7f;
        float timeLvlFactor = GlobaleData.LinearFunc(1, 10, 1.0f, minTimeLvlFactor, Level);
        timeLvlFactor = Mathf.Max(minTimeLvlFactor, timeLvlFactor);
        float initTime = GetInitExpandTime();

        float time0 = initTime + timeLvlSum * timeLvlFactor * timeFactor;
        time = (int)Mathf.Ceil(time0);
    }

    /// <summary>
    /// 房间等级带来的影响
    /// </summary>
    private float RoomLvlCheckInFactor()
    {
        // RoomType_zongtongfang and RoomType_gaojitaofang use their own curve and return early,
        // floored at 0.05: one LinearFunc up to level 12, then a steeper one starting from the
        // level-12 value. All other types use a parabola in three pieces split at inflexion_1..3,
        // a LinearFunc tail from inflexion_3 to longLineX, and a final clamp to 0.01..1.
        int lvl = this.Level;
        float final = 0.0f;
        
        float inflexion_1 = 5;
        float inflexion_2 = 9;
        float inflexion_3 = 15;
        float low = 0.58f;
        float high = 0.88f;
        float verticalAxis = 0.10f;
        float endVal = 0.01f;
        float longLineX = 60;

        if (this.RoomType == RoomType.RoomType_zongtongfang)
        {
            int testHei = 12;
            if (lvl <= testHei)
            {
                final = GlobaleData.LinearFunc(1, 2, 0.7f, 0.71f, lvl);
            }
            else
            {
                float temp = GlobaleData.LinearFunc(1, 2, 0.7f, 0.71f, testHei);
                final = GlobaleData.LinearFunc(testHei, testHei + 1, temp, temp - 0.15f, lvl);
            }
            final = Mathf.Max(0.05f, final);

            return final;
        }
        else if (this.RoomType == RoomType.RoomType_gaojitaofang)
        {
            int testHei = 12;
            if (lvl <= testHei)
            {
                final = GlobaleData.LinearFunc(1, 2, 0.8f, 0.81f, lvl);
            }
            else
            {
                float temp = GlobaleData.LinearFunc(1, 2, 0.8f, 0.81f, testHei);
                final = GlobaleData.LinearFunc(testHei, testHei + 1, temp, temp - 0.19f, lvl);
            }
            final = Mathf.Max(0.05f, final);

            return final;
        }
        else if (this.RoomType == RoomType.RoomType_zero || RoomType == RoomType.RoomType_biaozhunjian || RoomType == RoomType.RoomType_dachuangfang || RoomType == RoomType.RoomType_qinglvfang || RoomType == RoomType.RoomType_jiejing)
        {
            // nothing to do
        }
        else if (RoomType == RoomType.RoomType_shangwu || RoomType == RoomType.RoomType_xingzhengtaofang)
        {
            // RoomType_shangwu and RoomType_xingzhengtaofang get later breakpoints, a lower low
            // and a higher verticalAxis; types not listed in any branch keep the defaults.
            inflexion_1 = 7;
            inflexion_2 = 11;
            inflexion_3 = 19;
            low = 0.44f;
            high = 0.85f;
            verticalAxis = 0.25f;
            longLineX = 60;
        }

        if (lvl <= inflexion_1)
        {
            final = GlobaleData.ParabolaFunc(1, inflexion_1, low, high, lvl);
        }
        else if (lvl <= inflexion_2)
        {
            final = GlobaleData.ParabolaFunc(inflexion_1, inflexion_2, low, verticalAxis, lvl);
        }
        else if (lvl <= inflexion_3)
        {
            final = GlobaleData.ParabolaFunc(inflexion_2, inflexion_3, low, high, lvl);
        }
        else
        {
            final = GlobaleData.LinearFunc(inflexion_3, longLineX, low, endVal, lvl);
        }
     
        final = Mathf.Max(final, endVal);
        final = Mathf.Min(final, 1.0f);
        return final;
    }

    /// <summary>
    /// 酒店声望带来的影响
    /// </summary>
    private float RoomShengWangFactor()
    {
        // Measures reputation against the minimum for the current hotel level, in steps of 3% of
        // that minimum worth 0.02 each, around a base of 0.22, clamped to -0.1..0.35. With a
        // minimum of 1000 and reputation 1150: 150 / 30 × 0.02 + 0.22 = 0.32.
        int hotelLvl = Game.GameDataManager.HotelLvl;
        int curMinLimit = GlobaleData.GetSWLvlLimit(hotelLvl);

        float hotelSW = Game.GameDataManager.HotelShengWang;

        float temp = curMinLimit * 0.03f;
        float axis = (hotelSW - curMinLimit) / temp * 0.02f + 0.22f;

        axis = Mathf.Max(-0.1f, axis);
        axis = Mathf.Min(0.35f, axis);
        return axis;
        
    }

    /// <summary>
    /// 酒店等级总体上对入住率的影响
    /// </summary>
    private float RoomHotelLvlFactor()
    {
        // Hotel level 0 or below gives 0 and level 8 or above gives 1. Levels 1–7 read the type's
        // table at hotelLvl - 1, so RoomType_biaozhunjian at level 3 gives 0.85, and unlisted
        // types use the last table.
        float final = 0.0f;
        int hotelLvl = Game.GameDataManager.HotelLvl;
        if (hotelLvl <= 0)
        {
            final = 0.0f;
            return final;
        }
        else if (8 <= hotelLvl)
        {
            final = 1.0f;
            return final;
        }
        
        
        if (RoomType == RoomType.RoomType_zero)
        {
            float[] final0 = new float[] { 0.8f, 0.85f, 0.9f, 1f, 1.0f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        else if (RoomType == RoomType.RoomType_biaozhunjian)
        {
            float[] final0 = new float[] { 0.75f, 0.80f, 0.85f, 0.9f, 1f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        else if (RoomType == RoomType.RoomType_dachuangfang)
        {
            float[] final0 = new float[] { 0.74f, 0.81f, 0.88f, 0.9f, 1f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        else if (RoomType == RoomType.RoomType_qinglvfang)
        {
            float[] final0 = new float[] { 0.7f, 0.80f, 0.90f, 0.95f, 1f, 1.0f, 1.0f, 1.0f };
            final = final0[hotelLvl - 1];
        }
        else if (RoomType == RoomType.RoomType_shangwu)
        {
            float[] final0 = new float[] { 0.3f, 0.40f, 0.6f, 0.80f, 1f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        else if (RoomType == RoomType.RoomType_jiejing)
        {
            float[] final0 = new float[] { 0.76f, 0.81f, 0.88f, 0.95f, 1f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        else if (RoomType == RoomType.RoomType_gaojitaofang)
        {
            float[] final0 = new float[] { 0.1f, 0.13f, 0.2f, 0.8f, 0.88f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        else if (RoomType == RoomType.RoomType_xingzhengtaofang)
        {
            float[] final0 = new float[] { 0.2f, 0.3f, 0.5f, 0.8f, 1f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        else
        {
            float[] final0 = new float[] { 0.01f, 0.02f, 0.03f, 0.1f, 0.89f, 1f, 1f, 1f };
            final = final0[hotelLvl - 1];
        }
        
        return final;
    }

    /// <summary>
    /// 包括前台， 保洁， 工程维护， 财务等
    /// </summary>
    private float GetDepTriedFactor(DepType type)
    {
        // A closed or empty department is treated as having a fatigue of 999. Fatigue up to 1 goes
        // through LinearFunc between 1.2 and 1.0, higher fatigue between 1.0 and 0.2 over 1..4,
        // and the result is always clamped to 0.2..1.2.
        DepInfo di = Game.GameDataManager.GetDepartInfo(type);
        float tired = di.GetTired();
        if (!di.IsOpen || di.PeopleCount() == 0)
            tired = 999;

        float up = 1.2f;
        float mid = 1.0f;
        float end = 0.2f;
        float factor = mid;
        if (tired <= 1.0f)
        {
            factor = GlobaleData.LinearFunc(0, 1, up, mid, tired);
        }
        else
        {
            factor = GlobaleData.LinearFunc(1, 4, mid, end, tired);
        }

        factor = Mathf.Max(factor, end);
        factor = Mathf.Min(factor, up);
        return factor;
    }

    private float RoomDepFactor()
    {
        // Weighted mean whose weights 0.5, 0.2, 0.2 and 0.1 sum to 1, so the result stays in
        // 0.2..1.2. For example, keFang 1.0, xingZheng 0.8, gongChen 1.2 and caiWu 1.0 give 0.5 +
        // 0.16 + 0.24 + 0.1 = 1.0.
        float xingZheng = GetDepTriedFactor(DepType.DepType_xingzheng);
        float keFang = GetDepTriedFactor(DepType.DepType_kefang);
        float gongChen = GetDepTriedFactor(DepType.DepType_gongcheng);
        float caiWu = GetDepTriedFactor(DepType.DepType_caiwu);

        float factor = keFang * 0.5f + xingZheng * 0.2f + gongChen * 0.2f + caiWu * 0.1f;

        return factor;
    }

    #endregion
    
    
    #region 

    int GetPriceByLvl(int lvl)
    {
        // Each type passes its own pair of values to LinearFunc with x-points 1 and 2, and the
        // result is truncated to int; unlisted types use 90 and 110.
        int minValue = 90;
        int maxValue = 110;
        if (RoomType == RoomType.RoomType_zero)
        {
            minValue = 85;
            maxValue = 100;
        }
        else if (RoomType == RoomType.RoomType_biaozhunjian)
        {
            minValue = 120;
            maxValue = 145;
        }
        else if (RoomType == RoomType.RoomType_dachuangfang)
        {
            minValue = 125;
            maxValue = 155;
        }
        else if (RoomType == RoomType.RoomType_qinglvfang)
        {
            minValue = 100;
            maxValue = 120;
        }
        else if (RoomType == RoomType.RoomType_shangwu)
        {
            minValue = 150;
            maxValue = 170;
        }
        else if (RoomType == RoomType.RoomType_jiejing)
        {
            minValue = 110;
            maxValue = 130;
        }
        else if (RoomType == RoomType.RoomType_gaojitaofang)
        {
            minValue = 215;
            maxValue = 235;
        }
        else if (RoomType == RoomType.RoomType_xingzhengtaofang)
        {
            minValue = 200;
            maxValue = 225;
        }
        else if (RoomType == RoomType.RoomType_zongtongfang)
        {
            minValue = 6888;
            maxValue = 9888;
        }

        int price = (int)GlobaleData.LinearFunc(1, 2, minValue, maxValue, lvl);

        return price;
    }

    
    /// <summary>
    /// 维护价格
    /// </summary>
    int GetCostByLvl(int lvl)
    {
        // Per-room upkeep is 10% of the price, or 35% from level 10, truncated: a price of 200
        // gives 20, or 70 at level 10 and above.
        int cost = (int)(GetPriceByLvl(lvl) * 0.1f);
        if (10 <= lvl)
        {
            cost = (int)(GetPriceByLvl(lvl) * 0.35f);
        }

        return cost;
    }

    /// <summary>
    /// 升级花销
    /// </summary>
    public int GetUpgradeCostByLvl(int lvl)
    {
        // Weighs the current and next level's prices; for example, prices 120 and 145 give 1440 +
        // 2030 = 3470.
        float upgradeCost = (GetPriceByLvl(lvl) * 12 + GetPriceByLvl(lvl + 1) * 14);
        return (int)upgradeCost;
    }

    /// <summary>
    /// 升级时间
    /// </summary>
    public float GetUpgradeTimeByLvl(int lvl)
    {
        // Each type passes its own pair through LinearFunc at x-points 1 and 2; the result stays a
        // float so callers can scale it before rounding, and unlisted types use 10 and 20.
        int minTime = 10;
        int maxTime = 20;
        if (RoomType == RoomType.RoomType_zero)
        {
            minTime = 10;
            maxTime = 12;
        }
        else if (RoomType == RoomType.RoomType_biaozhunjian)
        {
            minTime = 11;
            maxTime = 13;
        }
        else if (RoomType == RoomType.RoomType_dachuangfang)
        {
            minTime = 11;
            maxTime = 13;
        }
        else if (RoomType == RoomType.RoomType_qinglvfang)
        {
            minTime = 12;
            maxTime = 14;
        }
        else if (RoomType == RoomType.RoomType_shangwu)
        {
            minTime = 14;
            maxTime = 17;
        }
        else if (RoomType == RoomType.RoomType_jiejing)
        {
            minTime = 15;
            maxTime = 17;
        }
        else if (RoomType == RoomType.RoomType_gaojitaofang)
        {
            minTime = 18;
            maxTime = 22;
        }
        else if (RoomType == RoomType.RoomType_xingzhengtaofang)
        {
            minTime = 15;
            maxTime = 17;
        }
        else if (RoomType == RoomType.RoomType_zongtongfang)
        {
            minTime = 25;
            maxTime = 35;
        }

        float time = GlobaleData.LinearFunc(1, 2, minTime, maxTime, lvl);
        return time;
    }

    /// <summary>
    /// 完好度
    /// </summary>
    public float GetWeiHuNengLiByLvl(int lvl)
    {
        // Per-type value from LinearFunc plus 5 per hotel level, with the hotel level capped at
        // 8.5: a hotel at level 10 adds 42.5, one at level 3 adds 15.
        float minVal = 5.0f;
        float maxVal = 8.0f;
        if (RoomType == RoomType.RoomType_zero)
        {
            minVal = 5.0f;
            maxVal = 6.0f;
        }
        else if (RoomType == RoomType.RoomType_biaozhunjian)
        {
            minVal = 6.0f;
            maxVal = 7.0f;
        }
        else if (RoomType == RoomType.RoomType_dachuangfang)
        {
            minVal = 6.0f;
            maxVal = 7.0f;
        }
        else if (RoomType == RoomType.RoomType_qinglvfang)
        {
            minVal = 6.0f;
            maxVal = 7.5f;
        }
        else if (RoomType == RoomType.RoomType_shangwu)
        {
            minVal = 7.0f;
            maxVal = 8.3f;
        }
        else if (RoomType == RoomType.RoomType_jiejing)
        {
            minVal = 6.0f;
            maxVal = 7.2f;
        }
        else if (RoomType == RoomType.RoomType_gaojitaofang)
        {
            minVal = 10.0f;
            maxVal = 14.0f;
        }
        else if (RoomType == RoomType.RoomType_xingzhengtaofang)
        {
            minVal = 9.0f;
            maxVal = 11.5f;
        }
        else if (RoomType == RoomType.RoomType_zongtongfang)
        {
            minVal = 50.0f;
            maxVal = 100.0f;
        }
        
        float level = Game.GameDataManager.HotelLvl;
        level = Mathf.Min(level, 8.5f);
        float final = GlobaleData.LinearFunc(1, 2, minVal, maxVal, lvl) + level * 5;
        return final;
    }

    private int GetInitExpandCost()
    {
        // Fixed 20000 plus 35 times the level-1 price, for example 20000 + 35 × 100 = 23500 per
        // new room.
        int cost = 20000 + GetPriceByLvl(1) * 35;
        return cost;
    }

    private float GetInitExpandTime()
    {
        // Three times the level-1 upgrade time, whatever the current level.
        float time = GetUpgradeTimeByLvl(1) * 3.0f;
        return time;
    }

    public int GetUnLockCost()
    {
        // For example, level prices 120 and 145 give 51 × 120 + 59 × 145 = 6120 + 8555 = 14675.
        int cost = GetPriceByLvl(1) * 51 + GetPriceByLvl(2) * 59;
        return cost;
    }
    #endregion
}
