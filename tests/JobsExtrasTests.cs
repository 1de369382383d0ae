/*
 * Tests for the settings panel, assets, dice, the other-games panel, the remove-ads panel and
 * hotel renaming. Each test drives the game through a Play harness with text commands: "click path
 * handler arg", "type path text" and "frames n". It then checks the screen dump that Run returns,
 * the lines collected in Session.Printed, and data read through G. Each test opens its own Play in
 * a using block, so the session is disposed when the test ends. Where a button needs a higher star
 * level, the test raises the level through G before opening the panel.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// 设置(版本, 评分, 返回主菜单, 退出, 隐藏的CDK入口), 资产, 骰子, 其他(星级奖励, 其他游戏), 去广告, 看广告改名
public class JobsExtrasTests
{
    /// <summary>
    /// Reads Game.GameDataManager on every access instead of caching it, so a test that starts a
    /// new game or loads a slot gets whatever the property returns at that moment.
    /// </summary>
    static GameDataManager G { get { return Game.GameDataManager; } }
    /// <summary>
    /// Presses button 0 of the pop box, which is the confirming choice in these dialogs: buy,
    /// return to the menu, quit, or watch the ad.
    /// </summary>
    const string Yes = "click Game/popBox/plane/btnlist/0 BtnClickEvent 0";
    /// <summary>
    /// Path prefixes for cloned asset cells. The number appended after # picks one of the
    /// same-named clones, so Car + "3" is the cell whose price comes from GetCarInfo(3).
    /// </summary>
    const string Car = "Game/zichanUI/listContent/car/Panel/zichancellPrefab(Clone)#";
    const string Beach = "Game/zichanUI/listContent/shatan/Panel/zichancellPrefab(Clone)#";

    // 资产按钮(zichanbtn)二星级才出现: 新游戏升到二星级, 加钱, 打开资产界面
    static string OpenAssets(Play p, long addMoney)
    {
        // OpenAssets returns the screen after fun5 is clicked, so callers can assert on the assets
        // panel directly. An addMoney of 0 keeps the starting funds.
        p.NewGame();
        G.HotelUpLvl();
        G.AddMoney(addMoney);
        return p.Run("click Game/funcUI/down/fun5 ClickFunc 5");
    }

    [Fact]
    public void SettingsShowVersionOpenRatingAndBackToMainSavesSlot0()
    {
        using (Play p = new Play())
        {
            // The hotel name given here is what the saved slot must show after returning to the
            // menu.
            p.NewGame("设置");
            // The odd amount makes the saved total recognisable: starting money 1,000,000 plus
            // 12,345 gives the ¥1,012,345 checked at the end.
            G.AddMoney(12345);
            string screen = p.Run("click Game/funcUI/down/fun4 ClickFunc 4");
            Assert.Contains("Game/setUI/versionText: 版本 V5.2", screen);
            // The version text is a button; clicking it only prints a store link to Printed.
            p.Run("click Game/setUI/versionText VersionCLick");
            Assert.Contains("[url] https://www.taptap.com/app/TAPTAP_APP_ID", p.Session.Printed);
            screen = p.Run("click Game/setUI/backmain BackMainClick");
            Assert.Contains("Game/popBox/plane/des: 确定返回主菜单吗？游戏将自动保存。", screen);
            // Confirming leaves the game: the main menu is shown again and both the function bar
            // and the settings panel are gone.
            screen = p.Run(Yes);
            Assert.Contains("Game/mainUI [MainUI]", screen);
            Assert.DoesNotContain("Game/funcUI [FuncUI]", screen);
            Assert.DoesNotContain("Game/setUI [SetUI]", screen);
            // The loaded slot 0 must hold the autosave written on the way back, with name and
            // money from above.
            screen = p.Run("click MainUI Load");
            Assert.Contains("content/0/text1: <size=30>设置酒店</size> | 资金：¥1,012,345", screen);
        }
    }

    // 关掉确认框什么都不做; 确认退出先存自动存档再退出
    [Fact]
    public void QuitSavesFirstAndClosedBoxesLeaveTheGame()
    {
        using (Play p = new Play())
        {
            p.NewGame("退出");
            // Both dialogs are opened and then dismissed with the close button (-1), one after the
            // other in a single batch.
            p.Run("click Game/funcUI/down/fun4 ClickFunc 4", "click Game/setUI/backmain BackMainClick", "click Game/popBox/closebtn BtnClickEvent -1",
                "click Game/setUI/exitGame EndGameClick", "click Game/popBox/closebtn BtnClickEvent -1");
            // After two dismissed boxes the game is still running and no quit has been requested.
            Assert.True(Game.Instance.IsEnterGame);
            Assert.False(Engine.QuitRequested);
            p.Run("click Game/setUI/exitGame EndGameClick", Yes);
            Assert.True(Engine.QuitRequested);

            // Restarting the session from the main menu shows that slot 0 was written before the
            // quit request.
            p.Session.Start();
            Assert.Contains("content/0/text1: <size=30>退出酒店</size>", p.Run("click MainUI Load"));
        }
    }

    // 名字输入"cdkxl"后取消, 设置界面的CDK节点出现; 任何KEY都不通过, 包括玩家自己的去广告KEY
    [Fact]
    public void CdkxlShowsTheKeyEntryWhichRefusesEveryKey()
    {
        using (Play p = new Play())
        {
            // 场景里这个节点原本是隐藏的, 替身建出来是显示的
            Game.Instance.SetUI.SetCDKISShow(false);
            // Begin opens the name input. Pressing button 1 after typing the magic name reveals
            // the key node instead of starting a game.
            string screen = p.Run("click MainUI Begin", "type Game/inputUI/plane/inputNode/InputField cdkxl",
                "click Game/inputUI/plane/btnlist/1 BtnClickEvent 1");
            Assert.True(p.Session.Resolve("Game/setUI/cdkNode").activeSelf);
            Assert.DoesNotContain("Game/inputUI [InputUI]", screen);
            Assert.False(Game.Instance.IsEnterGame);

            p.NewGame();
            screen = p.Run("click Game/funcUI/down/fun4 ClickFunc 4");
            Assert.Contains("Game/setUI/cdkText: input key", screen);
            // The player's own key is tried twice: once with a "cdk" prefix and once bare. The two
            // refusals print different texts ("---" and "error").
            string key = G.ChengJiuM.GetKeyStr();
            screen = p.Run("type Game/setUI/cdkInputfield cdk" + key, "click Game/setUI/cdkNode CDKSureClick");
            Assert.Contains("Game/setUI/cdkText: ---", screen);
            screen = p.Run("type Game/setUI/cdkInputfield " + key, "click Game/setUI/cdkNode CDKSureClick");
            Assert.Contains("Game/setUI/cdkText: error", screen);
            Assert.False(G.ChengJiuM.IsRemoveAds());
        }
    }

    [Fact]
    public void AssetsBuyCarAndBeachForReputationAndOpenTheDice()
    {
        using (Play p = new Play())
        {
            // 100,000,000 is enough for every price in the test, so no purchase is refused for
            // money.
            string screen = OpenAssets(p, 100000000);
            // Car indices run from 0 to 10 (11 cells, 0/11), which is why Car + "10" is the last
            // car.
            Assert.Contains("Game/zichanUI/listContent/car/text: 豪车：0/11", screen);
            Assert.Contains("Game/zichanUI/listContent/shatan/text: 私人沙滩：0/10", screen);
            Assert.Contains(Car + "10/Text: 苍穹概念车", screen);
            // Money, reputation and both prices are captured before buying, so the checks below
            // follow the data tables instead of fixed numbers.
            long money = G.HotelMoney;
            int sw = G.HotelShengWang;
            long carPrice = LgManager.GetCarInfo(3).Price();
            long beachPrice = LgManager.GetShaTaninfo(1).Price();

            // Clicking a cell only opens the buy box. The purchase happens on Yes.
            screen = p.Run("click " + Car + "3 ClickEvent");
            Assert.Contains("Game/popBox/plane/title: 白鹭房车", screen);
            Assert.Contains("Game/popBox/plane/btnlist/0/Text: 购买", screen);
            screen = p.Run(Yes);
            Assert.Contains("Game/zichanUI/listContent/car/text: 豪车：1/11", screen);
            Assert.Contains("Game/logTextUI/des: 购买了白鹭房车", screen);
            // Only the bought cell shows its owned marker; the neighbouring car 2 stays unmarked.
            Assert.True(p.Session.Resolve(Car + "3/get").activeSelf);
            Assert.False(p.Session.Resolve(Car + "2/get").activeSelf);
            Assert.Equal(money - carPrice, G.HotelMoney);
            // Car 3 adds 200 reputation. Beach 1 then adds another 400, giving the sw + 600 total
            // below.
            Assert.Equal(sw + 200, G.HotelShengWang);

            screen = p.Run("click " + Beach + "1 ClickEvent", Yes);
            Assert.Contains("Game/zichanUI/listContent/shatan/text: 私人沙滩：1/10", screen);
            Assert.True(G.IsGetShaTan(1));
            Assert.Equal(money - carPrice - beachPrice, G.HotelMoney);
            Assert.Equal(sw + 600, G.HotelShengWang);
            // 顶栏在暂停的下一跳跟上
            Assert.Contains("Game/funcUI/top/shengwang: 声望：" + (sw + 600), p.Run("frames 50"));

            // The dice panel opens from the assets panel with 10,000 already in its bet field.
            screen = p.Run("click Game/zichanUI DuBoClick 0");
            Assert.Contains("Game/duboUI [DuBoUI]", screen);
            Assert.Contains("Game/duboUI/inputfield [input]: 10000", screen);
        }
    }

    // 钱不够不卖(框留着); 已有的不再卖; 返回主菜单存档, 从主菜单读回来还在
    [Fact]
    public void AssetsRefusedWithoutMoneyNotBoughtTwiceAndKeptAfterLoad()
    {
        using (Play p = new Play())
        {
            OpenAssets(p, 0);
            long price = LgManager.GetCarInfo(0).Price();
            long money = G.HotelMoney;
            // The starting funds must be below car 0's price so that the first attempt fails.
            Assert.True(money < price);
            // The refused buy keeps the box open, leaves the counter at 0/11 and takes no money.
            string screen = p.Run("click " + Car + "0 ClickEvent", Yes);
            Assert.Contains("Game/logTextUI/des: 资金不足", screen);
            Assert.True(Game.Instance.PopBox.IsShowIng());
            Assert.Contains("car/text: 豪车：0/11", screen);
            Assert.Equal(money, G.HotelMoney);
            p.Run("click Game/popBox/closebtn BtnClickEvent -1");

            // Topping up to exactly the price proves that spending all the money is allowed: the
            // balance ends at 0.
            G.AddMoney(price - money);
            p.Run("click " + Car + "0 ClickEvent", Yes);
            Assert.Equal(0, G.HotelMoney);
            // Money is added again so the second refusal cannot be caused by funds. An owned car
            // shows 已拥有, hides the close button, and Yes only closes the box without charging.
            G.AddMoney(price);
            screen = p.Run("click " + Car + "0 ClickEvent");
            Assert.Contains("Game/popBox/plane/btnlist/0/Text: 已拥有", screen);
            Assert.False(p.Session.Resolve("Game/popBox/closebtn").activeSelf);
            screen = p.Run(Yes);
            Assert.Equal(price, G.HotelMoney);
            Assert.Contains("car/text: 豪车：1/11", screen);

            // Return to the menu (which autosaves), load, pick slot 0 and confirm, then reopen
            // assets to check ownership survived.
            p.Run("click Game/funcUI/down/fun4 ClickFunc 4", "click Game/setUI/backmain BackMainClick", Yes,
                "click MainUI Load", "click \"Game/savefileUI/Scroll View/content/0\" ClickEvent 0", Yes);
            screen = p.Run("click Game/funcUI/down/fun5 ClickFunc 5");
            Assert.Contains("car/text: 豪车：1/11", screen);
            Assert.True(p.Session.Resolve(Car + "0/get").activeSelf);
            Assert.False(G.IsGetCar(1));
        }
    }

    // One roll on `point`: the buttons stay off while it rolls, the money moves only at its end; gives the rolled point.
    static int Roll(Play p, int point, long bet)
    {
        long money = G.HotelMoney;
        // Selects the point toggle and types the bet before starting the roll.
        p.Run("click Game/duboUI/togglegroup/" + point + " SetSelPoint " + point, "type Game/duboUI/inputfield " + bet);
        // After 30 frames the roll is still running: the start button is disabled and no money has
        // moved yet.
        string screen = p.Run("click Game/duboUI/beginBtn BtnClick 0", "frames 30");
        Assert.Contains("Game/duboUI/beginBtn [button, disabled]", screen);
        Assert.Contains("Game/duboUI/pointText: ", screen);
        Assert.Equal(money, G.HotelMoney);
        // 400 more frames finish the roll and enable the button again.
        screen = p.Run("frames 400");
        Assert.Contains("Game/duboUI/beginBtn [button]", screen);
        // Reads the rolled face from the single digit before 点 in the point text.
        int rolled = int.Parse(Regex.Match(screen, "Game/duboUI/pointText: (\\d)点").Groups[1].Value);
        if (rolled == point)
        {
            // A win adds four times the bet. With bet 10,000 the money rises by 40,000 and the
            // result text ends in " X 4". A loss takes the 10,000 away.
            Assert.Equal(money + bet * 4, G.HotelMoney);
            Assert.Contains("resText: " + string.Format(LgManager.GetLgById(263), LgManager.GetMoneyStr(bet) + " X 4"), screen);
        }
        else
        {
            Assert.Equal(money - bet, G.HotelMoney);
            Assert.Contains("resText: " + string.Format(LgManager.GetLgById(264), LgManager.GetMoneyStr(bet)), screen);
        }
        return rolled;
    }

    // 骰子落点随机: 押中赢四倍, 押错输掉押注; 掷骰次数记进成就进度
    [Fact]
    public void DiceRollPlaysOverFramesChosenPointWinsFourTimesAnotherLoses()
    {
        using (Play p = new Play())
        {
            OpenAssets(p, 0);
            p.Run("click Game/zichanUI DuBoClick 0");
            // Rolls continue until both a win and a loss have been seen. The cap of 100 rolls
            // stops an endless loop, and rolls ends as the total number made.
            HashSet<bool> seen = new HashSet<bool>();
            int rolls = 0;
            for (; seen.Count < 2; rolls++)
            {
                Assert.True(rolls < 100);
                seen.Add(Roll(p, 1, 10000) == 1);
            }
            string screen = p.Run("click Game/duboUI/cancleBtn BtnClick 1");
            Assert.DoesNotContain("Game/duboUI [DuBoUI]", screen);

            long money = G.HotelMoney;
            // The achievements panel reports every roll made, out of 50.
            screen = p.Run("click Game/funcUI/down/fun3 ClickFunc 3");
            Assert.Contains(string.Format("进度：{0}/50", rolls), screen);
            // Clicking achievement cell 2 right after must not change the money.
            p.Run("click \"Game/chengjiuUI/list/content/2\" ClickEvent 0");
            Assert.Equal(money, G.HotelMoney);
        }
    }

    // 少于最低, 多于资金的下注都不掷; 正好全部资金可以掷; 随机金额取资金的5%~10%
    [Fact]
    public void DiceRefusesBetsUnderTheMinimumOrOverTheMoney()
    {
        using (Play p = new Play())
        {
            OpenAssets(p, 0);
            p.Run("click Game/zichanUI DuBoClick 0");
            long money = G.HotelMoney;
            // 9,999 is one below the 10,000 minimum and money + 1 is one above the funds. Each
            // gives its own log text and leaves the start button enabled.
            foreach (string bet in new[] { "9999", (money + 1).ToString() })
            {
                string screen = p.Run("type Game/duboUI/inputfield " + bet, "click Game/duboUI/beginBtn BtnClick 0");
                Assert.Contains(bet == "9999" ? "Game/logTextUI/des: 下注金额不能少于¥10,000" : "Game/logTextUI/des: 资金不足", screen);
                Assert.Contains("Game/duboUI/beginBtn [button]", screen);
            }
            // Waiting a full roll's length confirms that nothing rolled: money is unchanged and
            // achievement 2's progress is still 0.
            p.Run("frames 400");
            Assert.Equal(money, G.HotelMoney);
            List<CellDataInfo> list = new List<CellDataInfo>();
            G.GetChengJiuList(list);
            RewardInfo reward = new RewardInfo();
            Assert.Equal(0, ((ChengJiuInfo)list[2]).GetCurValue(ref reward));

            // RandomMoney fills in 5% to 10% of the funds, rounded to a multiple of 100. With
            // 1,000,000 it would lie between 50,000 and 100,000.
            p.Run("click Game/duboUI RandomMoney");
            long random = long.Parse(Game.Instance.DuBoUI.transform.Find("inputfield").GetComponent<UnityEngine.UI.InputField>().text);
            Assert.InRange(random, money / 20, money / 10);
            Assert.Equal(0, random % 100);

            // A bet of exactly all the money is accepted, so the button disables as the roll
            // starts.
            p.Run("type Game/duboUI/inputfield " + money);
            Assert.Contains("Game/duboUI/beginBtn [button, disabled]", p.Run("click Game/duboUI/beginBtn BtnClick 0"));
            p.Run("frames 400");
            // The outcome is either a loss down to 0 or a win of four times the bet on top, i.e.
            // money × 5.
            Assert.Contains(G.HotelMoney, new[] { 0L, money * 5 });
        }
    }

    // 星级奖励按酒店星级打勾; 其他游戏列表(隐藏了页签1和3, 用ClickFunc 1进), 每个打开自己的链接; 返回让运营继续
    [Fact]
    public void OtherShowsStarRewardsByLevelAndGamesOpenTheirLinks()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // Two level-ups bring the hotel to three stars, which decides the reward ticks checked
            // below.
            G.HotelUpLvl();
            G.HotelUpLvl();
            // The game is set running first, so the test can see that opening Other pauses it and
            // going back resumes it.
            p.Run("click Game/funcUI/ui/content/run RunClick");
            string screen = p.Run("click Game/funcUI OtherClick");
            Assert.True(Game.TurnBased.IsPause);
            Assert.Contains("Game/otherUI/top/fun0 [button]", screen);
            Assert.DoesNotContain("Game/otherUI/top/fun1", screen);
            Assert.DoesNotContain("Game/otherUI/top/fun3", screen);
            foreach (int lvl in new[] { 2, 3, 4, 5, 8, 10 })
            {
                // Only rows for levels up to the current 3 show their tick: 2 and 3 are ticked, 4,
                // 5, 8 and 10 are not.
                Assert.Equal(lvl <= 3, p.Session.Resolve("Game/otherUI/list0/content/elm0/" + lvl + "/ok").activeSelf);
            }

            screen = p.Run("click OtherUI ClickFunc 1");
            Assert.False(p.Session.Resolve("Game/otherUI/list0/content/elm0").activeSelf);
            string games = "Game/otherUI/list0/content/elm1/games/cellPrefab(Clone)";
            Assert.Contains(games + "/name: 空间想象力", screen);
            // The games list has 11 cells; #10 is the last one.
            Assert.Contains(games + "#10/name: 数字谜题", screen);
            p.Run("click \"" + games + "#2\" ClickEvent");
            Assert.Contains("[url] https://www.taptap.com/app/195702", p.Session.Printed);
            // Switching tabs away and back must not add cells again: the count stays at 11.
            p.Run("click OtherUI ClickFunc 0", "click OtherUI ClickFunc 1");
            Assert.Equal(11, p.Session.Resolve("Game/otherUI/list0/content/elm1/games").transform.childCount);

            screen = p.Run("click OtherUI BackClick");
            Assert.DoesNotContain("Game/otherUI [OtherUI]", screen);
            Assert.False(Game.TurnBased.IsPause);
        }
    }

    [Fact]
    public void RemoveAdsShowsTheKeyOpensTheStoreAndAdsStayOn()
    {
        using (Play p = new Play())
        {
            p.NewGame();
            // Opening the panel pauses the game and shows the player's key.
            string screen = p.Run("click Game/funcUI RemoveAdsClick");
            Assert.True(Game.TurnBased.IsPause);
            Assert.Contains("Game/removeadsui/plane/key: " + G.ChengJiuM.GetKeyStr(), screen);
            // 替身场景里没有 plane/btnlist 下的按钮: 处理函数在 RemoveadsUI 上
            p.Run("click RemoveadsUI BtnClickEvent 0");
            // Button 0 only prints the store link; it does not remove ads.
            Assert.Contains("[url] https://apps.apple.com/app/id1584898795", p.Session.Printed);
            screen = p.Run("click RemoveadsUI BtnClickEvent 1");
            Assert.DoesNotContain("Game/removeadsui [RemoveadsUI]", screen);
            Assert.False(G.ChengJiuM.IsRemoveAds());

            // 重开游戏KEY不变, 仍未去广告
            string key = G.ChengJiuM.GetKeyStr();
            // The key is exactly ten digits and stays the same after the session is restarted.
            Assert.Matches("^[0-9]{10}$", key);
            p.Session.Start();
            Assert.Equal(key, G.ChengJiuM.GetKeyStr());
            Assert.False(G.ChengJiuM.IsRemoveAds());
        }
    }

    // 改名要看广告: 看完名字变, 输入框和提示框都关; 关掉提示框名字不变也不放广告; 名字没变不问广告
    [Fact]
    public void RenameTheHotelThroughAnAd()
    {
        using (Play p = new Play())
        {
            p.NewGame("旧名");
            // The input box opens pre-filled with the current name.
            string screen = p.Run("click Game/funcUI/top/hotel/editname EditNameClick");
            Assert.Contains("Game/inputUI/plane/inputNode/InputField [input]: 旧名", screen);
            screen = p.Run("type Game/inputUI/plane/inputNode/InputField 新名", "click Game/inputUI/plane/btnlist/0 BtnClickEvent 0");
            Assert.Contains("Game/popBox/plane/des: 看一段广告即可修改酒店名称。", screen);
            // Yes plays the ad. The top bar then shows the new name followed by 酒店, and both boxes
            // close.
            screen = p.Run(Yes);
            Assert.Contains("[ads] played", p.Session.Printed);
            Assert.Contains("Game/funcUI/top/hotel: 新名酒店", screen);
            Assert.DoesNotContain("Game/inputUI [InputUI]", screen);
            Assert.DoesNotContain("Game/popBox [PopBox]", screen);
            Assert.Equal("新名", G.HotleName);
            // The rename also counts as achievement progress, shown as 1/10.
            Assert.Contains("进度：1/10", p.Run("click Game/funcUI/down/fun3 ClickFunc 3"));

            // This time the ad prompt is dismissed with the close button, so no ad plays and the
            // input box stays open.
            screen = p.Run("click Game/funcUI/top/hotel/editname EditNameClick", "type Game/inputUI/plane/inputNode/InputField 另名",
                "click Game/inputUI/plane/btnlist/0 BtnClickEvent 0", "click Game/popBox/closebtn BtnClickEvent -1");
            Assert.DoesNotContain("[ads] played", p.Session.Printed);
            Assert.Contains("Game/inputUI [InputUI]", screen);
            p.Run("click Game/inputUI/plane/btnlist/1 BtnClickEvent 1");
            Assert.Equal("新名", G.HotleName);

            // Confirming the box without typing, so the name is unchanged, closes it straight away
            // with no ad prompt.
            screen = p.Run("click Game/funcUI/top/hotel/editname EditNameClick", "click Game/inputUI/plane/btnlist/0 BtnClickEvent 0");
            Assert.DoesNotContain("Game/popBox [PopBox]", screen);
            Assert.DoesNotContain("Game/inputUI [InputUI]", screen);
        }
    }
}
