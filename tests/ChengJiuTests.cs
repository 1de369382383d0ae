/*
 * Drives the achievement list, its claim button and the ad cooldown through the shared Game
 * instance. It uses both scripted clicks on UI paths and direct calls on ChengJiuManager.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// 成就, 看广告的冷却, 去广告
public class ChengJiuTests
{
    static ChengJiuManager CJ { get { return Game.GameDataManager.ChengJiuM; } }

    /// <summary>
    /// Fills a CellDataInfo list the way the UI receives it, then casts it back; finished is the
    /// completed count.
    /// </summary>
    static List<ChengJiuInfo> List(out int finished)
    {
        List<CellDataInfo> list = new List<CellDataInfo>();
        finished = CJ.GetChengJiuList(list);
        return list.Cast<ChengJiuInfo>().ToList();
    }

    // 破产三次完成"屡败屡战"; 在成就界面领奖, 资金只加一次; 成就在重开游戏后还在
    [Fact]
    public void BankruptciesFinishAchievementAndClaimPaysOnce()
    {
        using (Play p = new Play())
        {
            // Each round opens the bankruptcy screen and clicks through it, adding one toward that
            // achievement's target of 3.
            for (int i = 0; i < 3; i++)
            {
                Game.Instance.PoChanUI.Show();
                p.Run("click Game/pochanUI PoChangClick");
            }
            // Starts a named game through the input box so the claim has a hotel to pay into.
            p.Run("click MainUI Begin", "type Game/inputUI/plane/inputNode/InputField 名字",
                "click Game/inputUI/plane/btnlist/0 BtnClickEvent 0");
            long money = Game.GameDataManager.HotelMoney;
            string screen = p.Run("click Game/funcUI/down/fun3 ClickFunc 3");
            // Row 4 is ChengJiu_pochan's list position; the header shows 1 finished out of 8
            // entries.
            Assert.Contains("Game/chengjiuUI/list/content/4/name: 屡败屡战", screen);
            Assert.True(p.Session.Resolve("Game/chengjiuUI/list/content/4/get").activeSelf);
            Assert.Matches("Game/chengjiuUI/num: .*1/8", screen);
            p.Run("click \"Game/chengjiuUI/list/content/4\" ClickEvent 0");
            Assert.Equal(money + 100000, Game.GameDataManager.HotelMoney);
            Assert.False(p.Session.Resolve("Game/chengjiuUI/list/content/4/get").activeSelf);
            // A second click pays nothing because the reward is already marked as claimed.
            p.Run("click \"Game/chengjiuUI/list/content/4\" ClickEvent 0");
            Assert.Equal(money + 100000, Game.GameDataManager.HotelMoney);

            // Restarting reloads from chengjiu.xml, so the finished and claimed state must come
            // back.
            p.Session.Start();
            int finished;
            ChengJiuInfo info = List(out finished)[4];
            Assert.True(info.IsFinish && info.IsGet);
            Assert.Equal(1, finished);
        }
    }

    // 计数到目标才完成; 校招两种录用记在同一个成就; 经营天数记最长的一次
    [Fact]
    public void CountersFinishAtTheirTarget()
    {
        using (Play p = new Play())
        {
            RewardInfo reward = new RewardInfo();
            CJ.AddXiaoZhaoYGCount2(19);
            int finished;
            // 19 of 20 is not finished; the single-hire call adds to the same counter and
            // completes it.
            Assert.False(List(out finished)[1].IsFinish);
            CJ.AddXiaoZhaoYGCount();
            Assert.True(List(out finished)[1].IsFinish);
            CJ.DailySettlement(200);
            CJ.DailySettlement(3);
            Assert.Equal(200, List(out finished)[7].GetCurValue(ref reward));
            CJ.DailySettlement(400);
            // 400 days is capped at the 360 target; finished now counts this one and the hiring
            // one.
            Assert.Equal(360, List(out finished)[7].GetCurValue(ref reward));
            Assert.Equal(2, finished);
        }
    }

    // 看广告后冷却 30 秒: 冷却中拒绝并提示, 过后可再看
    [Fact]
    public void AdCoolDownRefusesThenFrees()
    {
        using (Play p = new Play())
        {
            Assert.True(CJ.IsCanPlayADs(true));
            CJ.AddPlayAdsCD();
            Assert.False(CJ.IsCanPlayADs(false));
            // 1400 frames do not use up the 30 seconds; after one more frame, the tip shows the
            // remainder rounded up.
            p.Run("frames 1400");
            Assert.False(CJ.IsCanPlayADs(true));
            string screen = p.Run("frames 1");
            Assert.Contains("Game/logTextUI/des: 广告冷却中，请2秒后再试", screen);
            p.Run("frames 100");
            Assert.True(CJ.IsCanPlayADs(true));
        }
    }
}
