/// <summary>
/// 游戏时间
/// </summary>
public class TimeInfo
{
    /// <summary>
    /// Filled by GlobaleData.GetTimeInfo. Month is 1..12, day 1..30, weekDay 1..7.
    /// </summary>
    public int totalDay;    //总天数
    public int year;
    public int month;
    public int day;
    public int weekDay;
}
