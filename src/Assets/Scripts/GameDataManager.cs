/*
 * Holds the state of one hotel play: the hotel record, one DepInfo per department type and one
 * RoomInfo per room type, report lines, four line charts and the event, achievement and
 * recruitment managers. InitInfo has to run first, since it creates the managers that
 * OpenGameBaseInfo, NewGame, DailySettlement and saving call. NewGame or OpenFile then fills the
 * state. Each day DailySettlement takes today's income as the rise in summed month income across
 * room and department settlement, and NextDay clears month figures when a month starts. SaveFile
 * and OpenFile write and read everything as XML under Application.persistentDataPath.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// 游戏数据管理: 酒店、时间、部门、房间、招聘、事件、报告、折线图和存档
/// </summary>
public class GameDataManager : MonoBehaviour
{
    //开局资金
    const long StartMoney = 1000000;
    //开局声望
    const int StartShengWang = 100;
    //开局的房间
    const RoomType StartRoomType = RoomType.RoomType_biaozhunjian;
    /// <summary>
    /// NewGame swaps the RoomInfo of StartRoomType for one built with this count.
    /// </summary>
    const int StartRoomCount = 20;
    //开始就有的存档位(含自动存档)
    const int StartFileCount = 3;
    /// <summary>
    /// PlayerPrefs key, so the number of unlocked save slots outlives a single play.
    /// </summary>
    const string FileCountKey = "FileCount";

    /// <summary>
    /// Replaced with a fresh object by InitInfo, NewGame and OpenFile.
    /// </summary>
    HotelInfo hotelInfo = new HotelInfo();
    /// <summary>
    /// Built by CreateDepAndRoom with one entry per enum value in range; lookups by type walk the
    /// list and return the first match.
    /// </summary>
    List<DepInfo> depList = new List<DepInfo>();
    List<RoomInfo> roomList = new List<RoomInfo>();
    List<string> reportList = new List<string>();
    /// <summary>
    /// Always four charts in fixed order: money, shengwang, occupancy, daily income; AddLineReport
    /// and GetLineChatList use these indexes.
    /// </summary>
    List<LineChatinfo> lineChatList = new List<LineChatinfo>();
    //当天的额外客流(演唱会等),当天结算后清零
    float dayKeLiuRate = 0;
    //今日收入
    long todayIncome = 0;
    //已发出的工号
    int jobNumber = 0;
    //报告中最后写上日期的那天
    int reportDay = 0;
    /// <summary>
    /// While true, the next AddReport first writes a dated line.
    /// </summary>
    bool isNeedTimeReport = false;
    /// <summary>
    /// Starts at StartFileCount until OpenGameBaseInfo reads the stored value.
    /// </summary>
    int fileCount = StartFileCount;

    /// <summary>
    /// Day 1 is the first day of a new game; GetTimeInfo turns Day into a TimeInfo through
    /// GlobaleData.
    /// </summary>
    public int Day { get; private set; }
    public GameEventManager GameEventM { get; private set; }
    public ChengJiuManager ChengJiuM { get; private set; }
    public ZhaoPinManager ZhaoPinManager { get; private set; }

    public int HotelLvl { get { return hotelInfo.level; } }
    public long HotelMoney { get { return hotelInfo.money; } }
    public int HotelShengWang { get { return hotelInfo.shengwang; } }
    public string HotleName { get { return hotelInfo.name; } }

    #region 初始化
    /// <summary>
    /// Has to run before methods that use the managers, since it creates them; the hotel gets level
    /// 1 and an empty name, and departments and rooms start fresh.
    /// </summary>
    public void InitInfo()
    {
        GameEventM = new GameEventManager();
        GameEventM.InitInfo();
        ChengJiuM = new ChengJiuManager();
        ZhaoPinManager = new ZhaoPinManager();
        ZhaoPinManager.InitInfo();
        hotelInfo = new HotelInfo();
        hotelInfo.level = 1;
        hotelInfo.name = string.Empty;
        CreateDepAndRoom();
        InitLineChat();
    }

    //读取跨游戏的数据:存档位数量,成就
    public void OpenGameBaseInfo()
    {
        // Falls back to StartFileCount when the key has never been written.
        fileCount = PlayerPrefs.GetInt(FileCountKey, StartFileCount);
        ChengJiuM.Open();
    }

    //离开游戏
    public void Reset()
    {
        // Clears events, reports and charts only; hotel, departments, rooms and Day stay until
        // NewGame or OpenFile replaces them.
        GameEventM.RemoveAllEvent();
        reportList.Clear();
        isNeedTimeReport = false;
        reportDay = 0;
        dayKeLiuRate = 0;
        InitLineChat();
    }

    public void NewGame(string hotelName)
    {
        hotelInfo = new HotelInfo();
        hotelInfo.level = 1;
        hotelInfo.name = hotelName;
        hotelInfo.money = StartMoney;
        hotelInfo.shengwang = StartShengWang;
        Day = 1;
        jobNumber = 0;
        dayKeLiuRate = 0;
        todayIncome = 0;

        // The lists are rebuilt before the four base departments are opened, since rebuilding
        // replaces every entry.
        CreateDepAndRoom();
        GetDepartInfo(DepType.DepType_xingzheng).IsOpen = true;
        GetDepartInfo(DepType.DepType_caiwu).IsOpen = true;
        GetDepartInfo(DepType.DepType_gongcheng).IsOpen = true;
        GetDepartInfo(DepType.DepType_kefang).IsOpen = true;
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].RoomType == StartRoomType)
            {
                // The entry is replaced in place, so its position in roomList stays the same.
                roomList[i] = new RoomInfo(StartRoomType, StartRoomCount);
            }
        }

        ZhaoPinManager.InitInfo();
        GameEventM.RemoveAllEvent();
        InitLineChat();
        reportDay = 0;
        // The first report of the new game is preceded by a dated line.
        isNeedTimeReport = true;
    }

    //每个部门一个,每种房间一个,都未开放
    void CreateDepAndRoom()
    {
        depList.Clear();
        // Each integer from xingzheng to baoan becomes a DepType, so every value in that range
        // gets an entry.
        for (int i = (int)DepType.DepType_xingzheng; i <= (int)DepType.DepType_baoan; i++)
        {
            depList.Add(new DepInfo((DepType)i));
        }
        roomList.Clear();
        // Rooms include RoomType_zero, the lowest value in this range.
        for (int i = (int)RoomType.RoomType_zero; i <= (int)RoomType.RoomType_zongtongfang; i++)
        {
            roomList.Add(new RoomInfo((RoomType)i));
        }
    }
    #endregion

    #region 时间
    public TimeInfo GetTimeInfo()
    {
        return GlobaleData.GetTimeInfo(Day);
    }

    //每日结算:房间,部门,招聘,事件日历
    public void DailySettlement()
    {
        // Today's income is the rise in summed month income across this settlement: 5000 before
        // and 6200 after give todayIncome 1200.
        long income = GetTotalMonthIncome();
        foreach (RoomInfo info in roomList)
        {
            info.DailySettlement();
        }
        foreach (DepInfo info in depList)
        {
            info.DailySettlement();
        }
        todayIncome = GetTotalMonthIncome() - income;
        // The extra rate is cleared only after rooms and departments have settled, so what was
        // added during the day is still counted by GetExternKeLiuLiangRate while they settle.
        dayKeLiuRate = 0;
        ZhaoPinManager.DailySettlement();
        GameEventM.DailySettlement(Day);
    }

    //进入下一天,新的一月清空房间和部门的月统计(月底结算已经读过)
    public void NextDay()
    {
        // Day advances before the check, so the month reset happens on the first day of the new
        // month.
        Day++;
        if (GetTimeInfo().day == 1)
        {
            foreach (RoomInfo info in roomList)
            {
                info.MonthBeinInit();
            }
            foreach (DepInfo info in depList)
            {
                info.MonthBeinInit();
            }
        }
    }

    /// <summary>
    /// Sums every room and department, open or not, unlike GetRoomPayOff and GetDepPayOff.
    /// </summary>
    long GetTotalMonthIncome()
    {
        long income = 0;
        foreach (RoomInfo info in roomList)
        {
            income += info.MonthIncome;
        }
        foreach (DepInfo info in depList)
        {
            income += info.MonthIncome;
        }
        return income;
    }
    #endregion

    #region 金钱 声望 等级
    public void AddMoney(long money)
    {
        hotelInfo.money += money;
    }

    //钱够就扣除返回true,不够什么都不变返回false
    public bool DeductMoney(long money)
    {
        // Exactly enough money is enough: 500 taken from 500 leaves 0 and returns true.
        if (hotelInfo.money < money)
        {
            return false;
        }
        hotelInfo.money -= money;
        return true;
    }

    //强制扣除,钱不够就扣光,返回实际扣除的钱
    public int DeductMoney2(int money)
    {
        // Example: with 1000 left, a request of 1500 takes 1000, leaves 0 and returns 1000.
        int del = money;
        if (hotelInfo.money < del)
        {
            del = (int)hotelInfo.money;
        }
        hotelInfo.money -= del;
        return del;
    }

    public string GetHotelMoneyStr()
    {
        return LgManager.GetMoneyStr(HotelMoney);
    }

    public void AddShengWang(int v)
    {
        // Shengwang never drops below 0: 10 plus -30 gives 0.
        hotelInfo.shengwang = Mathf.Max(0, hotelInfo.shengwang + v);
    }

    //声望变化并记入报告
    public void SWJiangChange(int v)
    {
        AddShengWang(v);
        // Zero and positive changes get a plus sign, so 5 shows as +5 and -3 as -3.
        string str = string.Format(LgManager.GetLgById(46), LgManager.GetLgById(112), 0 <= v ? string.Format("+{0}", v) : v.ToString());
        AddReport(str);
    }

    public void HotelUpLvl()
    {
        hotelInfo.level++;
    }

    public string GetHotelLvlStr()
    {
        return LgManager.GetHotelLvlStr(HotelLvl);
    }

    //当天的额外客流
    public void AddKeLiuLiangRate(float rate)
    {
        dayKeLiuRate += rate;
    }

    public float GetExternKeLiuLiangRate()
    {
        // The hotel's lasting rate plus the one-day extra from AddKeLiuLiangRate.
        return hotelInfo.keliuAddRate + dayKeLiuRate;
    }
    #endregion

    #region 酒店名字 资产
    public string GetHotleName2()
    {
        return GetHotleName2(HotleName);
    }

    public string GetHotleName2(string hotelName)
    {
        return string.Format("{0}{1}", hotelName, LgManager.GetLgById(20));
    }

    public void EditHotleName(string name)
    {
        hotelInfo.name = name;
    }

    public bool IsGetCar(int index)
    {
        // carinfo holds one '0' or '1' character per item; an index beyond the string throws.
        return hotelInfo.carinfo[index] == '1';
    }

    public void SetGetCar(int index)
    {
        hotelInfo.carinfo = SetFlag(hotelInfo.carinfo, index);
    }

    public int GetTotalCarSize()
    {
        return CountFlag(hotelInfo.carinfo);
    }

    public bool IsGetShaTan(int index)
    {
        return hotelInfo.shataninfo[index] == '1';
    }

    public void SetGetShaTan(int index)
    {
        hotelInfo.shataninfo = SetFlag(hotelInfo.shataninfo, index);
    }

    public int GetTotalShaTanSize()
    {
        return CountFlag(hotelInfo.shataninfo);
    }

    /// <summary>
    /// Sets one character to '1' without changing length: "000" with index 1 becomes "010"; an
    /// index past the end throws.
    /// </summary>
    string SetFlag(string flags, int index)
    {
        StringBuilder builder = new StringBuilder(flags);
        builder[index] = '1';
        return builder.ToString();
    }

    /// <summary>
    /// Counts '1' characters, so "0110" gives 2.
    /// </summary>
    int CountFlag(string flags)
    {
        int count = 0;
        foreach (char c in flags)
        {
            if (c == '1')
            {
                count++;
            }
        }
        return count;
    }
    #endregion

    #region 房间
    /// <summary>
    /// The list holds the same RoomInfo objects as roomList, so changes through it reach the game
    /// state.
    /// </summary>
    public void GetRoomList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        foreach (RoomInfo info in roomList)
        {
            list.Add(info);
        }
    }

    /// <summary>
    /// Null for a type with no entry.
    /// </summary>
    public RoomInfo GetRoomInfo(RoomType type)
    {
        foreach (RoomInfo info in roomList)
        {
            if (info.RoomType == type)
            {
                return info;
            }
        }
        return null;
    }

    //开放的房间数
    public int GetTotalRoomCount()
    {
        int count = 0;
        foreach (RoomInfo info in roomList)
        {
            if (info.IsOpen)
            {
                count += info.RoomCount;
            }
        }
        return count;
    }

    //现在能住人的房间数(不在升级中)
    public int GetCurCanUseRoomNum()
    {
        int count = 0;
        foreach (RoomInfo info in roomList)
        {
            // Rooms still upgrading, UpgradeTime above 0, count toward GetTotalRoomCount but not
            // here.
            if (info.IsOpen && info.UpgradeTime <= 0)
            {
                count += info.RoomCount;
            }
        }
        return count;
    }

    //部门要承担的工作量:开放房间数按维护能力加权
    public float GetTotalRoomFactor()
    {
        float factor = 0;
        foreach (RoomInfo info in roomList)
        {
            if (info.IsOpen)
            {
                // Example: 20 open rooms whose level gives a value of 1.5 add 30.
                factor += info.RoomCount * info.GetWeiHuNengLiByLvl(info.Level);
            }
        }
        return factor;
    }

    //本月房间的开销和收入
    public void GetRoomPayOff(ref long pay, ref long payOffVal)
    {
        // The ref values are overwritten, not added to; only open rooms count.
        pay = 0;
        payOffVal = 0;
        foreach (RoomInfo info in roomList)
        {
            if (info.IsOpen)
            {
                pay += info.MonthPay;
                payOffVal += info.MonthIncome;
            }
        }
    }

    //客人能否入住:四个基础部门开放并且有员工
    public bool GetIsCanCheckIn()
    {
        DepType[] needList = new DepType[] { DepType.DepType_xingzheng, DepType.DepType_caiwu, DepType.DepType_gongcheng, DepType.DepType_kefang };
        foreach (DepType type in needList)
        {
            DepInfo info = GetDepartInfo(type);
            // A single closed or empty base department blocks check-in.
            if (!info.IsOpen || info.PeopleCount() == 0)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 部门 员工
    public DepInfo GetDepartInfo(DepType type)
    {
        foreach (DepInfo info in depList)
        {
            if (info.DepType == type)
            {
                return info;
            }
        }
        return null;
    }

    public void GetDepartmentList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        foreach (DepInfo info in depList)
        {
            list.Add(info);
        }
    }

    //开放的部门
    public void GetCanUseDepList(out List<DepType> list)
    {
        list = new List<DepType>();
        foreach (DepInfo info in depList)
        {
            if (info.IsOpen)
            {
                list.Add(info.DepType);
            }
        }
    }

    public int GetTotalPeoPleCount()
    {
        int count = 0;
        foreach (DepInfo info in depList)
        {
            count += info.PeopleCount();
        }
        return count;
    }

    //本月部门的开销和收入
    public void GetDepPayOff(ref long pay, ref long payOffVal)
    {
        pay = 0;
        payOffVal = 0;
        foreach (DepInfo info in depList)
        {
            if (info.IsOpen)
            {
                pay += info.MonthPay;
                payOffVal += info.MonthIncome;
            }
        }
    }

    //本月工资
    public long GetDepWages()
    {
        long wages = 0;
        foreach (DepInfo info in depList)
        {
            // Counts every department, open or not.
            wages += info.GetMonthTotalWages();
        }
        return wages;
    }

    public void TuiXiuEvent(List<PeopleInfo> list)
    {
        foreach (DepInfo info in depList)
        {
            info.TuiXiuEvent(list);
        }
    }

    public void LeaveJobEvent(List<PeopleInfo> list)
    {
        foreach (DepInfo info in depList)
        {
            info.LeaveJobEvent(list);
        }
    }

    public void BirthdayEvent(List<PeopleInfo> list)
    {
        foreach (DepInfo info in depList)
        {
            info.BirthdaybEvent(list);
        }
    }

    public void HuaiYuanGongEvent(List<PeopleInfo> list)
    {
        foreach (DepInfo info in depList)
        {
            info.BadPeoEvent(list);
        }
    }
    #endregion

    #region 招聘
    public ZhaoPinInfo GetZhaoPinInfo(ZhaoPingType type)
    {
        return ZhaoPinManager.GetZhaoPinInfo(type);
    }

    public void GetZhaoPingList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        ZhaoPinManager.GetZhaoPingList(list);
    }

    public void BeginZhaoPin(ZhaoPingType type, int num)
    {
        ZhaoPinManager.BeginZhaoPin(type, num);
    }

    public void RemoveZhaoPingPeople(PeopleInfo info)
    {
        ZhaoPinManager.RemovePeople(info);
    }

    //录用:进入他的部门,给下一个工号
    public void ZhaoPinPeople(PeopleInfo info)
    {
        // The counter rises before it is given out, so the first hire gets 1; it is saved and
        // restored with the file, so numbers keep rising across loads.
        jobNumber++;
        info.JobNumber = jobNumber;
        // The person goes to the department named by their own DepType.
        GetDepartInfo(info.DepType).AddPeople(info);
    }
    #endregion

    #region 成就
    public int GetChengJiuList(List<CellDataInfo> list)
    {
        return ChengJiuM.GetChengJiuList(list);
    }

    public void SaveChengJiu()
    {
        ChengJiuM.Save();
    }
    #endregion

    #region 报告 折线图
    public void AddReport(string str)
    {
        // The dated line comes before the report that triggered it and records Day in reportDay,
        // so later reports that day are not dated again.
        if (isNeedTimeReport)
        {
            TimeInfo time = GetTimeInfo();
            reportList.Add(string.Format(LgManager.GetLgById(7), time.year, time.month, time.day, time.totalDay));
            reportDay = Day;
            isNeedTimeReport = false;
        }
        reportList.Add(str);
    }

    //之后的报告写上今天的日期(当天有报告时才写)
    public void AddTimeReport()
    {
        // Only arms dating when today has no dated line yet: with reportDay 5 on Day 6 the next
        // report is dated, while a second call on Day 6 after that report does nothing.
        if (reportDay != Day)
        {
            isNeedTimeReport = true;
        }
    }

    public List<string> GetReportStr()
    {
        return reportList;
    }

    //资金,声望,入住率,日收入
    void InitLineChat()
    {
        lineChatList.Clear();
        for (int i = 0; i < 4; i++)
        {
            lineChatList.Add(new LineChatinfo());
        }
    }

    //每天给每个折线图加一个点,保留最近的30个
    public void AddLineReport()
    {
        // Occupancy asks each open room for its use count on this day of the month; 15 used of 20
        // gives 75, and with no open rooms it stays 0.
        int day = GetTimeInfo().day;
        int useCount = 0;
        foreach (RoomInfo info in roomList)
        {
            if (info.IsOpen)
            {
                useCount += info.GetTodayRoomUseNum(day);
            }
        }
        int roomCount = GetTotalRoomCount();
        float useRate = 0;
        if (0 < roomCount)
        {
            useRate = useCount * 100f / roomCount;
        }
        // Money and income are long and become float points.
        AddLinePoint(lineChatList[0], HotelMoney);
        AddLinePoint(lineChatList[1], HotelShengWang);
        AddLinePoint(lineChatList[2], useRate);
        AddLinePoint(lineChatList[3], todayIncome);
    }

    void AddLinePoint(LineChatinfo info, float value)
    {
        // When the array is full the oldest point is dropped by shifting all left one place, so a
        // chart with room for N points keeps the latest N; x is Day.
        int size = info.vec.Length;
        if (size <= info.count)
        {
            for (int i = 1; i < size; i++)
            {
                info.vec[i - 1] = info.vec[i];
            }
            info.count = size - 1;
        }
        info.vec[info.count] = new Vector2(Day, value);
        info.count++;
    }

    public void GetLineChatList(out List<CellDataInfo> list)
    {
        // Titles are set on every call, before the list is handed out.
        lineChatList[0].title = LgManager.GetLgById(19);
        lineChatList[1].title = LgManager.GetLgById(112);
        lineChatList[2].title = "入住率(%)";
        lineChatList[3].title = "每日收入";
        list = new List<CellDataInfo>();
        foreach (LineChatinfo info in lineChatList)
        {
            list.Add(info);
        }
    }
    #endregion

    #region 存档
    string GetFilePath(int index)
    {
        // Slot index 0 is the automatic save, file hotel0.xml.
        return Path.Combine(Application.persistentDataPath, string.Format("hotel{0}.xml", index));
    }

    public int GetFileCount()
    {
        return fileCount;
    }

    //解锁一个存档位,跨游戏保存
    public void AddFileCount()
    {
        // Capped at GlobaleData.MaxFileCount, and stored in PlayerPrefs right away.
        if (fileCount < GlobaleData.MaxFileCount)
        {
            fileCount++;
            PlayerPrefs.SetInt(FileCountKey, fileCount);
        }
    }

    //自动存档
    public void SaveGame()
    {
        SaveFile(0);
    }

    public void DeleteFile(int index)
    {
        string path = GetFilePath(index);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// Writes the whole state as one XML text: name and reports go through SecurityElement.Escape,
    /// chart points use invariant culture, and the file is UTF-8 without byte order mark. Each save
    /// also saves achievements.
    /// </summary>
    public void SaveFile(int index)
    {
        DateTime now = DateTime.Now;
        StringBuilder sb = new StringBuilder();
        sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<hotelfile>\n");
        // The hotel line carries both a readable save time and its ticks; OpenFileHeader reads
        // these for the slot list.
        sb.AppendFormat("<hotel name=\"{0}\" level=\"{1}\" money=\"{2}\" shengwang=\"{3}\" keliu=\"{4}\" car=\"{5}\" shatan=\"{6}\" day=\"{7}\" jobnumber=\"{8}\" reportday=\"{9}\" time=\"{10}\" timelong=\"{11}\" />\n",
            SecurityElement.Escape(hotelInfo.name), hotelInfo.level, hotelInfo.money, hotelInfo.shengwang, hotelInfo.keliuAddRate,
            hotelInfo.carinfo, hotelInfo.shataninfo, Day, jobNumber, reportDay, now.ToString("yyyy-MM-dd HH:mm:ss"), now.Ticks);

        sb.Append("<deplist>");
        foreach (DepInfo info in depList)
        {
            sb.Append("\n").Append(info.Save());
        }
        sb.Append("\n</deplist>\n<roomlist>");
        foreach (RoomInfo info in roomList)
        {
            sb.Append("\n").Append(info.Save());
        }
        sb.Append("\n</roomlist>\n");
        sb.Append(ZhaoPinManager.Save()).Append("\n");
        sb.Append(GameEventM.Save()).Append("\n");

        sb.Append("<reportlist>");
        foreach (string str in reportList)
        {
            sb.AppendFormat("\n<report>{0}</report>", SecurityElement.Escape(str));
        }
        sb.Append("\n</reportlist>\n<linechatlist>");
        foreach (LineChatinfo info in lineChatList)
        {
            StringBuilder points = new StringBuilder();
            for (int i = 0; i < info.count; i++)
            {
                // A ; goes before every point but the first, e.g. 1,500;2,620.
                points.AppendFormat(CultureInfo.InvariantCulture, "{0}{1},{2}", i == 0 ? string.Empty : ";", info.vec[i].x, info.vec[i].y);
            }
            sb.AppendFormat("\n<linechat>{0}</linechat>", points);
        }
        sb.Append("\n</linechatlist>\n</hotelfile>\n");
        File.WriteAllText(GetFilePath(index), sb.ToString(), new UTF8Encoding(false));
        SaveChengJiu();
    }

    public void OpenFile(int index)
    {
        XmlDocument doc = new XmlDocument();
        // Loading a slot with no file throws from XmlDocument.Load; OpenFileHeader is the check
        // that marks empty slots.
        doc.Load(GetFilePath(index));
        XmlElement root = doc.DocumentElement;

        XmlElement hotelElm = (XmlElement)root.SelectSingleNode("hotel");
        hotelInfo = new HotelInfo();
        hotelInfo.name = hotelElm.GetAttribute("name");
        hotelInfo.level = int.Parse(hotelElm.GetAttribute("level"));
        hotelInfo.money = long.Parse(hotelElm.GetAttribute("money"));
        hotelInfo.shengwang = int.Parse(hotelElm.GetAttribute("shengwang"));
        // Parsed with the current culture, matching how SaveFile formatted it.
        hotelInfo.keliuAddRate = float.Parse(hotelElm.GetAttribute("keliu"));
        hotelInfo.carinfo = hotelElm.GetAttribute("car");
        hotelInfo.shataninfo = hotelElm.GetAttribute("shatan");
        Day = int.Parse(hotelElm.GetAttribute("day"));
        jobNumber = int.Parse(hotelElm.GetAttribute("jobnumber"));
        reportDay = int.Parse(hotelElm.GetAttribute("reportday"));
        dayKeLiuRate = 0;
        todayIncome = 0;

        //部门和房间的Open不读自己的类型:按type找到对应的那个
        CreateDepAndRoom();
        // Types missing from the file keep the fresh entries CreateDepAndRoom just made.
        foreach (XmlElement elm in root.SelectSingleNode("deplist").ChildNodes)
        {
            DepInfo info = GetDepartInfo((DepType)int.Parse(elm.GetAttribute("type")));
            info.Open(elm);
        }
        foreach (XmlElement elm in root.SelectSingleNode("roomlist").ChildNodes)
        {
            RoomInfo info = GetRoomInfo((RoomType)int.Parse(elm.GetAttribute("type")));
            info.Open(elm);
        }
        ZhaoPinManager.Open((XmlElement)root.SelectSingleNode("zhaopinlist"));
        GameEventM.Open((XmlElement)root.SelectSingleNode("gameeventlist"));

        reportList.Clear();
        foreach (XmlElement elm in root.SelectSingleNode("reportlist").ChildNodes)
        {
            // InnerText undoes the escaping SaveFile applied.
            reportList.Add(elm.InnerText);
        }
        // A dated line is pending unless the last dated report is from the saved day.
        isNeedTimeReport = reportDay != Day;

        InitLineChat();
        XmlNodeList chatNodes = root.SelectSingleNode("linechatlist").ChildNodes;
        // Only as many charts as both the file and the list have are filled; an empty chart text
        // is skipped.
        for (int i = 0; i < chatNodes.Count && i < lineChatList.Count; i++)
        {
            LineChatinfo info = lineChatList[i];
            string points = chatNodes[i].InnerText;
            if (points == string.Empty)
            {
                continue;
            }
            foreach (string point in points.Split(';'))
            {
                string[] xy = point.Split(',');
                // Each x,y pair is parsed with invariant culture and appended in order.
                info.vec[info.count] = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                info.count++;
            }
        }
    }

    //存档位的概要:名字,等级,资金,声望,天数,存档时间
    public void OpenFileHeader(FileInfo info)
    {
        // Reads only the hotel attributes for the slot list; a missing file marks the slot empty
        // with IsNull.
        string path = GetFilePath(info.Index);
        if (!File.Exists(path))
        {
            info.IsNull = true;
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        XmlElement hotelElm = (XmlElement)doc.DocumentElement.SelectSingleNode("hotel");
        info.hotleName = hotelElm.GetAttribute("name");
        info.lvl = int.Parse(hotelElm.GetAttribute("level"));
        info.money = long.Parse(hotelElm.GetAttribute("money"));
        info.shengwang = int.Parse(hotelElm.GetAttribute("shengwang"));
        info.day = int.Parse(hotelElm.GetAttribute("day"));
        info.time = hotelElm.GetAttribute("time");
        info.timeLong = long.Parse(hotelElm.GetAttribute("timelong"));
        info.IsNull = false;
    }
    #endregion
}
