/*
 * Models one recruitment channel that, while Time is positive, may produce new candidates each day
 * and keeps them in peopleList. BeginZhaoPin adds GetContinueTime() days per unit bought.
 * DailySettlement rolls for candidates against a rate built from hotel level and reputation,
 * limited by GetZhaopinSaveCount, and counts Time down. GeneratePeople assigns each candidate a
 * department among those both usable and set in ZhaoPinManager, and Save and Open round-trip time
 * and candidates as XML.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;


public class ZhaoPinInfo
{
    public ZhaoPinInfo(ZhaoPingType type)
    {
        ZhaoPinType = type;
    }

    /// <summary>
    /// Days of recruiting left; each DailySettlement with Time above 0 consumes one.
    /// </summary>
    public int Time { get; private set; }

    public int GetContinueTime()
    {
        //1个月时间
        return GlobaleData.MonthNum;
    }

    /// <summary>
    /// 招聘花销
    /// </summary>
    public int GetCost()
    {
        // Grows linearly with hotel level: with level 2 and M days per month, office costs 40000 +
        // 1000M and xuexiao 30000 + 800M, while other types cost a flat 300.
        int continueTotalTime = GetContinueTime();
        int hotelLvl = Game.GameDataManager.HotelLvl;
        if (ZhaoPinType == ZhaoPingType.ZhaoPingType_office)
        {
            int cost = 20000 * hotelLvl + hotelLvl * 500 * continueTotalTime;
            return cost;
        }
        else if (ZhaoPinType == ZhaoPingType.ZhaoPingType_xuexiao)
        {
            int cost = 15000 * hotelLvl + hotelLvl * 400 * continueTotalTime;
            return cost;
        }
        return 300;
    }


    public ZhaoPingType ZhaoPinType { get; private set; }

    public string GetName()
    {
        return LgManager.GetZhaoPingStr(ZhaoPinType);
    }

    /// <summary>
    /// Adds to the remaining time rather than replacing it, so buying 2 units with 3 days left
    /// gives 3 + 2 × MonthNum.
    /// </summary>
    public void BeginZhaoPin(int num)
    {
        Time += num * GetContinueTime();
    }

    public int GetCurPeopleCount()
    {
        return peopleList.Count;
    }

    /// <summary>
    /// Candidate cap by hotel level: 15 plus 22 per level above 1 (level 3 gives 59), with special
    /// values of 440 at level 8 and 920 at level 10.
    /// </summary>
    public static int GetZhaopinSaveCount()
    {
        int hotelLvl = Game.GameDataManager.HotelLvl;
        int curCount = 15 + (hotelLvl - 1) * 22;
        if (hotelLvl == 8)
            curCount = 20 + (hotelLvl - 1)*60;
        if (hotelLvl == 10)
            curCount = 20 + (hotelLvl - 1) * 100;
        
        return curCount;
    }

    public virtual void DailySettlement() 
    {
        if (0 < Time)
        {
            int maxPeopleCount = GetZhaopinSaveCount();
            float addedFinalNum = Game.GameDataManager.HotelLvl - 1.0f;
            // The rate starts at 0.2, 0.3 for office or 0.4 for xuexiao, adds 0.13 per hotel level
            // above 1 and a reputation term clamped to -0.1..0.3, then is floored at 0.1. Office
            // at level 3 with reputation exactly at the level minimum gives 0.3 + 0.26 + 0.2 =
            // 0.76, and a rate of 1 or more always passes.
            float baseRate = 0.2f;
            if(ZhaoPinType == ZhaoPingType.ZhaoPingType_office)
                baseRate = 0.3f;
            else if (ZhaoPinType == ZhaoPingType.ZhaoPingType_xuexiao) 
                baseRate = 0.4f;
            baseRate = baseRate + addedFinalNum * 0.13f;

            float shengWang = Game.GameDataManager.HotelShengWang;
            int hotelLvl = Game.GameDataManager.HotelLvl;
            int curMinLimit = GlobaleData.GetSWLvlLimit(hotelLvl);
            float temp = curMinLimit*0.03f;
            float sw = (shengWang - curMinLimit) / temp * 0.02f + 0.2f;
            sw = Mathf.Max(-0.1f, sw);
            sw = Mathf.Min(0.3f, sw);
            baseRate += sw;
            
            baseRate = Mathf.Max(0.1f, baseRate);

            //特殊指定
            if (Game.GameDataManager.HotelLvl == 8 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.3f && UnityEngine.Random.Range(0.0f,1.0f) < baseRate && peopleList.Count < maxPeopleCount)
            {
                PeopleInfo p0 = GeneratePeople();
                if (p0 != null)
                {
                    peopleList.Add(p0);
                }
            }
            
          
            // Level 10 gets an extra gated roll (80%), as level 8 does (30%), before the normal
            // roll, so up to two candidates can arrive per day; each roll re-checks the cap, and
            // GeneratePeople may still return null.
            if (Game.GameDataManager.HotelLvl == 10 && UnityEngine.Random.Range(0.0f, 1.0f) < 0.8f && UnityEngine.Random.Range(0.0f, 1.0f) < baseRate && peopleList.Count < maxPeopleCount)
            {
                PeopleInfo p0 = GeneratePeople();
                if (p0 != null)
                {
                    peopleList.Add(p0);
                }
            }
            
            if (UnityEngine.Random.Range(0.0f, 1.0f) < baseRate && peopleList.Count < maxPeopleCount)
            {
                PeopleInfo p0 = GeneratePeople();
                if (p0 != null)
                {
                    peopleList.Add(p0);
                }
            }


            // Reaching 0 only stops further rolls and logs a message; candidates already found
            // stay in the list.
            Time--;
            if (Time == 0)
            {
                string info = string.Format("{0}:{1}", this.GetName(), "结束招聘");
                Debug.Log(info);
            }
        }
       
    }

    /// <summary>
    /// Appends to the caller's list without clearing it first.
    /// </summary>
    public void GetZhaoPingList(List<CellDataInfo> infoList)
    {
        foreach (var item in peopleList)
        {
            infoList.Add(item);
        }
    }



    public void RemovePeople(PeopleInfo info)
    {
        peopleList.Remove(info);
    }
    


    private PeopleInfo GeneratePeople()
    {
        PeopleInfo p = new PeopleInfo();

        // Only departments that are usable and set in ZhaoPinManager qualify, and with none there
        // is no candidate. Fewer qualifying departments mean more rejections: 2 of 5 gives a rate
        // of 0.4 and a rejection chance of 0.6 × 0.9 = 0.54.
        List<DepType> depTypeList;
        Game.GameDataManager.GetCanUseDepList(out depTypeList);
        //可招聘部门列表， 必须是有这个部门才可
        List<DepType> setDepList = new List<DepType>();
        for (int i = 0; i < depTypeList.Count; ++i)
        {
            DepType type = depTypeList[i];
            if (Game.GameDataManager.ZhaoPinManager.IsSetDep(type))
            {
                setDepList.Add(type);
            }
        }

        int count = setDepList.Count;
        if (count == 0)
            return null;
        
        
        float rate = (setDepList.Count * 1.0f) / depTypeList.Count;
        float invertRate = 1 - rate;
        if(UnityEngine.Random.Range(0.0f,1.0f) < invertRate * 0.9f)
            return null;
        
        int index = UnityEngine.Random.Range(0, count);
        DepType type0 = setDepList[index];
        // Random.Range(0, 6) returns 0..5, so one candidate in six goes to DepType_kefang even if
        // that department is not in setDepList.
        if (UnityEngine.Random.Range(0, 6) == 1)
            type0 = DepType.DepType_kefang;
        DepInfo dInfo = Game.GameDataManager.GetDepartInfo(type0);

        p.ZhaoPinInitData(this, dInfo);
        return p;
    }
    

    /// <summary>
    /// Wraps each candidate's own Save output in a peoplelist element; Open reads time and
    /// candidates back but keeps the type given to the constructor.
    /// </summary>
    public string Save()
    {


        string str0 = string.Format("\n<peoplelist>");

        string peopleListStr = string.Empty;
        foreach (var item in peopleList)
        {
            string peopleStr = item.Save();
            peopleListStr = string.Format("{0}\n    {1}", peopleListStr, peopleStr);
        }

        string str1 = string.Format("</peoplelist>");


        
        string totalZhaoPinStr = string.Format("{0}\n{1}\n{2}", str0, peopleListStr, str1);
        string str = string.Format("<zhapin type=\"{0}\" time=\"{1}\">{2}\n</zhapin>", (int)ZhaoPinType,
           this.Time, totalZhaoPinStr);

        return str;
    }
    
    #region 
    List<PeopleInfo> peopleList = new List<PeopleInfo>();
    
    /// <summary>
    /// Clears the list first, so reloading does not duplicate candidates; if the peoplelist element
    /// is missing, SelectSingleNode returns null and ChildNodes throws.
    /// </summary>
    public void Open(XmlElement zhaopinElm)
    {
        peopleList.Clear();

        this.Time = int.Parse(zhaopinElm.GetAttribute("time"));

        XmlNodeList people = zhaopinElm.SelectSingleNode("peoplelist").ChildNodes;
        foreach (XmlElement elem in people)
        {
            PeopleInfo p = new PeopleInfo();
            p.Open(elem);
            peopleList.Add(p);
        }
    }
    #endregion
}
