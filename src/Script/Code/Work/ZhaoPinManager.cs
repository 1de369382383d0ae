/*
 * Holds recruiting state for three channels, each a ZhaoPinInfo keyed by its type, plus a string
 * of department flags. Single-type calls look up the matching channel and do nothing when it is
 * missing; settlement and listing run over every channel. Save writes the flags as an attribute
 * and each channel's own text as children of one element. Open rebuilds the dictionary from that
 * element and falls back to all flags set when the attribute is absent.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

public class ZhaoPinManager : IGameManager
{
    /// <summary>  招聘部门的设置格式  ,替代旧版的    zhaoPinList.Length < 6    </summary>
    private const string defaultstr = "1111111111";  
    /// <summary>
    /// 10个部门   0表示不设置（当时 字符串 添加了一个 部门  所以0索引 舍弃掉了   现在 改为 '1'）
    /// 每次添加  部门  字符串后 添加一个 部门
    /// </summary>
    public Dictionary<ZhaoPingType, ZhaoPinInfo> zhaoPinList = new Dictionary<ZhaoPingType, ZhaoPinInfo>();
    /// <summary>
    /// One character per department index; '0' means the department does not recruit, and any other
    /// character counts as set.
    /// </summary>
    public string zhaopinsetstr = defaultstr;
    /// <summary>
    /// 是否设置此部门 招聘
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsSetDep(DepType type)
    {
        int index = (int)type;    //枚举编号小于 0 的情况肯定没有
        int maxarrlength = zhaopinsetstr.Length;
        // Indexes past the end are clamped to the last character instead of throwing; with length
        // 10, index 12 reads and writes index 9, so such departments share one flag.
        index = Mathf.Min(index,maxarrlength-1);

        if (zhaopinsetstr[index]!= '0')
        {
            return true;
        }
        return false;
    }
    public void SetZhaoPinDep(DepType type,bool b)
    {
        int index = (int)type;    //枚举编号小于 0 的情况肯定没有
        int maxarrlength = zhaopinsetstr.Length;
        index = Mathf.Min(index, maxarrlength - 1);

        // Strings are immutable, so the flag is changed on a copy and the field is replaced.
        StringBuilder builder = new StringBuilder(zhaopinsetstr);
        builder[index] = b ? '1' : '0';
        zhaopinsetstr = builder.ToString();
    }
    /// <summary>
    /// 新的初始化
    /// </summary>
    public void InitInfo()
    {
        // Clears the dictionary first because Add throws on a duplicate key, which would make a
        // second InitInfo fail.
        Reset();
        //====学校====
        ZhaoPinInfo temp = new ZhaoPinInfo(ZhaoPingType.ZhaoPingType_xuexiao);

        zhaoPinList.Add(temp.ZhaoPinType, temp);

        //====社会零散====
        temp = new ZhaoPinInfo(ZhaoPingType.ZhaoPingType_shehui);
        zhaoPinList.Add(temp.ZhaoPinType, temp);

        //====猎头====
        temp = new ZhaoPinInfo(ZhaoPingType.ZhaoPingType_lietou);
        zhaoPinList.Add(temp.ZhaoPinType, temp);

    }
    public ZhaoPinInfo GetZhaoPinInfo(ZhaoPingType type)
    {
        ZhaoPinInfo zinfo = null;
        zhaoPinList.TryGetValue(type,out zinfo);
        return zinfo;
    }



    /// <summary>
    /// 日期结算
    /// </summary>
    public void DailySettlement()
    {
        foreach(ZhaoPinInfo info in zhaoPinList.Values)
        {
            info.DailySettlement();
        }
    }
    /// <summary>
    /// 获取信息
    /// </summary>
    /// <param name="infoList"></param>
    public void GetZhaoPingList(List<CellDataInfo> infoList)
    {
        foreach (ZhaoPinInfo info in zhaoPinList.Values)
        {
            info.GetZhaoPingList(infoList);
        }
    }
    public void RemovePeople(PeopleInfo peo)
    {
        ZhaoPinInfo info = GetZhaoPinInfo(peo.ZhaoPinType);
        if(info != null)
        {
            info.RemovePeople(peo);
        }
    }
    public void BeginZhaoPin(ZhaoPingType type, int num)
    {
        ZhaoPinInfo info = GetZhaoPinInfo(type);
        if (info != null)
        {
            info.BeginZhaoPin(num);
        }
    }
    public string GetZhaoPinInfoString()
    {
        int peocount = 0;
        int maxCount = 0;
        bool isworking = false;
        foreach (ZhaoPinInfo info in zhaoPinList.Values)
        {
            // Any channel with Time above 0 counts as recruiting.
            if (0 < info.Time)
            {
                isworking = true;
            }

            int count = info.GetCurPeopleCount();
            peocount += count;
            // Capacity is added only for channels that are recruiting or holding people; two such
            // channels with a save count of 5 give a maximum of 10.
            if (0 < info.Time || 0<count)
            {
                maxCount += ZhaoPinInfo.GetZhaopinSaveCount();
            }
        }
        //当没有工作时  返回空的
        if (isworking == false && peocount==0)
        {
            // An empty string means no channel is working and none holds anyone.
            return string.Empty;
        }

        string res = string.Format(LgManager.GetLgById(216), peocount, maxCount);
        return res;
    }

    public string Save()
    {
        string  peolist = string.Empty;
        foreach (ZhaoPinInfo info in zhaoPinList.Values)
        {
            string temp = info.Save();
            // Each channel's text is preceded by a newline, so the element body starts with one.
            peolist = string.Format("{0}\n{1}", peolist, temp);
        }
        string res = string.Format(@"<zhaopinlist zhaopinset=""{0}"" >{1}
</zhaopinlist>", zhaopinsetstr,peolist);
        return res;
    }
    public void Open(XmlElement elm)
    {
        zhaoPinList.Clear();
        XmlNodeList nodelist = elm.ChildNodes;
        //设置 招聘部门字符串 可能没有
        zhaopinsetstr = defaultstr;
        if (elm.HasAttribute("zhaopinset"))
        {
            zhaopinsetstr = elm.GetAttribute("zhaopinset");
        }

        foreach (XmlElement element in nodelist)
        {
            // Each child needs an integer type attribute, or int.Parse throws; a repeated type
            // makes Add throw.
            ZhaoPingType type = (ZhaoPingType)int.Parse(element.GetAttribute("type"));
            ZhaoPinInfo info = new ZhaoPinInfo(type);
            info.Open(element);
            zhaoPinList.Add(type, info);
        }
    }
    public void Reset()
    {
        zhaoPinList.Clear();
        zhaopinsetstr = defaultstr;
    }
}
