/*
 * Keeps the fixed list of achievements, the cooldown between ad views and a per-player key.
 * Achievements and key are stored in chengjiu.xml under the persistent data path, apart from game
 * saves. InitInfo must run first: it builds the list in the order the ChengJiu_ constants index,
 * and Open then overlays saved counters onto those entries. Game code raises counters through the
 * Add methods and DailySettlement. The cooldown is set after an ad, counted down by
 * UpdatePlayAdsCD with frame time, and read by IsCanPlayADs. Save writes the whole list back.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 成就管理: 成就, 看广告的冷却, 去广告的KEY
/// 成就不随新游戏重置, 存在数据目录的 chengjiu.xml 中
/// </summary>
public class ChengJiuManager
{
    //成就编号(即列表中的位置和存档中的id)
    private const int ChengJiu_ads = 0;//看广告
    private const int ChengJiu_xiaozhao = 1;//校园招聘员工
    private const int ChengJiu_shaizi = 2;//掷骰子
    private const int ChengJiu_qinglv = 3;//情侣房入住
    private const int ChengJiu_pochan = 4;//破产
    private const int ChengJiu_feiqiu = 5;//拒绝电明洲后酒店被搞垮
    private const int ChengJiu_dajie = 6;//交保护费
    private const int ChengJiu_day = 7;//经营天数

    //看广告的冷却时间(秒)
    private const float PlayAdsCDTime = 30f;

    /// <summary>
    /// A position in this list is both the constant's index and the id in the file, so reordering
    /// InitInfo moves saved progress onto other achievements.
    /// </summary>
    private List<ChengJiuInfo> chengJiuList = new List<ChengJiuInfo>();
    /// <summary>
    /// Seconds left; zero or below means an ad may be played.
    /// </summary>
    private float playAdsCD = 0;
    /// <summary>
    /// Empty until GetKeyStr builds a key or Open reads one.
    /// </summary>
    private string keyStr = string.Empty;
    //是否已购买去广告: 游戏里没有购买的途径, 不会被设置
    private bool isRemoveAds = false;

    private static string GetFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "chengjiu.xml");
    }

    /// <summary>
    /// 创建成就列表
    /// </summary>
    public void InitInfo()
    {
        // Clearing and re-adding creates fresh counters, so calling this again drops progress that
        // was not saved.
        chengJiuList.Clear();
        chengJiuList.Add(new ChengJiuInfo("广告达人", "观看广告{0}次", 10, 50000, 0));
        chengJiuList.Add(new ChengJiuInfo("校园伯乐", "通过校园招聘录用{0}名员工", 20, 0, 10));
        chengJiuList.Add(new ChengJiuInfo("赌神", "掷骰子{0}次", 50, 88888, 0));
        chengJiuList.Add(new ChengJiuInfo("月下老人", "情侣房累计入住{0}对情侣", 1000, 0, 20));
        chengJiuList.Add(new ChengJiuInfo("屡败屡战", "破产{0}次", 3, 100000, 0));
        chengJiuList.Add(new ChengJiuInfo("惹不起的电明洲", "拒绝电明洲的求助，酒店被他搞垮{0}次", 1, 50000, 0));
        chengJiuList.Add(new ChengJiuInfo("破财消灾", "交保护费{0}次", 10, 0, 10));
        // The target for the days achievement is GlobaleData.YearNum.
        chengJiuList.Add(new ChengJiuInfo("百年老店", "一家酒店经营满{0}天", GlobaleData.YearNum, 200000, 20));
    }

    /// <summary>
    /// 读取成就存档
    /// </summary>
    public void Open()
    {
        string path = GetFilePath();
        if (!File.Exists(path))
        {
            // With no file, every counter stays at zero and the key stays empty.
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        XmlElement root = doc.DocumentElement;
        // GetAttribute gives an empty string when the attribute is absent, and GetKeyStr then
        // builds a new key.
        keyStr = root.GetAttribute("key");
        foreach (XmlElement elm in root.ChildNodes)
        {
            int id = int.Parse(elm.GetAttribute("id"));
            // Ids at or beyond the list size are skipped instead of throwing.
            if (id < chengJiuList.Count)
            {
                chengJiuList[id].Open(elm);
            }
        }
    }

    /// <summary>
    /// 保存成就
    /// </summary>
    public void Save()
    {
        string str = string.Empty;
        for (int i = 0; i < chengJiuList.Count; i++)
        {
            // Each entry goes on its own line, and its id is its list position.
            str = string.Format("{0}\n{1}", str, chengJiuList[i].Save(i));
        }
        string xml = string.Format("<chengjiulist key=\"{0}\">{1}\n</chengjiulist>", keyStr, str);
        // Replaces the whole file each time.
        File.WriteAllText(GetFilePath(), xml);
    }

    /// <summary>
    /// 成就列表, 返回已完成的个数
    /// </summary>
    public int GetChengJiuList(List<CellDataInfo> list)
    {
        int finishNum = 0;
        foreach (ChengJiuInfo info in chengJiuList)
        {
            // Appends to the caller's list without clearing it; the count covers finished
            // achievements, claimed or not.
            list.Add(info);
            if (info.IsFinish)
            {
                finishNum++;
            }
        }
        return finishNum;
    }

    public void AddPalyAdsCount()
    {
        chengJiuList[ChengJiu_ads].AddValue(1);
    }

    //校园招聘录用一人
    public void AddXiaoZhaoYGCount()
    {
        chengJiuList[ChengJiu_xiaozhao].AddValue(1);
    }

    //校园招聘录用多人
    public void AddXiaoZhaoYGCount2(int count)
    {
        chengJiuList[ChengJiu_xiaozhao].AddValue(count);
    }

    public void AddShaiZiCount()
    {
        chengJiuList[ChengJiu_shaizi].AddValue(1);
    }

    public void AddQingLvRZCount(int count)
    {
        chengJiuList[ChengJiu_qinglv].AddValue(count);
    }

    public void AddPoChangCount()
    {
        chengJiuList[ChengJiu_pochan].AddValue(1);
    }

    public void AddFeiQiuCount()
    {
        chengJiuList[ChengJiu_feiqiu].AddValue(1);
    }

    public void AddDaJieCount()
    {
        chengJiuList[ChengJiu_dajie].AddValue(1);
    }

    //每日结算: 记录酒店经营到的天数
    public void DailySettlement(int day)
    {
        // Records the longest run reached, not a total.
        chengJiuList[ChengJiu_day].SetMaxValue(day);
    }

    //看完广告, 开始冷却
    public void AddPlayAdsCD()
    {
        playAdsCD = PlayAdsCDTime;
    }

    public void UpdatePlayAdsCD(float deltaTime)
    {
        if (0 < playAdsCD)
        {
            // The value can drop below zero; only its sign is checked later.
            playAdsCD -= deltaTime;
        }
    }

    //冷却中不能看广告
    public bool IsCanPlayADs(bool showTips)
    {
        if (0 < playAdsCD)
        {
            if (showTips)
            {
                // Rounds up, so 1.2 seconds left shows as 2.
                string str = string.Format("广告冷却中，请{0}秒后再试", (int)Mathf.Ceil(playAdsCD));
                Game.Instance.LogTextUI.Show(str, LogType.LogType_error);
            }
            return false;
        }
        return true;
    }

    //玩家的KEY, 只生成一次
    public string GetKeyStr()
    {
        // Built only while empty, so a key loaded by Open is kept; a newly built key lives only in
        // memory until Save writes it.
        if (keyStr == string.Empty)
        {
            int len = GlobaleData.CDKLength();
            for (int i = 0; i < len; i++)
            {
                keyStr += GlobaleData.GetKeyChar();
            }
        }
        return keyStr;
    }

    public void SaveCDK()
    {
        // Makes sure a key exists before the file is written.
        GetKeyStr();
        Save();
    }

    public bool IsRemoveAds()
    {
        return isRemoveAds;
    }
}
