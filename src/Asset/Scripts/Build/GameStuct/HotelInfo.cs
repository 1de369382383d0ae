/*
 * Holds hotel-wide values: level, name, money, shengwang, a flow multiplier that starts at 1, and
 * two asset strings. CarCell and ShaTanCell pair a name and a description with a stored price that
 * Price() scales.
 */
using System.Security.Cryptography;

public struct CarCell
{
    public string name;
    long price;
    public string des;
    public CarCell(string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
    }

    /// <summary>
    /// Multiplies the stored price by 10,000,000, so a stored 3 gives 30,000,000.
    /// </summary>
    public long Price()
    {
        return price * 1000 * 10000;
    }
}


public struct ShaTanCell
{
    public string name;
    long price;
    public string des;
    public ShaTanCell(string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
    }

    public long Price()
    {
        return price * 1000 * 10000;
    }
}

public class HotelInfo
{
    #region 固定参数设置

    static string modestr = "00000000000000000000";
    #endregion

    public float keliuAddRate = 1;//固定流量加成度


    public int level;
    public string name;
    public long money;
    public int shengwang;
    public string carinfo = modestr;
    public string shataninfo = modestr;


    /// <summary>
    /// Sets both asset strings back to modestr.
    /// </summary>
    public void ResetZiChanInfo()
    {
        carinfo = modestr;
        shataninfo = modestr;
    }
}
