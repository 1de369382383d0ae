/*
 * Shared constants and helpers: a fixed calendar of 30-day months and 360-day years, with the
 * conversion from a running day count to year, month, day and weekday. It also holds small numeric
 * curves (linear, parabola, Gaussian sample) and Unity UI helpers that color button text by state
 * from one palette. The event code relies on GetTimeInfo and GetTimeMonthEnd to date events, so
 * changing MonthNum or YearNum moves every scheduled event.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public static class GlobaleData
{
    /// <summary>
    /// Months never vary in length: 12 months of MonthNum days make YearNum.
    /// </summary>
    public const int YearNum = 360;
    public const int MonthNum = 30;
    public const int WeekNum = 7;
    public const int MaxFileCount = 20;
    public static string GetGameVersion()
    {
        return "版本 V5.2";
    }
    //购物车大小
    public static int GetCarSize()
    {
        return 11;
    }
    //销售栏的大小
    public static int GetShaTanSize()
    {
        return 10;
    }
    public static string TimeToStr(int s)
    {
        // Splits seconds into hours, minutes and seconds, with hours not wrapped at 24: 3725 gives
        // 01:02:05 and 90000 gives 25:00:00.
        int h = s / 3600;
        int m = (s - h * 3600) / 60;
        int ss = s - h * 3600 - m * 60;
        string str = string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, ss);
        return str;
    }

    //返回本月指定日的时间
    public static TimeInfo GetTimeOffset(TimeInfo info, int offsetDay)
    {
        // Targets a day-of-month within the same month. On day 10 with offsetDay 25, num is 15 and
        // the result is the TimeInfo for totalDay + 15; an offsetDay above 30 spills into the next
        // month.
        int num = offsetDay - info.day;
        int next = info.totalDay + num;
        return GetTimeInfo(next);
    }
    //返回月底的时间
    public static int GetTimeMonthEnd(TimeInfo info)
    {
        // Returns the totalDay of day 30 of the same month; on day 30 itself it returns the
        // current totalDay.
        int num = MonthNum - info.day;
        int next = info.totalDay + num;
        return next;
    }
    //酒店等级的升级值
    public static int GetSWLvlLimit(int hotelLvl)
    {
        // Clamped to 1..8 before indexing, so level 0 reads index 1 (110) and level 12 reads index
        // 8 (4000).
        hotelLvl = Mathf.Max(1, hotelLvl);
        hotelLvl = Mathf.Min(hotelLvl, 8);
        int[] swLimitArr = new int[] {0,110,150,200,500,1000,2000,3000,4000,9999,9999,9999,9999,9999 };
        return swLimitArr[hotelLvl];
    }

    public static TimeInfo GetTimeInfo(int day)
    {
        int yearday = GlobaleData.YearNum;
        int monthday = GlobaleData.MonthNum;
        int weekday = GlobaleData.WeekNum;
        TimeInfo timeinfo = new TimeInfo();
        timeinfo.totalDay = day;
        // totalDay is 1-based: day 1 is year 1, month 1, day 1. A remainder of 0 marks a year's
        // last day, so 360 gives year 1, month 12, day 30 rather than year 2.
        timeinfo.year = day / yearday + 1;
        int temp = day % yearday;
        if (temp == 0)
        {
            timeinfo.year--;
            timeinfo.month = 12;
        }
        else
        {
            timeinfo.month = temp / monthday + 1;
            // The 30th of a month also leaves a remainder of 0: day 30 first computes month 2,
            // corrected to month 1, so day is 30; day 31 is month 2, day 1.
            if (temp % monthday == 0)
            {
                timeinfo.month--;
            }
        }
        timeinfo.day = timeinfo.totalDay - (timeinfo.year - 1) * yearday - (timeinfo.month - 1) * monthday;
        // weekDay runs 1..7, with 7 in place of 0: day 1 is weekDay 1 and day 7 is 7. IsWeekend
        // counts 5 and 6.
        timeinfo.weekDay = day % weekday;
        if (timeinfo.weekDay == 0) timeinfo.weekDay = weekday;
        return timeinfo;
    }

    public static Color GetUIColor(UIColor type)
    {
        Color[] colorArr = new Color[]
        {
            new Color(56,60,71,255),
            new Color(49,50,62,255),
            new Color(41, 43, 54, 255),
            new Color(254, 254, 254, 255),
            new Color(206, 207, 210, 255), new Color(240, 240, 241, 255),
            new Color(105, 183, 198, 255),
            new Color(162, 162, 162, 255),
            new Color(239,49,59,255),
            new Color(200,200,200,128) //灰色
        };
        // The palette is written in 0..255 and divided by 255 into Unity's 0..1 range. The UIColor
        // value is the array index, so the enum order must match the array.
        return colorArr[(int)type] / 255f;
    }

    public static void SetBtnTextState(UnityEngine.UI.Button btn, BtnState state)
    {
        UnityEngine.UI.Text title = btn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        SetTextState(title, state);
    }

    public static void SetTextState(UnityEngine.UI.Text title, BtnState state)
    {
        // Unity's bool conversion is false for a null or destroyed Text, in which case nothing is
        // colored. Pressed and highlighted share xuanzhonglan.
        if (title)
        {
            switch (state)
            {
                case BtnState.BtnState_n:
                    title.color = GlobaleData.GetUIColor(UIColor.wenziweixuanzhongbai);
                    break;
                case BtnState.BtnState_p:
                    title.color = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
                    break;
                case BtnState.BtnState_h:
                    title.color = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
                    break;
                case BtnState.BtnState_d:
                    title.color = GlobaleData.GetUIColor(UIColor.disable);
                    break;
            }
        }
    }
    //更新按纽状态
    public static void UpdateBtnState(UnityEngine.UI.Button btn, int time, int titleid1, int titleid2, bool isForceDis = false)
    {
        UnityEngine.UI.Text title = btn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        UnityEngine.Transform leaveTs = btn.transform.Find("leave");
        UnityEngine.UI.Text leaveText = null;
        if (leaveTs)
        {
            leaveText = leaveTs.GetComponent<UnityEngine.UI.Text>();
        }
        // A positive time or a forced disable both lock the button and show titleid2. Text 42
        // formats time into the optional "leave" child, which a forced disable then hides again.
        if (0 < time || isForceDis)
        {
            title.text = LgManager.GetLgById(titleid2);
            btn.interactable = false;
            SetBtnTextState(btn, BtnState.BtnState_d);
            if (leaveText)
            {
                leaveText.gameObject.SetActive(true);
                leaveText.text = string.Format(LgManager.GetLgById(42), time);  //还有{0}次
                if (isForceDis) { leaveText.gameObject.SetActive(false); }
            }
        }
        else
        {
            title.text = LgManager.GetLgById(titleid1);
            btn.interactable = true;
            SetBtnTextState(btn, BtnState.BtnState_n);
            if (leaveText)
            {
                leaveText.gameObject.SetActive(false);
            }
        }
    }
    public static void SetBtnSelState(UnityEngine.UI.Button btn, bool isSel)
    {
        UnityEngine.UI.Text title = btn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        // A new ColorBlock starts zeroed, so fadeDuration is 0 and color changes are immediate;
        // only colorMultiplier and the four colors are set.
        UnityEngine.UI.ColorBlock cb = new UnityEngine.UI.ColorBlock();
        cb.colorMultiplier = 1;
        if (isSel)
        {
            cb.normalColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.highlightedColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.pressedColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.disabledColor = GlobaleData.GetUIColor(UIColor.disable);
        }
        else
        {
            cb.normalColor = GlobaleData.GetUIColor(UIColor.wenziweixuanzhongbai);
            cb.highlightedColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.pressedColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.disabledColor = GlobaleData.GetUIColor(UIColor.disable);
        }
        btn.colors = cb;
        // The title follows normalColor so the text and the button tint stay in step.
        title.color = cb.normalColor;
    }

    public static void SetBtnSelState2(UnityEngine.UI.Button btn, bool isSel)
    {
        UnityEngine.UI.Text title = btn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        UnityEngine.UI.ColorBlock cb = new UnityEngine.UI.ColorBlock();
        cb.colorMultiplier = 1;
        if (isSel)
        {
            title.color = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.normalColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.highlightedColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.pressedColor = GlobaleData.GetUIColor(UIColor.xuanzhonglan);
            cb.disabledColor = GlobaleData.GetUIColor(UIColor.disable);
        }
        else
        {
            title.color = GlobaleData.GetUIColor(UIColor.wenziweixuanzhongbai);
            // Unselected sets every tint to transparent black, so under a color-tint transition
            // the target graphic fades out while the title keeps its own color.
            Color selectColor = new Color(0, 0, 0, 0);
            cb.normalColor = selectColor;
            cb.highlightedColor = selectColor;
            cb.pressedColor = selectColor;
            cb.disabledColor = selectColor;
        }
        btn.colors = cb;
    }

    public static bool IsWeekend(TimeInfo info)
    {
        return info.weekDay == 5 || info.weekDay == 6;
    }

    //生成随机高斯分布数，正态分布数，参数为：u = μ，d = σ
    public static float NormalRand(float u, float d)
    {
        // A non-positive d returns u unchanged, with no randomness drawn.
        if (d <= 0)
        {
            return u;
        }
        // Box-Muller: x starts at Mathf.Epsilon so Log never sees 0, and z is a standard normal
        // sample that d scales and u shifts.
        float x = UnityEngine.Random.Range(Mathf.Epsilon, 1f);
        float y = UnityEngine.Random.Range(0f, 1f);
        float z = Mathf.Sqrt(-2 * Mathf.Log(x)) * Mathf.Sin(2 * Mathf.PI * y);
        float returnValue = u + d * z;
        return returnValue;
    }

    //获取能力衰减
    static float GetNengLiRate(int lvl)
    {
        // Falls linearly from 1 at lvl 0 to 0.05 at lvl 100 (slope -0.0095); lvl 50 gives 0.525,
        // and above 100 the floor holds at 0.05.
        int nMaxLvl = 100;
        float fMinNengLi = 0.05f;//最低0.05 即5%
        float f1y = 1;
        float a = f1y;
        float b = (fMinNengLi - f1y) / nMaxLvl;
        float y = b * lvl + a;

        y = Mathf.Max(fMinNengLi, y);

        return y;
    }
    public static float Fun_Line(float y0,float x1, float y1,float x)
    {
        float a;
        float k, b;
        a = y0;
        // Line from (0, y0) to (x1, y1), then clamped into [y1, y0]. With y0 10, x1 5, y1 0, x 2
        // gives 6, and x 8 gives -6, clamped to 0. When y0 is below y1 the two clamps always yield
        // y1.
        k = (y1 - a) / x1;
        b = k*x + a;
        b = Mathf.Min(y0, b);
        b = Mathf.Max(y1, b);

        return b;
    }

    /*
        x1,x2 抛物线与x轴交点的横坐标方程根
        yCrossover 抛物线与与x轴交点的纵坐标值
        yVertex  抛物线顶点的纵坐标值
        x 自变量x
    */
    public static float ParabolaFunc(float x1,float x2,float yCrossover,float yVertex,float x)
    {
        float cx = (x1 + x2) / 2f;  //顶点的横坐标
        // a is chosen so the midpoint cx gives yVertex and x1, x2 give yCrossover. For example, x1
        // 0, x2 4, yCrossover 0, yVertex 8 give a = -2, and x 1 gives 6.
        float a = (yVertex - yCrossover) / ((cx - x1)*(cx- x2));
        float y = a * (x-x1) * (x-x2)+ yCrossover;
        return y;
    }
    public static float LinearFunc(float x1, float x2, float y1, float y2, float x)
    {
        // Unclamped, so an x outside [x1, x2] extrapolates: (0,0)-(10,100) at x 15 gives 150.
        float y = (x - x1) / (x2 - x1) * (y2 - y1) + y1;
        return y;
    }

    //退休年龄
    public static int GetTuiXiuAge(bool sex)
    {
        // true maps to 50, false to 60.
        if (sex)
        {
            return 50;
        }
        return 60;
    }

    public static string GetQQString()
    {
        return "123456789";
    }

    //退出应用
    public static void QuitGame()
    {
        Application.Quit();
    }
 
    public static int CDKLength()
    {
        return 10;
    }
    public static char GetKeyChar()
    {
        string kk = "0123456789";
        // Int Random.Range excludes the upper bound, so index 0..9 covers every character.
        int index = Random.Range(0, kk.Length);
        return kk[index];
    }
    public static string GetKeyString(int seed)
    {
        string k = string.Empty;
        return k;
    }
    public static string GetServerStr(string key)
    {
        return "---";
    }
    public static bool IsVaildCDK(int seed, string cdk)
    {
        int len=cdk.Length;
        // Length and seed are checked before anything is derived. Then the expected code is
        // GetServerStr(GetKeyString(seed)), and only an exact, case-sensitive match passes.
        if (len != CDKLength() || seed==0)
        {
            return false;
        }


        string rightkey = GetKeyString(seed);
        string rightCDK = GetServerStr(rightkey);
        if (rightCDK.Equals(cdk))
        {
            Debug.Log("cdk correct");
            return true;
        }
        else
        {
            Debug.Log("cdk error");
            return false;
        }
    }
}
