/// <summary>
/// 成就奖励
/// </summary>
public class RewardInfo
{
    /// <summary>
    /// Zero or less means this kind is neither given nor shown.
    /// </summary>
    public long money = 0;//奖励的资金
    public int shengWang = 0;//奖励的声望
}
