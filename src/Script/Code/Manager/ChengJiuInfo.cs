/*
 * Holds one achievement: a progress counter measured against a fixed target, a claimed flag, and a
 * money and reputation reward. The manager raises the counter with AddValue or SetMaxValue. The
 * list view reads the progress, text and reward, and GetReward pays out through
 * Game.GameDataManager. Save and Open handle only the counter and the claimed flag, so the name,
 * text, target and reward come from the constructor on every run.
 */
using System;
using System.Xml;

/// <summary>
/// 成就信息
/// </summary>
public class ChengJiuInfo : CellDataInfo
{
    private string name;
    private string des;//描述, {0}为目标值
    private long curValue = 0;
    private RewardInfo reward = new RewardInfo();

    public ChengJiuInfo(string name, string des, long maxValue, long money, int shengWang)
    {
        this.name = name;
        this.des = des;
        this.MaxValue = maxValue;
        reward.money = money;
        reward.shengWang = shengWang;
    }

    public long MaxValue { get; private set; }//目标值
    public bool IsGet { get; set; }//是否已领取奖励
    public bool IsFinish
    {
        // Finished as soon as the counter reaches the target, whether or not the reward has been
        // claimed; for example, 20 of 20 counts.
        get { return MaxValue <= curValue; }
    }

    public override string GetName()
    {
        return name;
    }

    public string GetDes()
    {
        // des needs a {0} slot for the target; "观看广告{0}次" with a target of 10 becomes "观看广告10次".
        return string.Format(des, MaxValue);
    }

    //当前进度(不超过目标值), 并取出奖励
    public long GetCurValue(ref RewardInfo rewardInfo)
    {
        rewardInfo.money = reward.money;
        rewardInfo.shengWang = reward.shengWang;
        return Math.Min(curValue, MaxValue);
    }

    //计数增加
    public void AddValue(long v)
    {
        curValue += v;
    }

    //记录最大值
    public void SetMaxValue(long v)
    {
        // Keeps the highest value seen: 200 followed by 3 leaves 200.
        curValue = Math.Max(curValue, v);
    }

    //领取奖励, 发给当前经营的酒店
    public void GetReward()
    {
        // Pays whatever IsFinish and IsGet say, so the caller has to check both and set IsGet.
        if (0 < reward.money)
        {
            Game.GameDataManager.AddMoney(reward.money);
        }
        if (0 < reward.shengWang)
        {
            Game.GameDataManager.AddShengWang(reward.shengWang);
        }
    }

    public string GetRewardStr()
    {
        string str = string.Empty;
        if (0 < reward.money)
        {
            str = string.Format("资金 +{0}", LgManager.GetMoneyStr(reward.money));
        }
        if (0 < reward.shengWang)
        {
            string swStr = string.Format("声望 +{0}", reward.shengWang);
            // If only money is set, the result is just the money part; if neither is set, it stays
            // empty.
            str = str == string.Empty ? swStr : string.Format("{0}，{1}", str, swStr);
        }
        return str;
    }

    public string Save(int id)
    {
        // For id 4, counter 3 and claimed, this gives <chengjiu id="4" value="3" get="1" />.
        return string.Format("<chengjiu id=\"{0}\" value=\"{1}\" get=\"{2}\" />", id, curValue, IsGet ? 1 : 0);
    }

    public void Open(XmlElement elm)
    {
        curValue = long.Parse(elm.GetAttribute("value"));
        IsGet = int.Parse(elm.GetAttribute("get")) == 1;
    }
}
