/*
 * xUnit tests that drive the hotel game through a Play harness: each test opens a Play in a using
 * block, sends text commands (clicks, frame steps) through Run, and checks the returned screen
 * dump together with live game state, save slot 0 and stored settings. The helpers read top-level
 * panels from a dump, test whether an object is active, run days forward until the month-end box
 * appears, and read the day held in save slot 0. Assertions read static Game state directly, so
 * within a test they depend on the exact order of the commands that came before.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 开始, 新游戏, 日子, 月底, 报告, 破产, 提示信息, 音乐和设置 (issue 7: 1 2 3 4 10 17 19 20)
public class JobsStartDaysTests
{
    /// <summary>
    /// Re-read on every access, so it follows whatever GameDataManager Game holds after a restart
    /// or a new game.
    /// </summary>
    static GameDataManager G { get { return Game.GameDataManager; } }

    // 屏幕上显示的游戏界面 ("Game/x [SomeUI]" 行)
    static List<string> Panels(string screen)
    {
        // Only whole lines of the form "Game/name [Type]" count, with Multiline making ^ and $
        // work per line and \r? allowing CRLF dumps; "Game/funcUI [FuncUI]" gives "funcUI", while
        // child paths such as "Game/funcUI/top ..." fail because \w+ stops at the slash.
        return Regex.Matches(screen, @"^Game/(\w+) \[\w+\]\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();
    }

    static bool Shown(Play p, string path)
    {
        // activeInHierarchy is false when the object or any parent is inactive, so a button inside
        // a hidden box counts as not shown.
        return p.Session.Resolve(path).activeInHierarchy;
    }

    // 运营到月底结算框出现, 其他弹框照常回答
    static void ToPayOff(Play p)
    {
        // The condition is checked before each frame, so if the box is already up no frame runs.
        for (int i = 0; !Game.Instance.PayOffbox.IsShowIng(); i++)
        {
            // Caps the wait at 2000 one-frame steps, and on failure the message carries the
            // current screen dump.
            Assert.True(i < 2000, "no month-end\n" + p.Session.Screen());
            p.Run("frames 1");
            // Pop-ups are answered each frame so that they don't leave the days stalled.
            p.AnswerPopBox();
            // The box check stops the loop from clicking run once the settlement box is up.
            if (Game.TurnBased.IsPause && !Game.Instance.PayOffbox.IsShowIng())
            {
                p.Run("click Game/funcUI/ui/content/run RunClick");
            }
        }
    }

    // 0号(自动)存档的天数, 没有存档为-1
    static int SlotZeroDay()
    {
        FileInfo info = new FileInfo();
        info.Index = 0;
        G.OpenFileHeader(info);
        // Index 0 selects the automatic slot, and OpenFileHeader fills in the header; IsNull maps
        // an empty slot to -1.
        return info.IsNull ? -1 : info.day;
    }

    // 1. 开始: 只有主菜单
    [Fact]
    public void StartOpensOnTheMainMenuAlone()
    {
        using (Play p = new Play())
        {
            string screen = p.Run("frames 1");
            Assert.Equal(new string[] { "mainUI" }, Panels(screen));
            Assert.Equal(GameState.GameState_mainUI, Game.Instance.GetGameState());
            Assert.False(Game.Instance.IsEnterGame);
        }
    }

    // 2. 新游戏: 按钮参数不是数字时主机只报错, 空名字不接受, 随机取名, 引号尖括号&换成？, 确定后进入酒店界面, 报告以开业开头
    [Fact]
    public void NewGameWantsANameThenOpensTheHotelWithItsOpeningReported()
    {
        using (Play p = new Play())
        {
            // Button 1 of the name dialog is clicked here, and afterwards only mainUI is listed,
            // so no game is started.
            p.Run("click MainUI Begin", "click Game/inputUI/plane/btnlist/1 BtnClickEvent 1");
            Assert.Equal(new string[] { "mainUI" }, Panels(p.Session.Screen()));
            p.Run("click MainUI Begin");
            // The raw Session output is checked: "x" does not parse as Int32, and the host reports
            // that as a "!" line instead of calling the handler.
            Assert.Contains("\n! not a Int32 argument for BtnClickEvent: x\n", p.Session.Run("click Game/inputUI/plane/btnlist/0 BtnClickEvent x"));
            // Confirming with the field still empty keeps inputUI open and does not reach funcUI.
            string screen = p.Run("click Game/inputUI/plane/btnlist/0 BtnClickEvent 0");
            Assert.Contains("inputUI", Panels(screen));
            Assert.DoesNotContain("funcUI", Panels(screen));
            Assert.Matches(@"InputField \[input\]: \S+", p.Run("click Game/inputUI RandomName"));

            // The name mixes a quote, angle brackets and an ampersand with a trailing word; each
            // of the four symbols becomes ？ and the trailing word is masked as **, giving the
            // value checked below.
            p.Session.Type("Game/inputUI/plane/inputNode/InputField", "云\"海<湾>&赌博");
            screen = p.Run("click Game/inputUI/plane/btnlist/0 BtnClickEvent 0");
            Assert.Equal("云？海？湾？？**", G.HotleName);
            Assert.Equal(new string[] { "funcUI" }, Panels(screen));
            // Starting state: day 1 is a Monday, funds are 1,000,000, one star, reputation 100 of
            // 110.
            Assert.Contains("Game/funcUI/top/time: 第1年1月1日 第1天", screen);
            Assert.Contains("Game/funcUI/top/week: 星期一", screen);
            Assert.Contains("Game/funcUI/top/hotel: 云？海？湾？？**酒店", screen);
            Assert.Contains("Game/funcUI/top/totalMoney: 资金：¥1,000,000  (100万)", screen);
            Assert.Contains("Game/funcUI/top/level: 星级：一星级", screen);
            Assert.Contains("Game/funcUI/top/shengwang: 声望：100 / 110", screen);
            // A new game starts paused until run is clicked.
            Assert.True(Game.TurnBased.IsPause);

            screen = p.Run("click Game/funcUI ReportClick");
            Assert.Contains("Game/reportUI/list0/content/celltextPrefab(Clone): 云？海？湾？？**酒店开业了！", screen);
            Assert.Equal(new string[] { "云？海？湾？？**酒店开业了！" }, G.GetReportStr());
        }
    }

    // 3. 日子: 运营/暂停, 倍速, 日期和折线图跟着走, 每月1日存到0号存档
    [Fact]
    public void RunPausesAndSpeedsTheDaysAndTheFirstOfEachMonthIsSaved()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // 一星级最多2倍速; 1倍速一天约20帧, 2倍速约10帧
            Assert.Contains("sudu/Text: 1.5倍速", p.Run("click Game/funcUI/ui/content/sudu SuDuClick"));
            Assert.Contains("sudu/Text: 2倍速", p.Run("click Game/funcUI/ui/content/sudu SuDuClick"));
            Assert.Contains("run/Text: 暂停运营", p.Run("click Game/funcUI/ui/content/run RunClick"));
            // At 2x a day takes about 10 frames, so after 8 frames it is still day 1 and after 14
            // it is day 2.
            p.Run("frames 8");
            Assert.Equal(1, G.Day);
            string screen = p.Run("frames 6");
            Assert.Contains("Game/funcUI/top/time: 第1年1月2日 第2天", screen);
            Assert.Contains("Game/funcUI/top/week: 星期二", screen);
            Assert.DoesNotContain("top/pause", screen);
            // The slot still holds day 1 because only the first of a month is saved.
            Assert.Equal(1, SlotZeroDay());

            // Pausing and then stepping 100 frames leaves the day at 2.
            screen = p.Run("click Game/funcUI/ui/content/run RunClick", "frames 100");
            Assert.Equal(2, G.Day);
            Assert.Contains("run/Text: 开始运营", screen);
            Assert.Matches("Game/funcUI/top/pause: 暂停中", screen);
            // At one star, the click after 2x wraps back to 1x.
            Assert.Contains("sudu/Text: 1倍速", p.Run("click Game/funcUI/ui/content/sudu SuDuClick"));
            // Two upgrades give three stars; three clicks from 1x then reach 2.5x, and the next
            // click wraps to 1x, so the cap rises with the level.
            G.HotelUpLvl();
            G.HotelUpLvl();
            for (int i = 0; i < 3; i++)
            {
                p.Run("click Game/funcUI/ui/content/sudu SuDuClick");
            }
            Assert.Equal(2.5f, Game.TurnBased.Speed);
            p.Run("click Game/funcUI/ui/content/sudu SuDuClick");
            Assert.Equal(1f, Game.TurnBased.Speed);

            // Day 30 is still January, so the slot keeps day 1.
            p.PlayTo(30);
            Assert.Equal(1, SlotZeroDay());
            // Months have 30 days, so day 31 is 2月1日 and is saved to slot 0.
            p.PlayTo(31);
            // 资金折线图: 每日结算时刷新(当天的点在下一次结算时画上)
            List<CellDataInfo> charts;
            G.GetLineChatList(out charts);
            List<Vector2> shown = ((LineChat)p.Session.Resolve("Game/funcUI/Scroll View/content/0/linechat").Components.First(c => c is LineChat)).Points;
            // The chart lags the data: on day 31 it shows the first 29 stored values, since a
            // day's point is drawn at the next settlement.
            Assert.Equal(29, shown.Count);
            Assert.Equal(((LineChatinfo)charts[0]).vec.Take(29), shown);
            Assert.Contains("Game/funcUI/top/time: 第1年2月1日 第31天", p.Session.Screen());
            Assert.Equal(31, SlotZeroDay());
        }
    }

    // 4. 月底: "查看"打开月结算列表, 看广告拿赞助, 钱不够时出现破产按钮
    [Fact]
    public void MonthEndListsTheMonthSponsorPaysByAdAndTooLittleMoneyOffersBankruptcy()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            p.Run("click Game/funcUI/ui/content/run RunClick");
            // PlayTo(59) followed by ToPayOff ends on day 60, the last day of February (2月30日).
            p.PlayTo(59);
            ToPayOff(p);
            Assert.Equal(60, G.Day);
            // Button 0 opens the monthly list; row 0 is a department, row 7 a room type and row 11
            // the tax line.
            string screen = p.Run("click Game/payoffbox/plane/btnlist/0 BtnClickEvent 0");
            Assert.Contains("Game/monthSettleUI/Scroll View/content/0/text1: 部门：行政部 | 等级：1", screen);
            Assert.Contains("Game/monthSettleUI/Scroll View/content/7/text1: 房型：标准间 | 等级：1", screen);
            Assert.Contains("Game/monthSettleUI/Scroll View/content/11/text1: #月利润超过¥1,000,000的部分按20%缴税 | #税收：¥0", screen);
            p.Run("click Game/monthSettleUI BackClick");

            // 二月是双月: 一星级有赞助
            long money = G.HotelMoney;
            int shengwang = G.HotelShengWang;
            screen = p.Run("click Game/payoffbox/plane/btnlist/2 BtnClickEvent 2");
            Assert.Contains("[ads] played", p.Session.Printed);
            long got = G.HotelMoney - money;
            // Bounds worked for 1,000,000 funds: lower max(50000, 66666) = 66666 and upper
            // max(100000, 100000) = 100000.
            Assert.InRange(got, System.Math.Max(50000, money / 15), System.Math.Max(100000, money / 10));
            // The report line is built from text 213 with the money gained and the reputation
            // gained.
            Assert.Contains(string.Format(LgManager.GetLgById(213), LgManager.GetMoneyStr(got), G.HotelShengWang - shengwang), G.GetReportStr());
            // The sponsor button hides once it has been used.
            Assert.False(Shown(p, "Game/payoffbox/plane/btnlist/2"));
            Assert.Contains("Game/payoffbox/plane/money: 资金：" + LgManager.GetMoneyStr(G.HotelMoney), screen);

            // Leaves exactly 100 in funds.
            G.DeductMoney(G.HotelMoney - 100);
            // Settling with too little money leaves funds at 100, keeps the box open, shows the
            // bankruptcy button and logs "资金不足".
            screen = p.Run("click Game/payoffbox/plane/btnlist/1 BtnClickEvent 1");
            Assert.Equal(100, G.HotelMoney);
            Assert.True(Game.Instance.PayOffbox.IsShowIng());
            Assert.Contains("Game/payoffbox/plane/pochan [button]", screen);
            Assert.Contains("Game/logTextUI/des: 资金不足", screen);
            Assert.Contains("Game/pochanUI/plane/des: 测试酒店于第1年2月30日宣告破产。", p.Run("click Game/payoffbox/plane/pochan PoChanClick"));
            // Closing the bankruptcy dialog returns to the payoff box, which is still showing.
            p.Run("click Game/pochanUI CloseClick");
            Assert.True(Game.Instance.PayOffbox.IsShowIng());
        }
    }

    // 税: 本月结余超过100万的部分收20%, 计入应付, 月结算列表上也有
    [Fact]
    public void TaxIsAFifthOfTheBalanceOverAMillion()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            RoomInfo room = G.GetRoomInfo(RoomType.RoomType_biaozhunjian);
            foreach (long income in new long[] { 1000000, 3500000 })
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // The room's income is set by rewriting the income attribute in its saved XML and
                // opening it again, without playing out a month.
                doc.LoadXml(Regex.Replace(room.Save(), "income=\"\\d+\"", "income=\"" + income + "\""));
                room.Open(doc.DocumentElement);
                // A PayoffEvent for the current day brings up the settlement box directly.
                new PayoffEvent(G.Day).Update(G.Day);
                // Tax is 20% of the part over 1,000,000: at 3,500,000 that is 2,500,000 × 0.2 =
                // 500,000, and at exactly 1,000,000 it is 0.
                string tax = income == 1000000 ? "¥0" : "¥500,000";
                string screen = p.Session.Screen();
                Assert.Contains("Game/payoffbox/plane/list/5/value: " + tax, screen);
                Assert.Contains("Game/payoffbox/plane/list/6/value: " + LgManager.GetMoneyStr(income), screen);
                Assert.Contains("Game/payoffbox/plane/list/7/value: " + tax, screen);
                Assert.Contains("#税收：" + tax, p.Run("click Game/payoffbox/plane/btnlist/0 BtnClickEvent 0"));
                p.Run("click Game/monthSettleUI BackClick");
            }
            // Settling the second box pays the 500,000 tax from the starting 1,000,000 and closes
            // the box.
            p.Run("click Game/payoffbox/plane/btnlist/1 BtnClickEvent 1");
            Assert.Equal(500000, G.HotelMoney);
            Assert.False(Game.Instance.PayOffbox.IsShowIng());
        }
    }

    // 赞助: 一星级双月, 二星级每3个月, 三星级每4个月, 四星级及以上每5个月
    [Fact]
    public void SponsorComesEveryOtherMonthAtOneStarAndMoreRarelyHigher()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // Expected sponsor months for levels 1 to 4: every 2nd, 3rd, 4th and 5th month within
            // the first six.
            int[][] months = new int[][] { new int[] { 2, 4, 6 }, new int[] { 3, 6 }, new int[] { 4 }, new int[] { 5 } };
            for (int lvl = 1; lvl <= 4; lvl++)
            {
                Assert.Equal(lvl, G.HotelLvl);
                for (int month = 1; month <= 6; month++)
                {
                    // Day month × 30 is the last day of that month.
                    new PayoffEvent(month * 30).Update(month * 30);
                    // The sponsor button must show exactly in the listed months, and a failure
                    // names the level and month.
                    Assert.True(months[lvl - 1].Contains(month) == Shown(p, "Game/payoffbox/plane/btnlist/2"), lvl + " " + month);
                }
                G.HotelUpLvl();
            }
        }
    }

    // 10. 报告: 按日期记下发生的事; 看报告时暂停, 返回后照旧运营或暂停
    [Fact]
    public void ReportListsWhatHappenedUnderItsDates()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // The headhunter search gives the first days reportable events.
            p.StartHeadhunter();
            p.Run("click Game/funcUI/ui/content/run RunClick");
            p.PlayTo(12);
            List<string> report = G.GetReportStr();
            // The opening line comes first, and each day's entries sit under a date header.
            Assert.Equal("测试酒店开业了！", report[0]);
            Assert.Equal("第1年1月1日 第1天", report[1]);
            Assert.Contains("第1年1月2日 第2天", report);

            string screen = p.Run("click Game/funcUI ReportClick");
            Assert.True(Game.TurnBased.IsPause);
            // Repeated cell names may carry a "#n" suffix, and multi-line entries appear in the
            // dump with their lines joined by " | ".
            List<string> cells = Regex.Matches(screen, @"^Game/reportUI/list0/content/celltextPrefab\(Clone\)(?:#\d+)?: (.*?)\r?$", RegexOptions.Multiline)
                .Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(report.Select(s => s.Replace("\n", " | ")), cells);
            p.Run("click Game/reportUI BackClick");
            // Leaving the report resumes running, because the game was running before the report
            // was opened.
            Assert.False(Game.TurnBased.IsPause);

            // When paused before opening the report, the game stays paused after leaving it.
            p.Run("click Game/funcUI/ui/content/run RunClick", "click Game/funcUI ReportClick", "click Game/reportUI BackClick");
            Assert.True(Game.TurnBased.IsPause);
        }
    }

    // 17. 破产: 申请破产回到主菜单; 下一局从头开始
    [Fact]
    public void DeclaringBankruptcyReturnsToTheMainMenu()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            p.Run("click Game/funcUI/ui/content/run RunClick");
            p.PlayTo(3);
            p.Run("click Game/funcUI/ui/content/run RunClick");
            // All funds are removed so that the forced settlement below cannot be paid.
            G.DeductMoney(G.HotelMoney);
            new PayoffEvent(G.Day).Update(G.Day);
            p.Run("click Game/payoffbox/plane/btnlist/1 BtnClickEvent 1", "click Game/payoffbox/plane/pochan PoChanClick");
            string screen = p.Run("click Game/pochanUI/plane/btnlist/0 PoChangClick");
            // Sorting makes the check independent of panel order; only the log and the main menu
            // remain.
            Assert.Equal(new string[] { "logTextUI", "mainUI" }, Panels(screen).OrderBy(x => x));
            Assert.True(Game.TurnBased.IsPause);
            Assert.False(Game.Instance.IsEnterGame);

            // A second game starts with a fresh report and 1,000,000 in funds.
            p.NewGame("新店");
            Assert.Equal(new string[] { "新店酒店开业了！" }, G.GetReportStr());
            Assert.Equal(1000000, G.HotelMoney);
        }
    }

    // 19. 提示信息: 2.5秒后自己消失, 新消息重新计时, 错误为红色; 帮助说明
    [Fact]
    public void MessagesHideAfterTheirTimeAndHelpTextsShow()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            p.Run("click Game/funcUI ZhaoPingClick", "click Game/zhaoPingUI ZhaoPinFunClick 2");
            string screen = p.Run("click Game/popBox/plane/btnlist/0 BtnClickEvent 0");
            Assert.Contains("Game/logTextUI/des: 开始猎头招聘", screen);
            Text des = (Text)p.Session.Resolve("Game/logTextUI/des").Components.First(c => c is Text);
            // Ordinary messages use the biaotibai colour.
            Assert.Equal(GlobaleData.GetUIColor(UIColor.biaotibai), des.color);
            // The message is still visible after 120 frames and gone by 130, about 2.5 seconds.
            p.Run("frames 120");
            Assert.True(Shown(p, "Game/logTextUI"));
            p.Run("frames 10");
            Assert.False(Shown(p, "Game/logTextUI"));

            // Error messages switch the text to the hongse1 colour.
            Game.Instance.LogTextUI.Show("一", LogType.LogType_error);
            Assert.Equal(GlobaleData.GetUIColor(UIColor.hongse1), des.color);
            p.Run("frames 100");
            // A new message restarts the timer: it is still shown 200 frames after the first
            // message and gone 30 frames later.
            Game.Instance.LogTextUI.Show("二", LogType.LogType_good);
            p.Run("frames 100");
            Assert.Contains("Game/logTextUI/des: 二", p.Session.Screen());
            p.Run("frames 30");
            Assert.False(Shown(p, "Game/logTextUI"));

            screen = p.Run("click Game/zhaoPingUI HelpClick");
            Assert.Contains("Game/tipsUI/plane/title: 提示", screen);
            Assert.Contains("Game/tipsUI/plane/context: 每个招聘渠道最多保留15份简历", screen);
            p.Run("click Game/tipsUI CloseClick");
            Assert.False(Shown(p, "Game/tipsUI"));
        }
    }

    static List<AudioSource> Sources()
    {
        // Positions matter to the test below: index 0 plays click effects and index 2 the
        // background music.
        return MusicManager.Instance.gameObject.Components.OfType<AudioSource>().ToList();
    }

    // 20. 音乐: 背景音乐开始就放, 点击音效, 关掉声音全停; 开关保存在PlayerPrefs
    [Fact]
    public void SoundPlaysUntilTurnedOffAndStaysOffNextRun()
    {
        using (Play p = new Play())
        {
            AudioSource bgm = Sources()[2];
            Assert.True(bgm.isPlaying && bgm.loop);
            Assert.Equal("sound/bgm_1", bgm.clip.name);
            p.Run("click MusicManager PlayMusic SoundType_cell");
            Assert.True(Sources()[0].isPlaying);
            Assert.Equal("sound/click", Sources()[0].clip.name);

            // Calls the IsPlaySound setter with 0; after that nothing plays, even a click, and the
            // stored state reads 0.
            p.Run("click MusicManager set_IsPlaySound 0", "click MusicManager PlayMusic SoundType_cell");
            Assert.DoesNotContain(Sources(), s => s.isPlaying);
            Assert.Equal(0, GameData.GetSoundState());

            // Restarting the session reads the stored setting back, so sound stays off.
            p.Session.Start();
            Assert.False(MusicManager.Instance.IsPlaySound);
            Assert.DoesNotContain(Sources(), s => s.isPlaying);
            p.Run("click MusicManager set_IsPlaySound 1");
            // Turning sound back on starts the background music again.
            Assert.True(Sources()[2].isPlaying);
        }
    }

    // 图标: 0和1号总是解锁, 其余解锁后才有; 选中的图标和解锁都留到下次; 提示语
    [Fact]
    public void IconChoicesOutliveTheRunAndATipIsGiven()
    {
        using (Play p = new Play())
        {
            Assert.Equal(0, GameData.GetCurIconId());
            Assert.Equal(new int[] { 1, 1, 0 }, new int[] { GameData.GetBgCellIsUnLock(0), GameData.GetBgCellIsUnLock(1), GameData.GetBgCellIsUnLock(2) });
            GameData.SetCurIconId(2);
            GameData.SetBgCellIsUnLock(2, 1);
            // Icons 0 and 1 are always unlocked, so the attempt to lock icon 1 reads back as 1
            // after the restart.
            GameData.SetBgCellIsUnLock(1, 0);

            p.Session.Start();
            Assert.Equal(2, GameData.GetCurIconId());
            Assert.Equal(1, GameData.GetBgCellIsUnLock(2));
            Assert.Equal(1, GameData.GetBgCellIsUnLock(1));

            // Clearing earlier output lets Single see only the log line written by GetTips.
            p.Session.Printed.Clear();
            string tip = Tips.GetTips();
            Assert.False(string.IsNullOrEmpty(tip));
            Assert.Matches(@"^\[log\] GetTips = \d+$", p.Session.Printed.Single());
        }
    }
}
