/*
 * Tests for rooms, departments, recruitment and save slots. Each flow is started from the main
 * function bar, then checked against the game's own rules. Small helpers build list clicks (Tap),
 * collect the PeopleInfo of visible cells (Shown), read texts and visibility, assert the
 * not-enough-money log (Refused), count pending applicants (Candidates) and advance recruitment to
 * a given day (RecruitTo). Expected costs, times and texts mostly come from RoomInfo, DepInfo,
 * ZhaoPinInfo and LgManager instead of fixed numbers, so the tests follow the data tables. The
 * pop-box buttons mean different things per dialog: for a room upgrade Ok0 watches an ad and Ok1
 * pays plainly; when firing, Ok0 pays severance and Ok1 costs reputation.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 客房, 部门, 招聘, 存档: 每项从主界面点进去走一遍, 再测它们依靠的规则
public class JobsRoomsStaffSavesTests
{
    static GameDataManager G { get { return Game.GameDataManager; } }

    /// <summary>
    /// These press pop-box buttons 0, 1 and the close button (-1). What each button does depends on
    /// the dialog that is open.
    /// </summary>
    const string Ok0 = "click Game/popBox/plane/btnlist/0 BtnClickEvent 0";
    const string Ok1 = "click Game/popBox/plane/btnlist/1 BtnClickEvent 1";
    const string Close = "click Game/popBox/closebtn BtnClickEvent -1";
    const string Des = "Game/popBox/plane/des";
    /// <summary>
    /// Clicks the fire button of the first cell in the fire list.
    /// </summary>
    const string Fire = "click \"Game/departmentUI/fireUI/fireList/content/0/fireBtn\" ClickEvent 0";
    const string FireList = "Game/departmentUI/fireUI/fireList";
    const string ZpList = "Game/zhaoPingUI/Scroll View";
    /// <summary>
    /// The locked overlay of department row 6, which is the security department (DepType_baoan).
    /// </summary>
    const string BaoAn = "Game/departmentUI/Scroll View/content/6/noopen";

    // 点列表第i格(或格子里的按钮)
    static string Tap(string panel, int i, string sub, int type)
    {
        // Example: Tap("roomUI", 1, "Panel/btn1", 0) gives click "Game/roomUI/Scroll
        // View/content/1/Panel/btn1" ClickEvent 0. An empty sub clicks the cell itself. The path
        // is quoted because "Scroll View" contains a space.
        return string.Format("click \"Game/{0}/Scroll View/content/{1}{2}\" ClickEvent {3}", panel, i, sub == string.Empty ? sub : "/" + sub, type);
    }

    // 列表里正显示的格子的数据
    static List<PeopleInfo> Shown(Play p, string list)
    {
        List<PeopleInfo> shown = new List<PeopleInfo>();
        Transform content = p.Session.Resolve(list + "/content").transform;
        // Only active children are collected, so cells hidden by a filter drop out. The order
        // follows the child order, which the sort checks rely on.
        for (int i = 0; i < content.childCount; i++)
        {
            GameObject cell = content.GetChild(i).gameObject;
            if (cell.activeSelf)
            {
                // Casts the cell data to PeopleInfo, so this helper only suits lists of staff or
                // applicants.
                shown.Add((PeopleInfo)cell.GetComponent<ScroViewCell>().CellData);
            }
        }
        return shown;
    }

    static string Text(Play p, string path)
    {
        return p.Session.Resolve(path).GetComponent<Text>().text;
    }

    static bool On(Play p, string path)
    {
        // Uses activeInHierarchy, so a hidden parent makes this false. Some other checks use
        // activeSelf instead.
        return p.Session.Resolve(path).activeInHierarchy;
    }

    // 钱不够: 提示资金不足
    static void Refused(Play p, params string[] lines)
    {
        // The whole batch runs in one Run, and only its combined output is searched. The refusal
        // can come from any of the lines.
        Assert.Contains("logTextUI/des: " + LgManager.GetLgById(69), p.Run(lines));
    }

    static int Candidates()
    {
        List<CellDataInfo> list;
        // Counts the applicants still waiting in the recruitment list.
        G.GetZhaoPingList(out list);
        return list.Count;
    }

    // 开猎头招聘, 让日子过到day; hire时也开社会招聘, 每5天录用全部应聘者
    static void RecruitTo(Play p, int day, bool hire)
    {
        // The headhunter channel is always started. With hire false no social channel runs and
        // nobody is hired, which the expired-CV and headhunter-fee tests rely on.
        p.StartHeadhunter();
        if (hire)
        {
            p.Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI/Panel/btn1 ZhaoPinFunClick 0", Ok0, "click Game/zhaoPingUI BackClick");
            p.PlayToHiring(day);
        }
        else
        {
            p.PlayTo(day);
        }
    }

    [Fact]
    public void RoomsUpgradeByAdUnlockExpandDescribeAndTheWorksFinish()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            RoomInfo std = G.GetRoomInfo(RoomType.RoomType_biaozhunjian);
            RoomInfo big = G.GetRoomInfo(RoomType.RoomType_dachuangfang);
            int cost = 0;
            int time = 0;
            // Cost and time are read before clicking, so the charge and the ad-halved time can be
            // compared afterwards.
            std.GetUpgradeFinalCost(ref cost, ref time);
            long money = G.HotelMoney;
            // Ok0 takes the ad option. While the upgrade runs, the expand button of the same row
            // is disabled, and the time is halved by integer division.
            string screen = p.Run("click Game/funcUI/down/fun1 ClickFunc 1", Tap("roomUI", 1, "Panel/btn1", 0), Ok0);
            Assert.Contains("[ads] played", screen);
            Assert.Contains("content/1/Panel/btn2 [button, disabled]", screen);
            Assert.Equal(time / 2, std.UpgradeTime);
            Assert.Equal(money - cost, G.HotelMoney);

            // Unlocking the big-bed room type opens it with a single room.
            p.Run(Tap("roomUI", 2, "noopen/btn", 3), Ok0);
            Assert.True(big.IsOpen && big.RoomCount == 1);
            Assert.Equal(money - cost - big.GetUnLockCost(), G.HotelMoney);

            money = G.HotelMoney;
            // The expand box opens at 5 rooms. Two reduce clicks bring it to 3, and Ok1 expands
            // without an ad, so the full time applies.
            p.Run(Tap("roomUI", 2, "Panel/btn2", 1), "click Game/popBox/plane/num/reduce NumClickEvent -1",
                "click Game/popBox/plane/num/reduce NumClickEvent -1", Ok1);
            big.GetExpandFinalCost(ref cost, ref time, 3);
            Assert.Equal(3, big.ExpandCount);
            Assert.Equal(time, big.ExpandTime);
            Assert.Equal(money - cost, G.HotelMoney);

            p.Run(Tap("roomUI", 2, "help", 2));
            Assert.Contains(LgManager.GetRoomDes(RoomType.RoomType_dachuangfang), Text(p, "Game/tipsUI/plane/context"));

            p.Run("click Game/roomUI BackClick");
            // Playing past day 2 + ExpandTime finishes both works: the standard rooms reach level
            // 2 and the big-bed type has 1 + 3 = 4 rooms.
            p.PlayTo(2 + big.ExpandTime);
            Assert.Equal(2, std.Level);
            Assert.Equal(4, big.RoomCount);
            p.Run("click Game/funcUI/down/fun1 ClickFunc 1");
            Assert.Contains(string.Format(LgManager.GetLgById(46), LgManager.GetLgById(1), 4), Text(p, "Game/roomUI/Scroll View/content/2/text1"));
        }
    }

    // 钱不够时升级(广告也不放), 扩建被拒绝; 开放房型被拒绝并给出破产按钮
    [Fact]
    public void RoomWorksAreRefusedWithoutMoneyAndUnlockOffersBankruptcy()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // Leaves exactly 1,000 so every work below is unaffordable.
            Assert.True(G.DeductMoney(G.HotelMoney - 1000));
            RoomInfo std = G.GetRoomInfo(RoomType.RoomType_biaozhunjian);
            // With no money, choosing the ad option plays no ad, so the money check comes first.
            Assert.DoesNotContain("[ads] played", p.Run("click Game/funcUI/down/fun1 ClickFunc 1", Tap("roomUI", 1, "Panel/btn1", 0), Ok0));
            // The refused plain upgrade keeps the box open.
            Refused(p, Ok1);
            Assert.True(Game.Instance.PopBox.IsShowIng());
            Refused(p, Close, Tap("roomUI", 1, "Panel/btn2", 1), Ok1);
            // Neither the upgrade nor the expansion started.
            Assert.Equal(0, std.UpgradeTime + std.ExpandTime);
            // The bankruptcy button is not offered for refused upgrades or expansions, only for
            // the refused unlock below.
            Assert.False(On(p, "Game/popBox/plane/pochan"));

            Refused(p, Close, Tap("roomUI", 3, "noopen/btn", 3), Ok0);
            Assert.False(G.GetRoomInfo(RoomType.RoomType_qinglvfang).IsOpen);
            Assert.True(On(p, "Game/popBox/plane/pochan"));
            // None of the refusals touched the 1,000 left.
            Assert.Equal(1000, G.HotelMoney);
        }
    }

    // 扩建数量在1..199之间, 说明跟着数量变; 看广告扩建时间减半
    [Fact]
    public void ExpandCountStaysInItsBoundsAndTheAdHalvesTheTime()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            RoomInfo std = G.GetRoomInfo(RoomType.RoomType_biaozhunjian);
            p.Run("click Game/funcUI/down/fun1 ClickFunc 1");
            string[] steps = { Tap("roomUI", 1, "Panel/btn2", 1), "click Game/popBox MinClickEvent",
                "click Game/popBox/plane/num/reduce NumClickEvent -1", "click Game/popBox MaxClickEvent",
                "click Game/popBox/plane/num/add NumClickEvent 1", "click Game/popBox MinClickEvent", "click Game/popBox/plane/num/add NumClickEvent 1" };
            // The count trace: the box opens at 5, Min gives 1, reduce at 1 stays 1, Max gives
            // 199, add at 199 stays 199, Min gives 1, and add gives 2.
            int[] nums = { 5, 1, 1, 199, 199, 1, 2 };
            int cost = 0;
            int time = 0;
            for (int i = 0; i < steps.Length; i++)
            {
                Assert.Contains("Game/popBox/plane/num/num: " + nums[i] + "\n", p.Run(steps[i]));
                // The description is rebuilt for each count, and the last pass leaves cost and
                // time for 2 rooms to be checked after confirming.
                std.GetExpandFinalCost(ref cost, ref time, nums[i]);
                Assert.Equal(string.Format(LgManager.GetLgById(44), nums[i], 1, std.GetName(), time, LgManager.GetMoneyStr(cost)), Text(p, Des));
            }
            long money = G.HotelMoney;
            Assert.Contains("[ads] played", p.Run(Ok0));
            Assert.Equal(2, std.ExpandCount);
            // The ad halves the expansion time for the 2 rooms.
            Assert.Equal(time / 2, std.ExpandTime);
            Assert.Equal(money - cost, G.HotelMoney);
        }
    }

    [Fact]
    public void DepartmentRowsUpgradeRecruitFireIntroduceListAndUnlock()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // Hires through the social channel up to day 16 so the guest-room department has
            // staff.
            RecruitTo(p, 16, true);
            DepInfo kefang = G.GetDepartInfo(DepType.DepType_kefang);
            int n = kefang.PeopleCount();
            Assert.True(3 <= n);
            p.Run("click Game/funcUI/down/fun2 ClickFunc 2");
            Assert.Contains(string.Format(LgManager.GetLgById(46), LgManager.GetLgById(5), n), Text(p, "Game/departmentUI/Scroll View/content/3/text1"));

            int cost = 0;
            int time = 0;
            kefang.UpgradeCost(ref cost, ref time);
            long money = G.HotelMoney;
            // Ok1 upgrades without an ad, so the full time is set.
            p.Run(Tap("departmentUI", 3, "Panel/btn1", 0), Ok1);
            Assert.Equal(time, kefang.UpgradeTime);
            Assert.Equal(money - cost, G.HotelMoney);

            // The recruit button opens recruitment filtered to this department only: dep_3 is on
            // and the others are off.
            string screen = p.Run(Tap("departmentUI", 3, "Panel/btn2", 1));
            Assert.Contains("zhaoPingUI/shaixuan/Panel/dep_3 [on]", screen);
            Assert.Contains("zhaoPingUI/shaixuan/Panel/dep_0 [off]", screen);

            p.Run("click Game/zhaoPingUI BackClick", Tap("departmentUI", 3, "Panel/btn3", 2));
            // The fire list counter starts at n/n.
            Assert.Contains(string.Format("{0}/{0}", n), Text(p, "Game/departmentUI/fireUI/num"));
            PeopleInfo first = Shown(p, FireList)[0];
            p.Run(Fire, Ok1);
            Assert.Equal(n - 1, kefang.PeopleCount());
            Assert.DoesNotContain(first, Shown(p, FireList));

            // Tapping the row itself (type 3) opens its description tip.
            p.Run("click Game/departmentUI CloseFireList", Tap("departmentUI", 3, string.Empty, 3));
            Assert.Equal(kefang.GetName(), Text(p, "Game/tipsUI/plane/title"));
            Assert.Contains(LgManager.GetDepartmentDes(DepType.DepType_kefang), Text(p, "Game/tipsUI/plane/context"));

            p.Run(Tap("departmentUI", 3, "Panel/btn4", 4));
            Assert.Equal(kefang.GetName() + LgManager.GetLgById(149), Text(p, "Game/peopleListUI/title"));
            // The people list shows the n - 1 staff left after the firing.
            Assert.Equal(n - 1, Shown(p, "Game/peopleListUI/list").Count);

            // A level-up and 3,000,000 make the security department affordable; its unlock costs
            // exactly that sum.
            G.HotelUpLvl();
            G.AddMoney(3000000);
            money = G.HotelMoney;
            p.Run("click Game/peopleListUI BackClick", "click Game/funcUI/down/fun2 ClickFunc 2", Tap("departmentUI", 6, "noopen/btn", 5), Ok0);
            Assert.True(G.GetDepartInfo(DepType.DepType_baoan).IsOpen);
            Assert.Equal(money - 3000000, G.HotelMoney);
            // Once the department is open, its locked overlay is hidden.
            Assert.False(On(p, BaoAn));
        }
    }

    // 部门升级: 钱不够被拒绝; 看广告时间减半, 到期升级并给员工培训加薪
    [Fact]
    public void DepartmentUpgradeNeedsTheMoneyTheAdHalvesItAndItFinishes()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            RecruitTo(p, 11, true);
            DepInfo kefang = G.GetDepartInfo(DepType.DepType_kefang);
            Assert.True(0 < kefang.PeopleCount());
            long money = G.HotelMoney;
            // Leaves 100, so the plain upgrade (Ok1) is refused and the box stays open.
            Assert.True(G.DeductMoney(money - 100));
            Refused(p, "click Game/funcUI/down/fun2 ClickFunc 2", Tap("departmentUI", 3, "Panel/btn1", 0), Ok1);
            Assert.Equal(0, kefang.UpgradeTime);

            // After the funds are restored, Ok0 is pressed on the same still-open box and takes
            // the ad option.
            G.AddMoney(money - 100);
            int time = kefang.GetUpgradeTime();
            Assert.Contains("[ads] played", p.Run(Ok0));
            Assert.Equal(time / 2, kefang.UpgradeTime);
            p.Run("click Game/departmentUI BackClick");
            // Playing one day past the halved time finishes the upgrade.
            p.PlayTo(G.Day + time / 2 + 1);
            Assert.Equal(2, kefang.Level);
            List<CellDataInfo> staff;
            kefang.GetPeopleList(out staff);
            // Every staff member's upgrade wage is set to the department's GetUpgradeWages.
            Assert.All(staff, c => Assert.Equal(kefang.GetUpgradeWages(), ((PeopleInfo)c).UpgradehWages));
        }
    }

    // 餐饮部每天的营业额随员工总能力与当天入住间数之比上涨, 不足整倍的部分也算
    [Fact]
    public void DiningIncomeGrowsWithStaffAbilityShortOfAWholeMultipleOfTheGuests()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            XmlDocument doc = new XmlDocument();
            // Opens 20 standard rooms from an XML record, so guests exist for the dining
            // settlement.
            doc.LoadXml("<room isopen=\"1\" pay=\"0\" income=\"0\" level=\"1\" roomcount=\"20\" upgradetime=\"0\" expandtime=\"0\" expandcount=\"0\"><useroomrate>1</useroomrate></room>");
            G.GetRoomInfo(RoomType.RoomType_biaozhunjian).Open(doc.DocumentElement);
            DepInfo canyin = G.GetDepartInfo(DepType.DepType_canyin);
            canyin.IsOpen = true;
            // Hires 20 dining staff through another test class's helper.
            JobsEventsTests.Hire(DepType.DepType_canyin, 20);
            // Seeding UnityEngine.Random with the same value before both settlements makes staff
            // size the only difference between the two days.
            Random.InitState(5);
            canyin.DailySettlement();
            long one = canyin.MonthIncome;
            JobsEventsTests.Hire(DepType.DepType_canyin, 19);
            // Resets the month's income so that the second MonthIncome holds only the new day.
            canyin.MonthBeinInit();
            Random.InitState(5);
            canyin.DailySettlement();
            // Going from 20 to 39 staff must raise the day's income more than fivefold.
            Assert.True(0 < one && one * 5 < canyin.MonthIncome);
        }
    }

    // 解雇列表: 按能力升/降序, 按入职先后/后先; 去掉"男"只剩女员工(Sex为true), 两个都去掉就没人
    [Fact]
    public void FireListSortsByAbilityOrEntryAndFiltersBySex()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            RecruitTo(p, 21, true);
            int n = G.GetDepartInfo(DepType.DepType_kefang).PeopleCount();
            p.Run("click Game/funcUI/down/fun2 ClickFunc 2", Tap("departmentUI", 3, "Panel/btn3", 2));
            List<PeopleInfo> shown = null;
            for (int sort = 0; sort < 4; sort++)
            {
                p.Run("click Game/departmentUI/fireUI/paixu/Panel/sort" + sort + " SortClick " + sort);
                shown = Shown(p, FireList);
                Assert.Equal(n, shown.Count);
                // Even sort indices are ascending and odd ones descending. Sorts 0 and 1 compare
                // ability; sorts 2 and 3 compare entry time.
                int dir = sort % 2 == 0 ? 1 : -1;
                for (int i = 1; i < n; i++)
                {
                    Assert.True(sort < 2 ? dir * shown[i - 1].Ability <= dir * shown[i].Ability : dir * shown[i - 1].EntryTime <= dir * shown[i].EntryTime);
                }
            }
            // After the last sort (entry time, descending) the last cell entered strictly before
            // the first.
            Assert.True(shown[n - 1].EntryTime < shown[0].EntryTime);

            // Turning off the boy toggle leaves only staff whose Sex is true, and the counter
            // shows shown/total.
            p.Run("click Game/departmentUI/fireUI/paixu/Panel/boy SexClick 0");
            List<PeopleInfo> women = Shown(p, FireList);
            Assert.True(0 < women.Count && women.Count < n);
            Assert.All(women, w => Assert.True(w.Sex));
            Assert.Contains(string.Format("{0}/{1}", women.Count, n), Text(p, "Game/departmentUI/fireUI/num"));
            // Turning off the girl toggle as well leaves an empty list.
            p.Run("click Game/departmentUI/fireUI/paixu/Panel/girl SexClick 1");
            Assert.Empty(Shown(p, FireList));
        }
    }

    // 解雇付赔偿金(不扣声望)或扣1点声望(不花钱); 钱不够付赔偿金时不解雇
    [Fact]
    public void FiringPaysSeveranceOrCostsReputationAndSeveranceNeedsTheMoney()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            RecruitTo(p, 16, true);
            DepInfo kefang = G.GetDepartInfo(DepType.DepType_kefang);
            int n = kefang.PeopleCount();
            p.Run("click Game/funcUI/down/fun2 ClickFunc 2", Tap("departmentUI", 3, "Panel/btn3", 2));
            PeopleInfo first = Shown(p, FireList)[0];
            int year = 0;
            int wages = first.FireWages(ref year);
            // Severance is half the wage, truncated, then doubled. A wage of 3,001 gives 1,500 × 2
            // = 3,000.
            Assert.Equal((int)(first.GetWages() * 0.5f) * 2, wages);
            long money = G.HotelMoney;
            int sw = G.HotelShengWang;
            p.Run(Fire);
            Assert.Equal(string.Format(LgManager.GetLgById(58), first.GetName(), first.FireWagesString()), Text(p, Des));
            p.Run(Ok0);
            Assert.Equal(money - wages, G.HotelMoney);
            Assert.Equal(sw, G.HotelShengWang);
            Assert.Equal(n - 1, kefang.PeopleCount());

            PeopleInfo second = Shown(p, FireList)[0];
            money = G.HotelMoney;
            // Ok1 costs one reputation point instead of money and adds a report line.
            p.Run(Fire, Ok1);
            Assert.Equal(money, G.HotelMoney);
            Assert.Equal(sw - 1, G.HotelShengWang);
            Assert.Contains(string.Format(LgManager.GetLgById(77), second.GetName(), 1), G.GetReportStr());

            // Leaves 10, so severance cannot be paid: the staff count stays at n - 2 and the money
            // at 10.
            Assert.True(G.DeductMoney(G.HotelMoney - 10));
            Refused(p, Fire, Ok0);
            Assert.Equal(n - 2, kefang.PeopleCount());
            Assert.Equal(10, G.HotelMoney);
        }
    }

    // 没有员工的部门不能升级和解雇; 未开放的部门星级不够只显示条件, 星级够了钱不够被拒绝并给出破产按钮
    [Fact]
    public void DepartmentsWithoutStaffOrStarLevelOrMoneyRefuseTheirWorks()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            DepInfo baoan = G.GetDepartInfo(DepType.DepType_baoan);
            string screen = p.Run("click Game/funcUI/down/fun2 ClickFunc 2");
            // With no staff in the guest-room department, its upgrade and fire buttons are
            // disabled.
            Assert.Contains("content/3/Panel/btn1 [button, disabled]", screen);
            Assert.Contains("content/3/Panel/btn3 [button, disabled]", screen);
            // Uses Session.Run directly and checks its reply for the not-clickable marker.
            Assert.Contains("! not clickable", p.Session.Run(Tap("departmentUI", 3, "Panel/btn1", 0)));
            // Below two stars the locked security row shows only the star requirement and hides
            // its unlock button.
            Assert.Equal(string.Format(LgManager.GetLgById(209), LgManager.GetHotelLvlStr(2), baoan.GetName()), Text(p, BaoAn + "/unlock"));
            Assert.False(On(p, BaoAn + "/btn"));

            G.HotelUpLvl();
            p.Run("click Game/funcUI/down/fun2 ClickFunc 2");
            Assert.False(On(p, BaoAn + "/unlock"));
            // At two stars the unlock is offered but refused with the starting 1,000,000, and the
            // bankruptcy button appears.
            Refused(p, Tap("departmentUI", 6, "noopen/btn", 5), Ok0);
            Assert.False(baoan.IsOpen);
            Assert.Equal(1000000, G.HotelMoney);
            Assert.True(On(p, "Game/popBox/plane/pochan"));
        }
    }

    [Fact]
    public void RecruitmentChannelsBringCandidatesToFilterHireAndTurnDown()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            ZhaoPinInfo shehui = G.GetZhaoPinInfo(ZhaoPingType.ZhaoPingType_shehui);
            int cost = shehui.GetCost();
            p.Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI/Panel/btn1 ZhaoPinFunClick 0");
            // At the starting level the dialog offers a fixed 30 days with no month selector.
            Assert.Equal(string.Format(LgManager.GetLgById(56), shehui.GetName(), 30, LgManager.GetMoneyStr(cost)), Text(p, Des));
            Assert.False(On(p, "Game/popBox/plane/num"));
            p.Run(Ok0, "click Game/zhaoPingUI BackClick");
            Assert.Equal(1000000 - cost, G.HotelMoney);
            Assert.Equal(30, shehui.Time);

            RecruitTo(p, 9, false);
            // The channel's remaining time drops by one per day from day 1. By day 9 it is 30 - 8
            // = 22.
            Assert.Equal(30 - (G.Day - 1), shehui.Time);
            int count = Candidates();
            p.Run("click Game/funcUI ZhaoPingClick");
            Assert.Equal(count, Shown(p, ZpList).Count);
            // All toggles off shows no one. Turning dep_3 back on shows only guest-room
            // applicants, and at least two are needed for the hire and the refusal below.
            p.Run("click Game/zhaoPingUI/shaixuan/Panel/all ToggleAllClick");
            Assert.Empty(Shown(p, ZpList));
            p.Run("click Game/zhaoPingUI/shaixuan/Panel/dep_3 ToggleClick");
            List<PeopleInfo> shown = Shown(p, ZpList);
            Assert.True(2 <= shown.Count);
            Assert.All(shown, c => Assert.Equal(DepType.DepType_kefang, c.DepType));

            DepInfo kefang = G.GetDepartInfo(DepType.DepType_kefang);
            // The first tap and Ok0 hire cell 0. The list shifts up, so the second tap and Ok1
            // turn down the former cell 1.
            p.Run(Tap("zhaoPingUI", 0, string.Empty, 0), Ok0, Tap("zhaoPingUI", 0, string.Empty, 0), Ok1);
            List<CellDataInfo> staff;
            kefang.GetPeopleList(out staff);
            Assert.Equal(new CellDataInfo[] { shown[0] }, staff);
            Assert.Equal(count - 2, Candidates());
            Assert.DoesNotContain(shown[1], Shown(p, ZpList));

            p.Run("click Game/zhaoPingUI/shaixuan/Panel/all SelAllDep", "click Game/zhaoPingUI/one/btn1 OneZhaoPing", Ok0);
            // Hiring everyone after selecting all departments gives count - 2 + 1 = count - 1
            // staff in total.
            Assert.Equal(count - 1, G.GetTotalPeoPleCount());
            Assert.Equal(0, Candidates());

            p.Run("click Game/zhaoPingUI BackClick");
            p.PlayTo(14);
            Assert.True(0 < Candidates());
            // OneRefuse clears the new applicants without hiring anyone.
            p.Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI/one/btn2 OneRefuse", Ok0);
            Assert.Equal(0, Candidates());
            Assert.Equal(count - 1, G.GetTotalPeoPleCount());
        }
    }

    // 只招设定的部门(另有约1/6的人投客房部); 一个部门都不设就没有应聘者
    [Fact]
    public void RecruitmentKeepsToTheSetDepartments()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            string deps = "Game/zhaoPingUI/zhaoPinSetNode/plane/deplist/";
            // Settings: all departments off, then only dep_1 (finance) on.
            p.Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI ZhaoPinSetClick", "click " + deps + "all ToggleAllClick_set",
                "click " + deps + "dep_1 ToggleClick_set", "click Game/zhaoPingUI CloseZhaoPinSetClick");
            for (DepType t = DepType.DepType_xingzheng; t <= DepType.DepType_baoan; t++)
            {
                Assert.Equal(t == DepType.DepType_caiwu, G.ZhaoPinManager.IsSetDep(t));
            }
            Assert.Contains("deplist/dep_1 [on]", p.Run("click Game/zhaoPingUI ZhaoPinSetClick"));

            p.Run("click Game/zhaoPingUI CloseZhaoPinSetClick", "click Game/zhaoPingUI BackClick");
            RecruitTo(p, 22, false);
            List<CellDataInfo> list;
            G.GetZhaoPingList(out list);
            Assert.True(3 <= list.Count);
            Assert.Contains(list, c => ((PeopleInfo)c).DepType == DepType.DepType_caiwu);
            // Headhunted applicants come from finance or guest rooms only.
            Assert.All(list, c => Assert.Contains(((PeopleInfo)c).DepType, new DepType[] { DepType.DepType_caiwu, DepType.DepType_kefang }));

            // Refuses everyone and turns dep_1 off, so no department is set. Playing on to day 31
            // then brings no applicants.
            p.Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI/one/btn2 OneRefuse", Ok0, "click Game/zhaoPingUI ZhaoPinSetClick",
                "click " + deps + "dep_1 ToggleClick_set", "click Game/zhaoPingUI CloseZhaoPinSetClick", "click Game/zhaoPingUI BackClick");
            p.PlayTo(31);
            Assert.Equal(0, Candidates());
        }
    }

    // 猎头费 = 工资 * 300%, 录用时收; 钱不够时录用一个或全部都被拒绝, 简历留着
    [Fact]
    public void HeadhunterFeeIsChargedOnHiringAndNeedsTheMoney()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            RecruitTo(p, 17, false);
            // The headhunter cost reads 300, matching the fee of three times the wage.
            Assert.Equal(300, G.GetZhaoPinInfo(ZhaoPingType.ZhaoPingType_lietou).GetCost());
            int count = Candidates();
            Assert.True(3 <= count);
            p.Run("click Game/funcUI ZhaoPingClick", Tap("zhaoPingUI", 0, string.Empty, 0));
            PeopleInfo first = Shown(p, ZpList)[0];
            // The single-hire fee is BaseWages × 3.
            int fee = first.BaseWages * 3;
            Assert.Equal(string.Format(LgManager.GetLgById(70), first.GetName(), LgManager.GetDepartmentName(first.DepType), LgManager.GetMoneyStr(fee)), Text(p, Des));
            long money = G.HotelMoney;
            p.Run(Ok0);
            Assert.Equal(money - fee, G.HotelMoney);
            Assert.Equal(1, G.GetTotalPeoPleCount());

            int all = 0;
            foreach (PeopleInfo c in Shown(p, ZpList))
            {
                // The one-click total is summed from GetWages × 3 of the cells still shown.
                all += c.GetWages() * 3;
            }
            Assert.True(G.DeductMoney(G.HotelMoney - 100));
            Refused(p, Tap("zhaoPingUI", 0, string.Empty, 0), Ok0);
            p.Run(Close, "click Game/zhaoPingUI/one/btn1 OneZhaoPing");
            // The one-click dialog names count - 1 applicants and that total. When refused, it
            // keeps every CV and the 100 left.
            Assert.Equal(string.Format(LgManager.GetLgById(219), count - 1, LgManager.GetMoneyStr(all)), Text(p, Des));
            Refused(p, Ok0);
            Assert.Equal(count - 1, Candidates());
            Assert.Equal(1, G.GetTotalPeoPleCount());
            Assert.Equal(100, G.HotelMoney);
        }
    }

    // 过期的简历不能录用(提示后删掉); 一键录用跳过过期的
    [Fact]
    public void ExpiredCVsCannotBeHired()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // Runs to day 50 without hiring, so some CVs have expired.
            RecruitTo(p, 50, false);
            p.Run("click Game/funcUI ZhaoPingClick");
            List<PeopleInfo> shown = Shown(p, ZpList);
            int expired = shown.FindIndex(c => c.IsOutTime());
            Assert.True(0 <= expired);
            long money = G.HotelMoney;
            // Trying to hire an expired CV shows the expiry title and text. Ok0 then deletes it
            // without hiring anyone or taking money.
            p.Run(Tap("zhaoPingUI", expired, string.Empty, 0), Ok0);
            Assert.Equal(LgManager.GetLgById(68), Text(p, "Game/popBox/plane/title"));
            Assert.Equal(LgManager.GetLgById(67), Text(p, Des));
            p.Run(Ok0);
            Assert.Equal(0, G.GetTotalPeoPleCount());
            Assert.Equal(money, G.HotelMoney);
            Assert.Equal(shown.Count - 1, Candidates());

            shown.RemoveAt(expired);
            // At least one fresh and one expired CV must remain for the one-click check.
            int fresh = shown.FindAll(c => !c.IsOutTime()).Count;
            Assert.True(0 < fresh && fresh < shown.Count);
            // One-click hiring takes only the fresh CVs and still empties the list.
            p.Run("click Game/zhaoPingUI/one/btn1 OneZhaoPing", Ok0);
            Assert.Equal(fresh, G.GetTotalPeoPleCount());
            Assert.Equal(0, Candidates());
        }
    }

    // 三星级起招聘可选几个月: 时间和花费按月数; 钱不够不开始
    [Fact]
    public void ChannelsRunForTheChosenMonthsAtTheirCost()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // Two level-ups reach three stars, where channels offer a month count.
            G.HotelUpLvl();
            G.HotelUpLvl();
            ZhaoPinInfo xuexiao = G.GetZhaoPinInfo(ZhaoPingType.ZhaoPingType_xuexiao);
            int cost = xuexiao.GetCost();
            // Two add clicks make 3 months: 90 days at three times the monthly cost.
            p.Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI/Panel/btn2 ZhaoPinFunClick 1",
                "click Game/popBox/plane/num/add NumClickEvent 1", "click Game/popBox/plane/num/add NumClickEvent 1");
            Assert.Equal(string.Format(LgManager.GetLgById(56), xuexiao.GetName(), 90, LgManager.GetMoneyStr(3 * cost)), Text(p, Des));
            p.Run(Ok0);
            Assert.Equal(90, xuexiao.Time);
            Assert.Equal(1000000 - 3 * cost, G.HotelMoney);

            ZhaoPinInfo shehui = G.GetZhaoPinInfo(ZhaoPingType.ZhaoPingType_shehui);
            // Leaves exactly one less than the social channel's cost, so it is refused and nothing
            // is charged.
            Assert.True(G.DeductMoney(G.HotelMoney - shehui.GetCost() + 1));
            Refused(p, "click Game/zhaoPingUI/Panel/btn1 ZhaoPinFunClick 0", Ok0);
            Assert.Equal(0, shehui.Time);
            Assert.Equal(shehui.GetCost() - 1, G.HotelMoney);
        }
    }

    // 存档: 空位直接存, 覆盖要确认(关掉就不覆盖); 重开后从主菜单读取, 空位读不了, 领过的奖励不再来; 删除要确认, 空位没有可删的
    [Fact]
    public void SaveOverwriteLoadFromTheMainMenuAndDelete()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // 第2天的预订奖励: 看广告领了, 马上存到1号位(领完的事件还在列表里)
            p.Run("click Game/funcUI/ui/content/run RunClick");
            // Runs frame by frame until the day-2 booking reward box appears, with a cap of 100
            // frames.
            for (int i = 0; !Game.Instance.PopBox.IsShowIng(); i++)
            {
                Assert.True(i < 100);
                p.Run("frames 1");
            }
            // Ok0 claims the reward through the ad, and the empty slot 1 is saved without
            // confirmation.
            p.Run(Ok0, "click Game/funcUI SaveFileClick", Tap("savefileUI", 1, string.Empty, 0), "click Game/savefileUI BackClick");
            // The reward text is formatted with an empty argument and matched as a prefix.
            string reward = string.Format(LgManager.GetLgById(208), string.Empty);
            Assert.Contains(G.GetReportStr(), s => s.StartsWith(reward));
            p.PlayTo(3);
            string slot2 = "Game/savefileUI/Scroll View/content/2/text2";
            // Saving into empty slot 2 needs no confirmation.
            p.Run("click Game/funcUI SaveFileClick", Tap("savefileUI", 2, string.Empty, 0));
            Assert.False(Game.Instance.PopBox.IsShowIng());
            Assert.StartsWith(string.Format(LgManager.GetLgById(7), 1, 1, 3, 3), Text(p, slot2));
            p.Run("click Game/savefileUI BackClick");
            p.PlayTo(6);

            // Slot 2 is now taken, so overwriting asks first. Closing the box keeps the day-3
            // save, and Ok0 replaces it with day 6.
            p.Run("click Game/funcUI SaveFileClick", Tap("savefileUI", 2, string.Empty, 0));
            Assert.Equal(string.Format(LgManager.GetLgById(110), 2), Text(p, Des));
            p.Run(Close);
            Assert.StartsWith(string.Format(LgManager.GetLgById(7), 1, 1, 3, 3), Text(p, slot2));
            p.Run(Tap("savefileUI", 2, string.Empty, 0), Ok0);
            Assert.StartsWith(string.Format(LgManager.GetLgById(7), 1, 1, 6, 6), Text(p, slot2));
            long money = G.HotelMoney;

            p.Session.Start();
            Assert.True(On(p, "Game/mainUI"));
            // Loading empty slot 3 opens no box and stays on the slot list.
            p.Run("click MainUI Load", Tap("savefileUI", 3, string.Empty, 0));
            Assert.False(Game.Instance.PopBox.IsShowIng());
            Assert.True(On(p, "Game/savefileUI"));
            // Loading slot 2 asks for confirmation, then restores day 6 with its money and returns
            // to the game screen.
            p.Run(Tap("savefileUI", 2, string.Empty, 0));
            Assert.Equal(string.Format(LgManager.GetLgById(109), 2), Text(p, Des));
            p.Run(Ok0);
            Assert.Equal(6, G.Day);
            Assert.Equal(money, G.HotelMoney);
            Assert.True(On(p, "Game/funcUI") && !On(p, "Game/savefileUI"));
            // 读回1号位, 过一天: 领过的预订奖励不再来
            p.Run("click Game/funcUI FetchFileClick", Tap("savefileUI", 1, string.Empty, 0), Ok0);
            Assert.Equal(2, G.Day);
            p.PlayTo(4);
            Assert.Single(G.GetReportStr(), s => s.StartsWith(reward));

            // Deleting empty slot 3 opens no box. Deleting slot 2 asks first, then empties its
            // header and blanks its text.
            p.Run("click Game/funcUI SaveFileClick", Tap("savefileUI", 3, "del", 1));
            Assert.False(Game.Instance.PopBox.IsShowIng());
            p.Run(Tap("savefileUI", 2, "del", 1));
            Assert.Equal(string.Format(LgManager.GetLgById(114), 2), Text(p, Des));
            p.Run(Ok0);
            FileInfo slot = new FileInfo();
            slot.Index = 2;
            G.OpenFileHeader(slot);
            Assert.True(slot.IsNull);
            Assert.Equal(string.Empty, Text(p, "Game/savefileUI/Scroll View/content/2/text1"));
        }
    }
}
