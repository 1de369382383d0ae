/// <summary>
/// 列表格子数据基类
/// </summary>
public class CellDataInfo
{
    public virtual string GetName()
    {
        return string.Empty;
    }

    //每日结算
    public virtual void DailySettlement()
    {
    }
}
