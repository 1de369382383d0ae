/*
 * Plays seeded games frame by frame and checks the calendar events that raise pop boxes: their
 * text, what each button costs or pays in money and reputation, and their effect on staff and
 * guest flow. Static helpers share state. Until advances frames, records every box in shown and
 * its owner in seen, and answers boxes that are not awaited, while moneyBefore and swBefore hold
 * the balance from just before the last frame. Tests schedule an event with Next or Add, stop at
 * its box with WaitFor, then press buttons with Click, which records paid and swGain for the
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine.UI;
using Xunit;

// 事件: 日历按天带来事件, 用弹框的按钮回答, 影响资金、声望、员工和客流
public class JobsEventsTests
{
    static GameDataManager G { get { return Game.GameDataManager; } }
    /// <summary>
    /// The four departments that several tests fill with staff; GameDataManagerTests uses this
    /// array too.
    /// </summary>
    internal static readonly DepType[] BaseDeps = { DepType.DepType_xingzheng, DepType.DepType_caiwu, DepType.DepType_gongcheng, DepType.DepType_kefang };
    // 弹框出现前一帧的资金、声望; 上次点按钮花的钱、声望变化
    static long moneyBefore;
    /// <summary>
    /// Set before every frame in Until, so when a box appears they hold the values from before the
    /// frame that raised it.
    /// </summary>
    static int swBefore;
    /// <summary>
    /// paid is positive when the click cost money and negative when it paid out; swGain is the
    /// reputation change from the same click.
    /// </summary>
    static long paid;
    static int swGain;
    // 每天的最大客流倍率; 出现过的弹框("天|内容")和它的事件
    static Dictionary<int, float> flow = new Dictionary<int, float>();
    /// <summary>
    /// shown holds "day|text" for each box passed, and seen holds the event behind each box Until
    /// answered; these and flow are static, so Start clears all three.
    /// </summary>
    static List<string> shown = new List<string>();
    static List<object> seen = new List<object>();

    // 事件描述、界面文字、金额
    static string E(int id, params object[] args)
    {
        // E uses event text, L uses general language text and M formats money, all through
        // LgManager.
        return string.Format(LgManager.GetEventDes(id), args);
    }

    static string L(int id, params object[] args)
    {
        return string.Format(LgManager.GetLgById(id), args);
    }

    static string M(long money)
    {
        return LgManager.GetMoneyStr(money);
    }

    static Play Start(int seed)
    {
        // The seed makes random events repeat between runs; clicking run after the new game starts
        // time.
        Play p = new Play(seed);
        flow.Clear();
        shown.Clear();
        seen.Clear();
        p.NewGame();
        p.Run("click Game/funcUI/ui/content/run RunClick");
        return p;
    }

    static bool Showing()
    {
        return Game.Instance.PopBox.IsShowIng();
    }

    // 弹框回调所属的事件
    static object Owner()
    {
        if (!Showing())
        {
            return null;
        }
        // The box's callback is private, so reflection reads popBoxInfo.
        FieldInfo field = typeof(PopBox).GetField("popBoxInfo", BindingFlags.NonPublic | BindingFlags.Instance);
        PopBoxDelegate click = ((PopBoxInfo)field.GetValue(Game.Instance.PopBox)).onClickEvent;
        // The delegate's Target is the object whose method was bound, which ties a box to the
        // event that raised it; a static or missing callback gives null.
        return click == null ? null : click.Target;
    }

    static string Des(Play p)
    {
        return p.Session.Resolve("Game/popBox/plane/des").GetComponent<Text>().text;
    }

    static string Click(Play p, int button)
    {
        // Reads the balance before and after, so paid and swGain reflect this click alone.
        long money = G.HotelMoney;
        int sw = G.HotelShengWang;
        string screen = p.Run("click Game/popBox/plane/btnlist/" + button + " BtnClickEvent " + button);
        // The click must not print any line that starts with "! ".
        Assert.DoesNotContain("\n! ", screen);
        paid = money - G.HotelMoney;
        swGain = G.HotelShengWang - sw;
        return screen;
    }

    // 打开名单, 看标题, 返回
    static void List(Play p, int button, int title)
    {
        // The button must open the people list under the given title, and Back returns to the box.
        Assert.Contains("Game/peopleListUI/title: " + L(title), Click(p, button));
        p.Run("click Game/peopleListUI BackClick");
    }

    // 钱不够: 提示资金不足, 弹框留着
    static void Unaffordable(Play p, int button)
    {
        long money = G.HotelMoney;
        // Takes the whole balance, since DeductMoney2 never overdraws, then expects the
        // not-enough-money tip with the box still open, and finally gives the money back.
        G.DeductMoney2((int)money);
        Assert.Contains("Game/logTextUI/des: " + L(69), Click(p, button));
        Assert.True(Showing());
        G.AddMoney(money);
    }

    // 逐帧过到 until 成立(最多 days 天): 付月底的账, 别的弹框由 AnswerPopBox 回答
    static void Until(Play p, Func<bool> until, int days = 40)
    {
        // Fails if G.Day passes the start by more than days, or after days×100 frames.
        int limit = G.Day + days;
        // Sample returns false every time; it runs first on each pass only to record guest flow.
        for (int i = 0; !Sample() && !until(); i++)
        {
            Assert.True(G.Day <= limit && i < days * 100, "waited in vain\n" + p.Session.Screen());
            // Boxes that do not match are logged and answered by Play.AnswerPopBox; continue skips
            // the frame so the next box is checked first.
            if (Showing())
            {
                shown.Add(G.Day + "|" + Des(p));
                seen.Add(Owner());
                p.AnswerPopBox();
                continue;
            }
            if (Game.Instance.PayOffbox.IsShowIng())
            {
                // Button 1 pays the month-end bill.
                p.Run("click Game/payoffbox/plane/btnlist/1 BtnClickEvent 1");
            }
            if (Game.TurnBased.IsPause)
            {
                // Resumes time if something paused it.
                p.Run("click Game/funcUI/ui/content/run RunClick");
            }
            moneyBefore = G.HotelMoney;
            swBefore = G.HotelShengWang;
            p.Session.Frames(1);
            // Any "[exception]" line printed during the frame fails the test, and the buffer is
            // cleared for the next frame.
            Assert.DoesNotContain(p.Session.Printed, s => s.StartsWith("[exception]"));
            p.Session.Printed.Clear();
        }
    }

    // 事件加的客流当天结算后清零, 弹框时和帧之间都记下
    static bool Sample()
    {
        float rate;
        // A day with no entry reads as 0, so the first sample always sets it; samples of 1 and
        // then 3 on one day keep 3.
        flow.TryGetValue(G.Day, out rate);
        flow[G.Day] = Math.Max(rate, G.GetExternKeLiuLiangRate());
        // Returns false so it can sit in Until's loop condition without ending the loop.
        return false;
    }

    static string WaitFor(Play p, Func<object, bool> match, int days = 40)
    {
        // The box WaitFor stops at goes into shown but not into seen, and it is left open for the
        // caller.
        Until(p, () => match(Owner()), days);
        shown.Add(G.Day + "|" + Des(p));
        return Des(p);
    }

    static string WaitFor(Play p, GameEvent ev)
    {
        // Matches by reference, so only the scheduled object itself counts.
        return WaitFor(p, o => o == ev);
    }

    // 直接排进日历, 第二天开始
    static T Add<T>(T ev) where T : GameEvent
    {
        // Once on the calendar, an event begins on the day given to its constructor.
        G.GameEventM.AddGameEvent(ev);
        return ev;
    }

    static T Next<T>() where T : GameEvent
    {
        // T needs a constructor that takes the start day; G.Day + 1 starts the event tomorrow.
        return Add((T)Activator.CreateInstance(typeof(T), G.Day + 1));
    }

    // 按存档的格式读入一名员工再录用
    internal static PeopleInfo Hire(DepType dep, int ability, int age = 30, bool sex = false, int loyal = 100, int birthday = 200)
    {
        XmlDocument doc = new XmlDocument();
        // Builds the person through the same XML reader that loading uses; true writes sex as 1,
        // with base wages of 3000 and the remaining fields at 0.
        doc.LoadXml(string.Format("<people jobnumber=\"0\" surname=\"1\" name=\"1\" sex=\"{0}\" age=\"{1}\" birthday=\"{2}\" deptype=\"{3}\" xueli=\"0\" zhaopintype=\"0\" basewages=\"3000\" upgradewages=\"0\" jianlitime=\"0\" jianlitouttime=\"0\" entrytime=\"0\" ability=\"{4}\" loyal=\"{5}\" />",
            sex ? 1 : 0, age, birthday, (int)dep, ability, loyal));
        PeopleInfo info = new PeopleInfo();
        info.Open(doc.DocumentElement);
        // Then adds the person to their department.
        G.ZhaoPinPeople(info);
        return info;
    }

    static bool Works(PeopleInfo info)
    {
        List<CellDataInfo> list;
        // Looks for this same object in the department's people list.
        G.GetDepartInfo(info.DepType).GetPeopleList(out list);
        return list.Contains(info);
    }

    // 第一年: 第2天预订奖励, 第3天预告第5天的演唱会, 第5天没人营业(声望-10), 第10天提醒行政部没人, 2月电竞选手每4天来
    [Fact]
    public void CalendarBringsTheFirstDaysEventsAndTheButtonsAnswerThem()
    {
        using (Play p = Start(1))
        {
            List<string> log = new List<string>();
            // Stops at each box until day 45, allowing 50 days between boxes.
            for (Until(p, Showing, 50); G.Day <= 45; Until(p, () => Showing() || 45 < G.Day, 50))
            {
                long money = G.HotelMoney;
                // Each entry is day|text|reputation lost in the frame that raised the box|money
                // change from answering it.
                string entry = string.Format("{0}|{1}|{2}|", G.Day, Des(p), swBefore - G.HotelShengWang);
                p.AnswerPopBox();
                log.Add(entry + (G.HotelMoney - money));
            }
            string yuyue = "2|" + E(58, 8000000, M(488880)) + "|0|";
            // The booking reward on day 2 can arrive once or doubled.
            Assert.Contains(log, s => s == yuyue + 488880 || s == yuyue + 977760);
            Assert.Contains(log, s => s.StartsWith("3|") && s.EndsWith(E(13, 1, 5, string.Empty) + "|0|0"));
            Assert.Contains("5|" + E(44) + "|10|0", log);
            Assert.Contains("10|" + E(15, LgManager.GetDepartmentName(DepType.DepType_xingzheng)) + "|0|0", log);
            string first = log.Find(s => s.Contains(E(48, M(1000))));
            int day = int.Parse(first.Split('|')[0]);
            // The esports visitor first comes on a day divisible by 4 between 32 and 40 and takes
            // 1000; four days later the second visit takes 1500.
            Assert.True(day % 4 == 0 && 32 <= day && day <= 40 && first.EndsWith("|-1000"), first);
            Assert.Contains((day + 4) + "|" + E(49, M(1500)) + "|0|-1500", log);
        }
    }

    // 保护费: 交钱(钱不够给出破产); 叫保安: 保安部没开放、没人、太累都挡不住, 有精神的保安赶走流氓
    [Fact]
    public void ProtectionMoneyIsPaidOrTheGuardsAreCalled()
    {
        using (Play p = Start(2))
        {
            DepInfo baoan = G.GetDepartInfo(DepType.DepType_baoan);
            BaohufeiEvent ev = Next<BaohufeiEvent>();
            string des = WaitFor(p, ev);
            Assert.Equal(E(0, M(ev.Money)), des);
            // Without money, the pay button shows the bankruptcy marker; paying then costs the
            // demanded sum and 1 reputation, followed by text 1.
            Unaffordable(p, 0);
            Assert.True(p.Session.Resolve("Game/popBox/plane/pochan").activeSelf);
            Click(p, 0);
            Assert.True(paid == ev.Money && swGain == -1);
            Assert.Equal(E(1), Des(p));
            Click(p, 0);
            Assert.False(Showing());

            // Expected text per round: 0, guard department closed; 1, open with no guards; 2, one
            // strong guard; 3, one weak guard.
            int[] results = { 238, 239, 241, 240 };
            for (int i = 0; i < results.Length; i++)
            {
                baoan.IsOpen = 0 < i;
                // From round 2 on, the current guards are removed and one is hired with ability
                // 100 or 1.
                if (1 < i)
                {
                    List<CellDataInfo> guards;
                    baoan.GetPeopleList(out guards);
                    guards.ForEach(g => baoan.DelPeople((PeopleInfo)g));
                    Hire(DepType.DepType_baoan, i == 2 ? 100 : 1);
                }
                ev = Next<BaohufeiEvent>();
                WaitFor(p, ev);
                Click(p, 1);
                Assert.Equal(L(results[i], baoan.GetName(), M(ev.Money)), Des(p));
                // Only the strong guard saves the money and gains 1 to 3 reputation; every other
                // round costs the sum and 1 to 2 reputation.
                Assert.Equal(i == 2 ? 0 : ev.Money, paid);
                Assert.InRange(swGain, i == 2 ? 1 : -2, i == 2 ? 3 : -1);
                Click(p, 0);
                Assert.True(ev.IsDone);
            }
        }
    }

    // 星级评定: 一星要50间房和200万; 二星要100间房、1500万和保安部
    [Fact]
    public void StarReviewRaisesTheLevelOnlyWhenItsConditionsAreMet()
    {
        using (Play p = Start(3))
        {
            RoomInfo rooms = G.GetRoomInfo(RoomType.RoomType_biaozhunjian);
            // A review without enough rooms and funds gives failure text 166.
            Assert.Equal(L(166), WaitFor(p, Next<UpdateStarEvent>()));
            Click(p, 0);
            for (int lvl = 1; lvl <= 2; lvl++)
            {
                // Expands the standard rooms to 50 or 100 in total and adds 2,000,000 or
                // 15,000,000.
                rooms.BeginExpand(50 * lvl - rooms.RoomCount, 1);
                G.AddMoney(lvl == 1 ? 2000000 : 15000000);
                UpdateStarEvent ev = Next<UpdateStarEvent>();
                string des = WaitFor(p, ev);
                Assert.Equal(50 * lvl, G.GetTotalRoomCount());
                if (lvl == 2)
                {
                    // At level 2 the rooms and money pass, but the guard department is closed, so
                    // the review fails; opening it lets the next review pass.
                    Assert.Equal(L(166), des);
                    Click(p, 0);
                    Assert.Equal(2, G.HotelLvl);
                    G.GetDepartInfo(DepType.DepType_baoan).IsOpen = true;
                    ev = Next<UpdateStarEvent>();
                    des = WaitFor(p, ev);
                }
                Assert.Equal(L(165, LgManager.GetHotelLvlStr(lvl + 1), G.GetHotleName2()), des);
                int sw = G.HotelShengWang;
                Click(p, 0);
                Assert.Equal(lvl + 1, G.HotelLvl);
                // The raise adds about a fifth of the current reputation plus 1 to 9; at 100
                // reputation that is 21 to 29.
                Assert.InRange(swGain, sw / 5 + 1, sw / 5 + 9);
            }
        }
    }

    // 退休: 到龄(男60女50)的离开, 退休金=工资×12×年数; 辞职: 五月起忠诚度低的走人, 60岁以上的不走
    [Fact]
    public void RetirementAndResignationTakeStaffOut()
    {
        using (Play p = Start(4))
        {
            // The 70-year-old retires at once, while the 49-year-old hired with sex true and the
            // 59-year-old with sex false stay just under the limits in the text, 50 and 60.
            PeopleInfo old = Hire(DepType.DepType_kefang, 50, 70, true);
            PeopleInfo woman = Hire(DepType.DepType_kefang, 50, 49, true);
            PeopleInfo man = Hire(DepType.DepType_gongcheng, 50, 59, false);
            // One year of pension is twelve months of wages.
            long pension = old.GetWages() * 12;
            TuiXiuEvent ev = Next<TuiXiuEvent>();
            Assert.Equal(L(223, 1, 1, M(pension), 60, 50), WaitFor(p, ev));
            Assert.True(!Works(old) && Works(woman) && Works(man));
            List(p, 0, 226);
            // Adding a year doubles the amount, and button 1 pays it for 1 reputation.
            p.Run("click Game/popBox/plane/num/add NumClickEvent 1");
            Assert.Equal(L(223, 1, 2, M(pension * 2), 60, 50), Des(p));
            Click(p, 1);
            Assert.True(paid == pension * 2 && swGain == 1);
            Click(p, 0);

            old = Hire(DepType.DepType_gongcheng, 50, 70, false);
            ev = Next<TuiXiuEvent>();
            WaitFor(p, ev);
            Assert.False(Works(old));
            Unaffordable(p, 1);
            // Declining with button 2 pays nothing and costs 1 reputation.
            Click(p, 2);
            Assert.Equal(L(227, 1), Des(p));
            Assert.True(paid == 0 && swGain == -1);
            Click(p, 0);

            // Resignations need month 5 or later, so up to 130 days are allowed.
            Until(p, () => 5 <= G.GetTimeInfo().month, 130);
            List<PeopleInfo> young = new List<PeopleInfo>();
            foreach (DepType dep in BaseDeps)
            {
                // These hires are 25 with loyalty 1, and at least one must leave; the 65-year-old
                // with the same loyalty and the earlier loyal hires stay.
                young.Add(Hire(dep, 1, 25, false, 1));
            }
            PeopleInfo senior = Hire(DepType.DepType_caiwu, 1, 65, true, 1);
            LeaveJobEvent leave = Next<LeaveJobEvent>();
            string des = WaitFor(p, leave);
            int gone = young.FindAll(y => !Works(y)).Count;
            Assert.True(0 < gone && Works(senior) && Works(woman) && Works(man));
            Assert.Equal(E(4, gone), des);
            List(p, 0, 122);
            Click(p, 1);
        }
    }

    // 生日红包: 本月生日的每人等级×150; 年终奖: 按工资发几个月
    [Fact]
    public void BirthdayPacketsAndYearEndBonusArePaidFromWages()
    {
        using (Play p = Start(5))
        {
            long wages = 0;
            for (int i = 0; i < 4; i++)
            {
                // A birthday of (month − 1) × 30 + 2 puts three of them on day 2 of the current
                // month by that 30-day count; the fourth gets day 200.
                wages += Hire(BaseDeps[i], 50, 30, false, 100, i == 3 ? 200 : (G.GetTimeInfo().month - 1) * 30 + 2).GetWages();
            }
            OtherBirthdayEvent ev = Next<OtherBirthdayEvent>();
            Assert.Equal(L(193, 3, M(150)), WaitFor(p, ev));
            List(p, 0, 194);
            Click(p, 1);
            // 3 people × 150 at level 1 = 450.
            Assert.Equal(450, paid);
            Click(p, 0);

            NianZhongJiangEvent bonus = Next<NianZhongJiangEvent>();
            // The offer starts at one month of everyone's wages, and two clicks on add raise it to
            // 3 months.
            Assert.Equal(L(196, 1, M(wages)), WaitFor(p, bonus));
            p.Run("click Game/popBox/plane/num/add NumClickEvent 1", "click Game/popBox/plane/num/add NumClickEvent 1");
            Assert.Equal(L(196, 3, M(wages * 3)), Des(p));
            Click(p, 0);
            Assert.True(paid == wages * 3 && swGain == 1);
            Assert.Equal(L(200), Des(p));
            Click(p, 0);

            bonus = Next<NianZhongJiangEvent>();
            WaitFor(p, bonus);
            Unaffordable(p, 0);
            // Declining costs nothing in money and 1 or 2 reputation.
            Click(p, 1);
            Assert.Equal(L(197), Des(p));
            Assert.True(paid == 0 && -2 <= swGain && swGain <= -1);
            Click(p, 0);
        }
    }

    // 演唱会: 当天有人营业有空房时客流+2; 成功的第二天明星推荐声望+30、客流+3(当天已结算, 算到再下一天); 没有空房时声望-10, 没有推荐
    [Fact]
    public void ConcertRaisesGuestFlowOnlyOnItsDay()
    {
        using (Play p = Start(6))
        {
            foreach (DepType dep in BaseDeps)
            {
                Hire(dep, 100);
            }
            // Lets days pass until day 8 with staff able to serve.
            Until(p, () => 8 <= G.Day);
            int day = G.Day;
            // Announced tomorrow for day+3; three boxes follow: the notice, the concert day, and
            // the next day's recommendation worth 30 reputation.
            YanChangHuiEvent ev = Add(new YanChangHuiEvent(day + 1, day + 3));
            TimeInfo t = GlobaleData.GetTimeInfo(day + 3);
            Assert.EndsWith(E(13, t.month, t.day, string.Empty), WaitFor(p, ev));
            Click(p, 0);
            Assert.EndsWith(E(14, string.Empty), WaitFor(p, ev));
            Assert.Equal(day + 3, G.Day);
            Click(p, 0);
            Assert.Equal(E(45, G.GetHotleName2()), WaitFor(p, ev));
            Assert.Equal(day + 4, G.Day);
            Click(p, 0);
            Assert.Equal(30, swGain);

            ev = Add(new YanChangHuiEvent(day + 6, day + 7));
            WaitFor(p, ev);
            // Upgrading the standard rooms leaves none free, so the second concert fails with text
            // 59 and −10 reputation.
            G.GetRoomInfo(RoomType.RoomType_biaozhunjian).BeginUpgrade(false);
            Click(p, 0);
            Assert.Equal(E(59), WaitFor(p, ev));
            Assert.Equal(swBefore - 10, G.HotelShengWang);
            Click(p, 0);
            Until(p, () => day + 9 <= G.Day);
            // No recommendation box follows the failed concert.
            Assert.DoesNotContain(ev, seen);
            for (int d = day; d <= day + 8; d++)
            {
                // Highest rates expected: 3 on the concert day, 4 on the two days after, and 1 on
                // every other day, including the failed concert's day.
                Assert.Equal(d == day + 3 ? 3f : d == day + 4 || d == day + 5 ? 4f : 1f, flow[d]);
            }
        }
    }

    // 疫情: 第1、6、15、17天通报, 第16天起客流+0.3; 第20天索赔5~9万: 赔了声望+8~12, 拒绝声望-5~9
    [Fact]
    public void EpidemicBringsQuarantineGuestsAndAClaim()
    {
        using (Play p = Start(7))
        {
            Until(p, () => 7 <= G.Day);
            int day = G.Day;
            XinGuanEvent[] evs = { Next<XinGuanEvent>(), Next<XinGuanEvent>() };
            // The claim text up to its first '。' marks claim boxes.
            string claim = L(171, string.Empty).Split('。')[0];
            string des = WaitFor(p, o => o == evs[0] && Des(p).StartsWith(claim));
            Click(p, 0);
            Assert.Equal(L(171, M(paid)), des);
            // Claims are a multiple of 10,000 from 50,000 to 90,000, and paying gives 8 to 12
            // reputation.
            Assert.True(paid % 10000 == 0 && 50000 <= paid && paid <= 90000 && 8 <= swGain && swGain <= 12);
            WaitFor(p, o => o == evs[1] && Des(p).StartsWith(claim));
            // Both events started the same day, so the second claim also falls on day+20.
            Assert.Equal(day + 20, G.Day);
            Unaffordable(p, 0);
            Click(p, 1);
            Assert.True(paid == 0 && -9 <= swGain && swGain <= -5 && !Showing());
            for (int i = 0; i < 4; i++)
            {
                int d = day + new int[] { 1, 6, 15, 17 }[i];
                // Each notice appears twice, once per event, on days 1, 6, 15 and 17 after the
                // start.
                Assert.Equal(2, shown.FindAll(s => s == d + "|" + L(167 + i)).Count);
            }
            Assert.Equal(1.0, flow[day + 15], 3);
            // Day 15 is still 1.0; by day 17 each event adds 0.3, so 1 + 0.3 + 0.3 = 1.6.
            Assert.Equal(1.6, flow[day + 17], 3);
        }
    }

    // 看完广告领奖励: 广告赞助、卡卡生日红包、预订奖励、礼品赞助
    [Fact]
    public void AdRewardsArePaidWhenTheAdIsWatched()
    {
        using (Play p = Start(8))
        {
            Until(p, () => 3 <= G.Day);
            Func<GameEvent>[] evs = { Next<PlayAdsEvent>, Next<KakaBirthdayEvent>, Next<YuYueEvent>, Next<ZanZhuEvent> };
            foreach (Func<GameEvent> next in evs)
            {
                GameEvent ev = next();
                WaitFor(p, ev);
                long money = G.HotelMoney;
                // Button 0 plays an ad; AdsManager.PlayAds prints "[ads] played" and reports
                // success at once, so the reward arrives within the click.
                Assert.Contains("[ads] played", Click(p, 0));
                Assert.True(ev.IsDone && !Showing());
                // The birthday gift is the larger of 200,000 and a tenth of the balance, and
                // bookings give 488,880; either can arrive doubled.
                long gift = ev is KakaBirthdayEvent ? Math.Max(200000, money / 10) : 488880;
                if (ev is PlayAdsEvent)
                {
                    // paid is negative for income; the ad sponsor gives between a twentieth and a
                    // tenth of max(500,000, balance), so a balance of 2,000,000 gives 100,000 to
                    // 200,000.
                    Assert.InRange(-paid, Math.Max(500000, money) / 20, Math.Max(500000, money) / 10);
                }
                else if (ev is ZanZhuEvent)
                {
                    // The sponsorship range allows 10 of slack at each end, and reputation rises
                    // by 0 or by the hotel level.
                    Assert.InRange(-paid, Math.Max(50000, money / 15) - 10, Math.Max(100000, money / 10) + 10);
                    Assert.True(swGain == 0 || swGain == G.HotelLvl);
                }
                else
                {
                    Assert.True(-paid == gift || -paid == gift * 2);
                }
            }
        }
    }

    // 索赔和情侣扰民: 没人营业时不来; 同意就赔; 拒绝时客人闹大(赔2~5倍)或作罢
    [Fact]
    public void GuestClaimsArePaidOrRefused()
    {
        using (Play p = Start(9))
        {
            GameEvent[] quiet = { Next<PeiChangEvent>(), Next<QingLvEvent>() };
            // With no staff, neither event shows a box, and both finish within 3 days.
            Until(p, () => quiet[0].IsDone && quiet[1].IsDone, 3);
            Assert.True(!seen.Contains(quiet[0]) && !seen.Contains(quiet[1]));
            foreach (DepType dep in BaseDeps)
            {
                Hire(dep, 100);
            }
            PeiChangEvent claim = Next<PeiChangEvent>();
            string des = WaitFor(p, claim);
            Assert.Contains(M(claim.Money), des);
            Unaffordable(p, 0);
            Assert.True(p.Session.Resolve("Game/popBox/plane/pochan").activeSelf);
            Click(p, 0);
            Assert.True(paid == claim.Money && claim.IsDone && !Showing());

            claim = Next<PeiChangEvent>();
            WaitFor(p, claim);
            // A refused claim ends in calm text 47 or escalation text 41.
            Refuse(p, claim.Money, () => claim.Money, E(47), 41);
            QingLvEvent couple = Next<QingLvEvent>();
            WaitFor(p, couple);
            int sw = G.HotelShengWang;
            // Reputation rises by 1 if the couple calms down and falls by 1 if it escalates.
            bool worse = Refuse(p, couple.Money, () => couple.Money, E(61), 62, 63);
            Assert.Equal(sw + (worse ? -1 : 1), G.HotelShengWang);
        }
    }

    // 拒绝索赔: 闹大了返回true
    static bool Refuse(Play p, int asked, Func<int> money, string calm, params int[] worse)
    {
        long before = G.HotelMoney;
        Click(p, 1);
        // Any text other than the calm one means the guest escalated.
        bool paidMore = Des(p) != calm;
        if (paidMore)
        {
            // Money is read again after the refusal because escalation raises it to 2 to 5 times
            // the original ask, by integer ratio.
            Assert.Contains(Des(p), Array.ConvertAll(worse, id => E(id, M(money()))));
            Assert.InRange(money() / asked, 2, 5);
        }
        Click(p, 0);
        // Confirming pays the new amount only after an escalation.
        Assert.Equal(paidMore ? before - money() : before, G.HotelMoney);
        Assert.False(Showing());
        return paidMore;
    }

    // 部门太累: 工程部失火漏水, 客房部引来索赔, 财务部卷款逃跑; 行政部出错、罢工, 30天后还累酒店关门
    [Fact]
    public void OverworkedDepartmentsCostMoneyAndFinallyCloseTheHotel()
    {
        using (Play p = Start(10))
        {
            // Large reserves so that repeated losses stay affordable.
            G.AddMoney(100000000);
            G.AddShengWang(1000);
            // Only the administration hire has ability 100; the other three have ability 1.
            PeopleInfo[] staff = { Hire(BaseDeps[0], 100), Hire(BaseDeps[1], 1), Hire(BaseDeps[2], 1), Hire(BaseDeps[3], 1) };
            Next<CaiWuBuEvent>();
            Next<GongChengBuEvent>();
            Next<KeFangBuEvent>();
            HashSet<Type> happened = new HashSet<Type>();
            while (happened.Count < 3)
            {
                object owner = null;
                // Waits up to 250 days for one of three outcomes; owner keeps the last box
                // checked, and room claims are those whose BeginDay % 30 is 1.
                string des = WaitFor(p, o => (owner = o) is GongChengBuEvent || o is CaiWuBuEvent || o is PeiChangEvent && ((PeiChangEvent)o).BeginDay % 30 == 1, 250);
                // The loss is measured against the balance before the frame that raised the box.
                string lost = M(moneyBefore - G.HotelMoney);
                if (owner is GongChengBuEvent)
                {
                    Assert.Contains(des, new string[] { E(30, lost), E(31, lost) });
                    Assert.Equal(swBefore - 30, G.HotelShengWang);
                }
                else if (owner is CaiWuBuEvent)
                {
                    Assert.Equal(E(25, staff[1].GetName(), lost), des);
                    Assert.True(swBefore - 10 == G.HotelShengWang && !Works(staff[1]));
                    // A replacement with ability 100 joins finance.
                    Hire(DepType.DepType_caiwu, 100);
                }
                happened.Add(owner.GetType());
                p.AnswerPopBox();
            }

            // Swaps the strong administrator for one with ability 1 and schedules that
            // department's event.
            G.GetDepartInfo(DepType.DepType_xingzheng).DelPeople(staff[0]);
            Hire(DepType.DepType_xingzheng, 1);
            Next<XingZhengBuEvent>();
            int strikes = 0;
            // Loops until text 43, the closing box; each box before it is an error (−20
            // reputation) or a 30-day strike (−30).
            for (string des = WaitFor(p, o => o is XingZhengBuEvent, 150); des != E(43); des = WaitFor(p, o => o is XingZhengBuEvent, 150))
            {
                string lost = M(moneyBefore - G.HotelMoney);
                bool strike = des != E(21, lost);
                if (strike)
                {
                    Assert.Equal(E(22, lost, 30), des);
                    strikes++;
                }
                Assert.Equal(swBefore - (strike ? 30 : 20), G.HotelShengWang);
                Click(p, 0);
            }
            Assert.True(0 < strikes);
            Click(p, 0);
            // Closing the hotel returns to the main menu with the game left.
            Assert.True(Game.Instance.MainUI.gameObject.activeSelf && !Game.Instance.IsEnterGame);
        }
    }

    // 问题员工: 三人以上的部门各挑一个, 辞退付赔偿; 电竞选手: 每4天来, 资助两次后婉拒
    [Fact]
    public void BadEmployeesAndTheEsportsVisitor()
    {
        using (Play p = Start(11))
        {
            List<PeopleInfo> staff = new List<PeopleInfo>();
            for (int i = 0; i < 8; i++)
            {
                // i % 3 spreads 8 hires as 3, 3 and 2 over the first three departments.
                staff.Add(Hire(BaseDeps[i % 3], 50));
            }
            HuaiYuanGongEvent bad = Next<HuaiYuanGongEvent>();
            WaitFor(p, bad);
            // Button 2 lists the chosen staff, and button 1 keeps everyone.
            List(p, 2, 121);
            Click(p, 1);
            Assert.Equal(E(66), Des(p));
            Click(p, 0);
            Assert.True(staff.TrueForAll(Works));

            bad = Next<HuaiYuanGongEvent>();
            string des = WaitFor(p, bad);
            Unaffordable(p, 0);
            Click(p, 0);
            List<PeopleInfo> fired = staff.FindAll(s => !Works(s));
            // Paying fires two people from different departments, matching the two departments
            // that have three hires.
            Assert.True(fired.Count == 2 && fired[0].DepType != fired[1].DepType);
            Assert.Equal(E(64, M(paid)), des);
            Assert.Equal(E(65), Des(p));
            Click(p, 0);

            DianMingZhouEvent visitor = Next<DianMingZhouEvent>();
            for (int i = 0; i < 2; i++)
            {
                // Visits fall on days divisible by 4: the first costs 1000, the second 1500.
                Assert.Equal(E(48 + i, M(1000 + 500 * i)), WaitFor(p, visitor));
                Assert.Equal(0, G.Day % 4);
                Click(p, 0);
                Assert.Equal(1000 + 500 * i, paid);
            }
            WaitFor(p, visitor);
            Click(p, 1);
            // Refusing the third visit gives one of three texts; only the 8,888 gift pays out, and
            // it adds 1 reputation.
            Assert.Contains(Des(p), new string[] { E(50), E(51, M(paid)), E(52, M(8888)) });
            bool gift = Des(p) == E(52, M(8888));
            Assert.InRange(swGain, gift ? 1 : -2, gift ? 1 : 0);
            Click(p, 0);
            Assert.True(visitor.IsDone && (!gift || paid == -8888));
        }
    }

    // 开放部门的提示等酒店到三星(餐饮部)、四星(康乐部); 已开放就不提示
    [Fact]
    public void UnlockHintsWaitForTheHotelLevel()
    {
        using (Play p = Start(12))
        {
            string canyin = E(53, LgManager.GetDepartmentName(DepType.DepType_canyin));
            string kangle = E(54, LgManager.GetDepartmentName(DepType.DepType_kangle));
            Until(p, () => 20 <= G.Day);
            // Two level-ups reach the level that brings the dining hint, and a third brings the
            // recreation hint.
            G.HotelUpLvl();
            G.HotelUpLvl();
            Assert.Equal(canyin, WaitFor(p, o => o is UnlockCanYinBuEvent));
            Click(p, 0);
            G.HotelUpLvl();
            Assert.Equal(kangle, WaitFor(p, o => o is UnlockKanLeBuEvent));
            Click(p, 0);
            // Each hint is shown only once.
            Assert.Single(shown, s => s.EndsWith(canyin));
            Assert.Single(shown, s => s.EndsWith(kangle));
            G.GetDepartInfo(DepType.DepType_canyin).IsOpen = true;
            UnlockCanYinBuEvent again = Next<UnlockCanYinBuEvent>();
            // With dining already open, the event finishes within 3 days without a box.
            Until(p, () => again.IsDone, 3);
            Assert.DoesNotContain(again, seen);
        }
    }
}
