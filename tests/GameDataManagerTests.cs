/*
 * Plays whole games through scripted UI clicks and checks the hotel state held by
 * Game.GameDataManager. It covers the first days' income and reports, save slots and reloading,
 * saving under a comma-decimal culture, slot unlocking, money deduction, the month-end payoff and
 * dated report lines. Each test builds its own Play and disposes of it at the end.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataManagerTests
{
    static GameDataManager G { get { return Game.GameDataManager; } }

    [Fact]
    public void NewGameLetsDaysPassWithRoomIncomeAndReports()
    {
        using (Play p = new Play())
        {
            // A new game starts on day 1 with 20 rooms, and check-in stays off until staff are
            // hired.
            p.NewGame();
            Assert.Equal(1, G.Day);
            Assert.Equal(20, G.GetTotalRoomCount());
            Assert.False(G.GetIsCanCheckIn());
            // Hiring through the headhunter is what later allows check-in and adds a hiring line
            // to the report.
            p.StartHeadhunter();
            p.Run("click Game/funcUI/ui/content/run RunClick");
            p.PlayToHiring(45);

            Assert.True(G.GetIsCanCheckIn());
            Assert.True(0 < G.GetRoomInfo(RoomType.RoomType_biaozhunjian).MonthIncome);
            Assert.Contains(string.Format(LgManager.GetLgById(75), LgManager.GetZhaoPingStr(ZhaoPingType.ZhaoPingType_lietou)), G.GetReportStr());
        }
    }

    [Fact]
    public void SaveToSlotChangeAndLoadBack()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            p.Run("click Game/funcUI/ui/content/run RunClick");
            p.PlayToHiring(12);
            p.Run("click Game/funcUI SaveFileClick");
            // Saving into slot 1 labels it with the hotel name followed by language entry 20.
            string screen = p.Run("click \"Game/savefileUI/Scroll View/content/1\" ClickEvent 0");
            Assert.Contains("Scroll View/content/1/text1: <size=30>测试" + LgManager.GetLgById(20), screen);
            int day = G.Day;
            long money = G.HotelMoney;
            int staff = G.GetTotalPeoPleCount();
            int reports = G.GetReportStr().Count;
            p.Run("click Game/savefileUI BackClick");

            // Renames the hotel, adds money, unlocks a room type and plays on, so every value
            // checked after loading differs from the saved one.
            G.EditHotleName("改名");
            G.AddMoney(12345);
            G.GetRoomInfo(RoomType.RoomType_dachuangfang).UnLockRoom();
            p.PlayToHiring(day + 5);
            Assert.NotEqual(day, G.Day);

            // Loading asks for confirmation in the pop box, and button 0 accepts.
            p.Run("click Game/funcUI/ui/content/run RunClick", "click Game/funcUI FetchFileClick",
                "click \"Game/savefileUI/Scroll View/content/1\" ClickEvent 0", "click Game/popBox/plane/btnlist/0 BtnClickEvent 0");
            Assert.Equal(day, G.Day);
            Assert.Equal(money, G.HotelMoney);
            Assert.Equal("测试", G.HotleName);
            Assert.Equal(staff, G.GetTotalPeoPleCount());
            Assert.Equal(reports, G.GetReportStr().Count);
            Assert.False(G.GetRoomInfo(RoomType.RoomType_dachuangfang).IsOpen);
            Assert.Equal(20, G.GetTotalRoomCount());
            // Playing on after the load checks that the restored game still advances.
            p.PlayToHiring(day + 3);
        }
    }

    // 系统用逗号作小数点时存档再读回: 各天入住率的小数不丢
    [Fact]
    public void SaveOnACommaDecimalSystemLoadsTheSameRoomRates()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            foreach (DepType dep in JobsEventsTests.BaseDeps)
            {
                JobsEventsTests.Hire(dep, 60);
            }
            p.Run("click Game/funcUI/ui/content/run RunClick");
            p.PlayTo(8);
            RoomInfo room = G.GetRoomInfo(RoomType.RoomType_biaozhunjian);
            // Occupancy for days 1 to 30; at least one value must have a fraction, or the culture
            // check would prove nothing.
            float[] rates = Enumerable.Range(1, 30).Select(room.GetUseRoomRateByDay).ToArray();
            Assert.Contains(rates, r => r != (int)r);

            // Under de-DE the decimal separator is a comma, so this round trip checks that saving
            // and loading agree on the number format.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            p.Run("click Game/funcUI/ui/content/run RunClick", "click Game/funcUI SaveFileClick",
                "click \"Game/savefileUI/Scroll View/content/1\" ClickEvent 0", "click Game/savefileUI BackClick");
            p.Run("click Game/funcUI FetchFileClick", "click \"Game/savefileUI/Scroll View/content/1\" ClickEvent 0",
                "click Game/popBox/plane/btnlist/0 BtnClickEvent 0");
            // Restored before comparing, so the assertion itself runs under the invariant culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal(rates, Enumerable.Range(1, 30).Select(G.GetRoomInfo(RoomType.RoomType_biaozhunjian).GetUseRoomRateByDay));
        }
    }

    [Fact]
    public void UnlockedSlotsOutliveTheGame()
    {
        using (Play p = new Play())
        {
            Assert.Equal(3, G.GetFileCount());
            p.NewGame();
            // Three slots are open at first; clicking the locked slot 3 with event 2 and
            // confirming raises the count to 4.
            p.Run("click Game/funcUI SaveFileClick", "click \"Game/savefileUI/Scroll View/content/3\" ClickEvent 2",
                "click Game/popBox/plane/btnlist/0 BtnClickEvent 0");
            Assert.Equal(4, G.GetFileCount());
            for (int i = 0; i < 30; i++)
            {
                // 30 more calls would pass any cap, so the count must stop at
                // GlobaleData.MaxFileCount.
                G.AddFileCount();
            }
            Assert.Equal(GlobaleData.MaxFileCount, G.GetFileCount());
            // After an engine reset and a fresh session the count is still at the cap, so it is
            // stored outside the game save.
            Engine.Reset();
            p.Session.Start();
            Assert.Equal(GlobaleData.MaxFileCount, G.GetFileCount());
        }
    }

    [Fact]
    public void DeductMoneyRefusesWhatTheHotelLacksAndDeductMoney2TakesWhatThereIs()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            long money = G.HotelMoney;
            // Asking for one more than the balance fails and takes nothing.
            Assert.False(G.DeductMoney(money + 1));
            Assert.Equal(money, G.HotelMoney);
            Assert.True(G.DeductMoney(money - 100));
            Assert.Equal(100, G.HotelMoney);
            // DeductMoney2 takes the smaller of the amount and the balance: 40 from 100 leaves 60,
            // then asking for 500 takes 60 and leaves 0.
            Assert.Equal(40, G.DeductMoney2(40));
            Assert.Equal(60, G.DeductMoney2(500));
            Assert.Equal(0, G.HotelMoney);
        }
    }

    [Fact]
    public void MonthPayOffTotalsRoomsDepartmentsAndWagesThenTheMonthStartsAfresh()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            p.StartHeadhunter();
            p.Run("click Game/funcUI/ui/content/run RunClick");
            p.PlayToHiring(30);
            // Allows up to 100 frames for the month-end box to appear.
            for (int i = 0; !Game.Instance.PayOffbox.IsShowIng(); i++)
            {
                Assert.True(i < 100);
                p.Run("frames 1");
            }
            long pay = 0;
            long income = 0;
            long wages = 0;
            // Both loops rely on the RoomType and DepType values between these bounds being
            // consecutive.
            for (RoomType type = RoomType.RoomType_zero; type <= RoomType.RoomType_zongtongfang; type++)
            {
                pay += G.GetRoomInfo(type).MonthPay;
                income += G.GetRoomInfo(type).MonthIncome;
            }
            for (DepType type = DepType.DepType_xingzheng; type <= DepType.DepType_baoan; type++)
            {
                pay += G.GetDepartInfo(type).MonthPay;
                income += G.GetDepartInfo(type).MonthIncome;
                wages += G.GetDepartInfo(type).GetMonthTotalWages();
            }
            Assert.True(0 < pay && 0 < income && 0 < wages);
            Assert.Equal(wages, G.GetDepWages());
            string screen = p.Session.Screen();
            // Row 0 shows total income and row 7 total spending including wages.
            Assert.Contains("payoffbox/plane/list/0/value: " + LgManager.GetMoneyStr(income), screen);
            Assert.Contains("payoffbox/plane/list/7/value: " + LgManager.GetMoneyStr(pay + wages), screen);

            long money = G.HotelMoney;
            // Button 1 settles the bill, and the balance drops by costs plus wages only.
            p.Run("click Game/payoffbox/plane/btnlist/1 BtnClickEvent 1");
            Assert.Equal(money - pay - wages, G.HotelMoney);
            p.PlayToHiring(31);
            long roomPay = -1;
            long roomIncome = -1;
            // Both start at -1 so values left unwritten would show; on day 31 the new month's room
            // totals must add up to zero.
            G.GetRoomPayOff(ref roomPay, ref roomIncome);
            Assert.Equal(0, roomPay + roomIncome);
        }
    }

    [Fact]
    public void ADayIsDatedOnceAndOnlyWhenSomethingIsReported()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            int count = G.GetReportStr().Count;
            // With nothing reported yet, the date call adds no line.
            G.AddTimeReport();
            Assert.Equal(count, G.GetReportStr().Count);
            G.AddReport("一");
            G.AddTimeReport();
            G.AddReport("二");
            List<string> report = G.GetReportStr();
            // One date line, formatted with 1,1,1,1, leads both entries, and the second
            // AddTimeReport adds no other.
            Assert.Equal(new string[] { string.Format(LgManager.GetLgById(7), 1, 1, 1, 1), "一", "二" }, report.GetRange(count, 3));
        }
    }
}
