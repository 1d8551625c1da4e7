// Jobs and rules of the loading screen, the splash and the main menu (scenes Level0-Level3).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    /// <summary>
    /// Reads the language table for the given language name from
    /// Resources/Languages/&lt;language&gt;.json under the test output directory, as a flat
    /// key-to-text map. Tests use it to compare on-screen text against every variant of a key
    /// instead of hard-coding strings.
    /// </summary>
    static Dictionary<string, string> Texts(string language)
    {
        return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", language + ".json")));
    }

    [Fact]
    public void J01_BootShowsLoadingThenMainMenu()
    {
        // Boots without the Boot() helper so that the loading screen can be observed before it
        // finishes.
        Commands.Boot(Dir);
        bool loadOver = false;
        // Set before any waiting, so a LoadOver message sent during the first frames is still
        // caught.
        Messenger.AddListener("LoadOver", (Action)(() => { loadOver = true; }));
        Run("wait 0.1");
        Assert.NotNull(Commands.Named("Loading"));
        Assert.NotNull(Commands.Named("MainPanel"));
        string text = Line("Loading:");
        // The loading text is one of several entries whose keys start with "loadingText", so the
        // test accepts any of them, quoted, in the Loading dump line.
        Assert.Contains(Texts("English").Where(t => t.Key.StartsWith("loadingText")), t => text.Contains("LoadingText=\"" + t.Value + "\""));
        var progress = new List<float>();
        // Samples progress every 0.03 s until the Loading object disappears; the 200-sample cap
        // ends the loop after about 6 s of game time if loading never finishes.
        while (Commands.Named("Loading") != null && progress.Count < 200)
        {
            progress.Add(Get<Loading>().Context.Progress);
            Run("wait 0.03");
        }
        Assert.Equal(1, progress.Last());
        // Progress must never go down between samples and must take more than two distinct values,
        // so a bar that jumps straight from 0 to 1 fails; the joined samples become the failure
        // message.
        Assert.True(progress.Zip(progress.Skip(1), (a, b) => a <= b).All(x => x) && progress.Distinct().Count() > 2, string.Join(" ", progress));
        Assert.True(loadOver);
        Assert.NotNull(Commands.Named("MainPanel"));
        // Loading is expected to leave exactly 1280 tile objects pooled and inactive, ready for
        // the run scene.
        Assert.Equal(1280, EngineHost.Objects.Count(g => g.name == "Tile_Pool" && !g.activeSelf));
        Assert.StartsWith("music: music_mainMenu playing", Line("music:"));
    }

    [Fact]
    public void J27_SplashProgressThenMainMenu()
    {
        Boot();
        Run("load Level1", "wait 0.5");
        // Progress is read halfway through; a value between 0.4 and 0.6 at 0.5 s means the splash
        // fills over about one second.
        float progress = Get<Level1>().Context.Progress;
        Assert.InRange(progress, 0.4f, 0.6f);
        // 0.5 + 0.6 = 1.1 s in total, enough for the splash to finish and hand over to Level2.
        Run("wait 0.6");
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Null(Commands.Named("Level1"));
        Assert.NotNull(Commands.Named("MainPanel"));
    }

    [Fact]
    public void J02_UnitTabsFillTheCards()
    {
        // Engine level 2 owned and equipped makes card 2 the centred one on the Engine tab, while
        // the drill tab keeps its default first card.
        Save(new { EngineLevel = 2, OwnEngineLevel = 2 });
        Boot();
        Assert.Contains("CurrentUnitSpriteName=zuantou1", Words("MainPanel:"));
        Assert.Equal("Card1", Get<UICenterOnChild>().centeredObject.name);
        Run("tab Engine");
        string[] main = Words("MainPanel:");
        Assert.Contains("CurrentUnitSpriteName=yinqing2", main);
        Assert.Contains("VisibleUnitBack", main);
        Assert.Contains("CurrentUnitBackName=yinqing_back", main);
        Assert.Equal("Card2", Get<UICenterOnChild>().centeredObject.name);
        // Card 2 on the Engine tab is the next level after the owned one, so its line ends in
        // CanBuy and is priced 1500 in the currency sprite small_huangjing; card 4 further down is
        // priced in small_zuanshi.
        Assert.Equal("[2] Attr1=20 Attr2=5 ShowAttr2 AttrIcon1=small_speed AttrIcon2=small_heat ShowAttricon2 UnitSpriteBack=yinqing_back UnitSprite=yinqing3 ShowUnitBack PriceType=small_huangjing Price=1500 CanBuy",
            Line("[2]"));
        Assert.Contains("PriceType=small_zuanshi", Words("[4]"));
        Assert.Contains("Price=30", Words("[4]"));
        Run("tab Fridge");
        // The Fridge tab shows no unit back, and its cards carry a single attribute: a negative
        // heat value of -5.
        Assert.DoesNotContain("VisibleUnitBack", Words("MainPanel:"));
        string[] fridge = Words("[0]");
        Assert.Contains("Attr1=-5", fridge);
        Assert.Contains("AttrIcon1=small_heat", fridge);
        Assert.DoesNotContain("ShowAttr2", fridge);
        Assert.DoesNotContain("ShowUnitBack", fridge);
        Run("tab Laser");
        Assert.Contains("CurrentUnitBackName=jiguang_back", Words("MainPanel:"));
        Assert.Contains("UnitSprite=jiguang5", Words("[4]"));
    }

    [Fact]
    public void J03_BuyAnUpgrade()
    {
        Boot();
        // Card 1 is drill level 2, the first level above the default owned level 1.
        Run("click MainPanel UnitItemList[1].BuyItem");
        Assert.True(IsOpen("MessageBox") && IsOpen("SecondMask"));
        string box = Line("MessageBox:");
        // The confirm box carries the name, the price of 500, the currency sprite, both attribute
        // gains and the sprite of the level being bought.
        foreach (string shown in new[] { "Message=\"Drill head level 2\"", " Price=500 ", "PriceTypeSpriteName=small_huangjing", "Val1=+20 Hint1=damage", "Val2=+4 Hint2=heat", "UnitSpritName=zuantou2", " CanBuy" })
            Assert.Contains(shown, box);
        Run("click MessageBox OnClick_Yes");
        Assert.False(IsOpen("MessageBox"));
        // With the default 1000 gold, paying 500 leaves 500; after the purchase the bought card
        // becomes Equipped and the next one, card 2, becomes buyable.
        Assert.Contains("Gold=500", Words("TopPanel:"));
        Assert.Contains("Equipped", Words("[1]"));
        Assert.Contains("CanBuy", Words("[2]"));
        Assert.Contains("CurrentUnitSpriteName=zuantou2", Words("MainPanel:"));
        // Both the equipped level and the owned level are written to the save, not only to the
        // screen.
        Assert.Equal(500, Saved("Gold").GetInt32());
        Assert.Equal(2, Saved("DrillLevel").GetInt32());
        Assert.Equal(2, Saved("OwnDrillerLevel").GetInt32());
    }

    [Fact]
    public void J04_NotEnoughMoneyOffersTheShop()
    {
        // 499 is one gold short of the 500 price, so confirming must fail without charging
        // anything.
        Save(new { Gold = 499 });
        Boot();
        Run("click MainPanel UnitItemList[1].BuyItem", "click MessageBox OnClick_Yes");
        Assert.False(IsOpen("MessageBox"));
        // The shortage panel names the missing currency and offers both cancel and a way to the
        // shop.
        Assert.Equal("NoMoneyPanel: NoMoneyHint=\"Not enough gold!\" BtnCancel BtnBuy", Line("NoMoneyPanel:"));
        // A failed purchase leaves both the gold and the owned level (still 1) unchanged in the
        // save.
        Assert.Equal(499, Saved("Gold").GetInt32());
        Assert.Equal(1, Saved("OwnDrillerLevel").GetInt32());
        Run("click NoMoneyPanel OnClick_Buy");
        Assert.False(IsOpen("NoMoneyPanel"));
        Assert.True(IsOpen("IAPPanel"));
    }

    [Fact]
    public void J05_EquipAnOwnedLevel()
    {
        // Level 3 owned and equipped makes card 2 (level 3) the equipped card; equipping card 0 is
        // free because that level is already owned.
        Save(new { DrillLevel = 3, OwnDrillerLevel = 3 });
        Boot();
        Assert.Contains("Equipped", Words("[2]"));
        Run("click MainPanel UnitItemList[0].EquipItem");
        Assert.Contains("Equipped", Words("[0]"));
        Assert.Contains("UnEquipeed", Words("[2]"));
        Assert.Contains("CurrentUnitSpriteName=zuantou1", Words("MainPanel:"));
        Assert.Equal(1, Saved("DrillLevel").GetInt32());
        // Equipping a lower level lowers DrillLevel but keeps OwnDrillerLevel at 3, so higher
        // owned levels stay available.
        Assert.Equal(3, Saved("OwnDrillerLevel").GetInt32());
    }

    [Fact]
    public void J06_TopBarShowsTheBalance()
    {
        Save(new { Gold = 1234, Diamond = 7 });
        Boot();
        Assert.Equal("TopPanel: Gold=1234 Diamond=7", Line("TopPanel:"));
        Run("click MainPanel UnitItemList[1].BuyItem", "click MessageBox OnClick_Yes");
        // 1234 - 500 = 734: the top bar refreshes right after a purchase, and diamonds are
        // untouched.
        Assert.Equal("TopPanel: Gold=734 Diamond=7", Line("TopPanel:"));
        Run("click TopPanel GotoIAP");
        Assert.True(IsOpen("IAPPanel"));
    }

    [Fact]
    public void J07_ShopListsProductsAndBillingAnswersUnpaid()
    {
        Boot();
        Run("click TopPanel GotoIAP");
        // Six products are listed; products 0 and 5 are checked in full, the first in gold and the
        // last in diamonds.
        Assert.Contains("IAPItemCollection=6", Words("IAPPanel:"));
        // The second argument restricts the search to lines below the IAPPanel dump, since other
        // lists also have "[0]" lines.
        Assert.Equal("[0] Amount=500 PriceType=small_huangjing IconName=iap_huangjin1 Price=$0.99", Line("[0]", "IAPPanel:"));
        Assert.Equal("[5] Amount=200 PriceType=small_zuanshi IconName=iap_zuanshi3 Price=$9.99", Line("[5]", "IAPPanel:"));
        // Billing in the test host answers the purchase as failed, so an alert appears and waits
        // for OK.
        string said = Run("click IAPPanel IAPItemCollection[4].Click_Buy");
        Assert.Contains("Alert: Purchase Failed: ", said);
        Assert.Contains("waits for: OK", Line("["));
        Run("answer OK");
        Assert.StartsWith("! ", Commands.Execute("click Game player.set_Gold 99999")); // a typed command sets no money
        // After the failed purchase the balance is still the default 1000 gold and 10 diamonds.
        Assert.Equal("TopPanel: Gold=1000 Diamond=10", Line("TopPanel:"));
        // BoughtIap stays 0, so a failed purchase does not stop ads.
        Assert.Equal(0, Saved("BoughtIap").GetInt32());
        Assert.Equal(10, Saved("Diamond").GetInt32());
    }

    [Fact]
    public void J08_PanelsAndMasks()
    {
        Boot();
        // The click sound must not already be playing, so the next assertion shows that opening a
        // panel starts it.
        Assert.False(Get<AudioManager>().audio_click.isPlaying);
        Run("click TopPanel GotoIAP");
        Assert.True(IsOpen("IAPPanel") && IsOpen("FirstMask"));
        Assert.True(Get<AudioManager>().audio_click.isPlaying);
        // An alert opened by command sits above the shop; closing it must also close its
        // SecondMask while the shop and FirstMask stay open.
        Run("click AlertPanel Init Title Hello OK");
        Assert.Equal("AlertPanel: Title=Title Hint=Hello BtnText=OK", Line("AlertPanel:"));
        Run("click AlertPanel OnClickBtn");
        Assert.False(IsOpen("AlertPanel") || IsOpen("SecondMask"));
        // Clicking the FirstMask behind the shop closes the shop together with the mask.
        Run("click FirstMask OnClick");
        Assert.False(IsOpen("IAPPanel") || IsOpen("FirstMask"));
        // Clicking the SecondMask behind a purchase box closes the box as well, without buying
        // anything.
        Run("click MainPanel UnitItemList[1].BuyItem", "click SecondMask OnClick");
        Assert.False(IsOpen("MessageBox") || IsOpen("SecondMask"));
    }

    [Fact]
    public void J20_LeaderboardSignsInThenShows()
    {
        Save(new { BestScore = 1200 });
        Boot();
        // The first click only signs in, so no leaderboard is shown yet.
        string first = Run("click MainPanel ClickLeaderBoard");
        Assert.DoesNotContain("Leaderboards:", first);
        // The second click shows the depth leaderboard with the saved best score of 1200.
        Assert.Contains("Leaderboards: LEADERBOARD_MAXIMUM_DEPTH_ID 1200", Run("click MainPanel ClickLeaderBoard"));
        // A best of 1200 has unlocked the 500 and 1000 depth achievements and no others.
        Assert.Contains("Achievements: ACHIEVEMENT_DEPTH_500_ID, ACHIEVEMENT_DEPTH_1000_ID", Run("click MainPanel ClickAchievement"));
    }

    [Fact]
    public void J21_InterstitialOncePerTwentyMinutes()
    {
        // Save() with no fields gives a fresh player, for whom this test expects the interstitial
        // exactly once at boot.
        Save();
        Boot();
        Assert.Single(EngineHost.Lines, "Interstitial ad shown (Default)");
        // Loading Level2 again straight away must not show a second interstitial; the log says one
        // was already shown.
        Assert.Contains("has shown chartboost", Run("load Level2", "wait 0.1"));
        // 12.1 s at a time scale of 100 is 1210 s of game time, just over the 20 minutes (1200 s)
        // that must pass between interstitials.
        Time.timeScale = 100;
        Run("wait 12.1");
        Time.timeScale = 1;
        Assert.Contains("Interstitial ad shown (Default)", Run("load Level2", "wait 0.1"));
    }

    [Fact]
    public void J23_ChineseTextsAndFonts()
    {
        // LANG picks the game language, so it is replaced for this test and restored in the
        // finally block even if an assertion fails.
        string lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        try
        {
            // With no gold, confirming the purchase opens the shortage panel, so its translated
            // hint can be checked.
            Save(new { Gold = 0 });
            Commands.Boot(Dir);
            Run("wait 0.1");
            string text = Line("Loading:");
            Assert.Contains(Texts("Chinese").Where(t => t.Key.StartsWith("loadingText")), t => text.Contains(t.Value));
            // Waits out the loading screen before clicking in the main menu.
            Run("wait 3", "click MainPanel UnitItemList[1].BuyItem");
            Assert.Contains("Message=\"" + Texts("Chinese")["DrillHead2"] + "\"", Line("MessageBox:"));
            Run("click MessageBox OnClick_Yes");
            Assert.Contains("NoMoneyHint=金币不足！", Words("NoMoneyPanel:"));
            Assert.Equal("fonts: FZZhengHeiS-B-GB Impact", Line("fonts:"));
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
        // Restarts with LANG restored, to show that the font choice follows the language at each
        // start.
        Restart();
        Assert.Equal("fonts: DejaVu Sans Impact", Line("fonts:"));
    }

    [Fact]
    public void J24_SavedPlayer()
    {
        Boot();
        // Boot without a save creates a new player with 1000 gold, 10 diamonds, the tutorial
        // unfinished and laser level 1 owned.
        Assert.Equal(1000, Saved("Gold").GetInt32());
        Assert.Equal(10, Saved("Diamond").GetInt32());
        Assert.Equal(0, Saved("FinishTutorial").GetInt32());
        Assert.Equal(1, Saved("OwnLaserLevel").GetInt32());
        Assert.NotEqual("", Saved("PlayerId").GetString());
        // Reads the private gold field by reflection; it must not hold the plain 1000 shown by the
        // Gold property.
        object inMemory = typeof(WELTEREN.Player).GetField("gold", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get<PlayerInfo>().player);
        Assert.NotEqual(1000, inMemory);
        // The anonymous object needs a property for every public property of WELTEREN.Player,
        // because the loop below looks each one up by name.
        var saved = new { PlayerId = "p1", Alias = "Ann", DrillLevel = 2, EngineLevel = 3, FridgeLevel = 4, LaserLevel = 5, OwnDrillerLevel = 2, OwnEngineLevel = 3,
            OwnLaserLevel = 5, OwnFridgeLevel = 4, BestScore = 777, Gold = 4321, Diamond = 55, FinishTutorial = 1, BoughtIap = 1, GameTime = 12, LastShareDate = "2020-01-02", ShareTime = 2 };
        Save(saved);
        Restart();
        // Every public Player property must read back exactly the value that was saved before the
        // restart.
        foreach (var p in typeof(WELTEREN.Player).GetProperties())
            Assert.Equal(saved.GetType().GetProperty(p.Name).GetValue(saved), p.GetValue(Get<PlayerInfo>().player));
        Assert.Equal("TopPanel: Gold=4321 Diamond=55", Line("TopPanel:"));
    }

    [Fact]
    public void J25_BackButtonAsksBeforeQuitting()
    {
        Boot();
        // Pressing and releasing escape in the main menu asks before quitting.
        Assert.Contains("Alert: Quit: Do you want to close this game? [YES] [NO]", Run("press escape", "release escape"));
        // Answering NO must not quit, even a moment later.
        Assert.DoesNotContain("[Application.Quit]", Run("answer NO", "wait 0.1"));
        Assert.False(EngineHost.QuitRequested);
        // A second escape followed by YES requests Application.Quit.
        Assert.Contains("[Application.Quit]", Run("press escape", "answer YES"));
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void J28_TiltMeasuredFromTheNeutralPose()
    {
        EngineHost.Reset();
        // Calibrating and reading the same pose must give zero, whatever the neutral vector is.
        EngineHost.Acceleration = new Vector3(0, -0.83f, 0.5f);
        FlightAcceleration.setNeutralVector();
        FlightAcceleration.OnUpdate();
        Assert.Equal(Vector3.zero, FlightAcceleration.currentAcceleration);
        EngineHost.Acceleration = new Vector3(0, 0, -1);
        FlightAcceleration.setNeutralVector();
        // With the neutral pose flat, each reading minus the neutral gives a tilt with a dead zone
        // of 0.1 sideways on x and 0.15 on y, and y grows by 1.5 and flips sign: a y reading of
        // -0.3 gives +0.225. In the last case -0.9 is clamped to -0.5, which leaves -0.4 past the
        // dead zone, and 0.9 is clamped to 0.4, giving (0.4 - 0.15) x 1.5 = 0.375, flipped to
        // -0.375.
        var cases = new Dictionary<Vector3, Vector3>
        {
            [new Vector3(0.3f, 0, -1)] = new Vector3(0.2f, 0, 0),         // past the 0.1 dead zone
            [new Vector3(0.05f, -0.3f, -1)] = new Vector3(0, 0.225f, 0),  // inside it; sideways 0.3 -> (0.3 - 0.15) x 1.5
            [new Vector3(-0.05f, 0.1f, -1)] = Vector3.zero,                // negative readings inside both dead zones
            [new Vector3(-0.9f, 0.9f, -1)] = new Vector3(-0.4f, -0.375f, 0), // clamped to 0.5 and 0.4 first
        };
        foreach (var c in cases)
        {
            EngineHost.Acceleration = c.Key;
            FlightAcceleration.OnUpdate();
            // Compared within 1e-4 because the values come from float arithmetic.
            Assert.True((FlightAcceleration.currentAcceleration - c.Value).magnitude < 1e-4f, c.Key + " gave " + FlightAcceleration.currentAcceleration);
        }
        EngineHost.Acceleration = new Vector3(0, 0, 1);  // calibrated with the screen facing down: both axes mirrored
        FlightAcceleration.setNeutralVector(new Vector3(0, 0, 1));
        EngineHost.Acceleration = new Vector3(0.3f, 0, 1);
        // With the mirrored neutral, a sideways 0.3 gives -0.2 instead of the +0.2 of the flat
        // pose.
        Assert.True((FlightAcceleration.getFighterAcceleration() - new Vector3(-0.2f, 0, 0)).magnitude < 1e-4f);
    }

    [Fact]
    public void J29_RankAndLeaderboardSelectPanels()
    {
        Boot();
        // The rank panel opens over a FirstMask and lists the player on the third row.
        Run("click PageControl BringInRankPanel");
        Assert.True(IsOpen("RankPanel") && IsOpen("FirstMask"));
        Assert.Contains("Name=Tester", Words("Rank3:"));
        // Inviting friends must leave the panel open, so only the close button removes the panel
        // and its mask.
        Run("click RankPanel OnClick_InviteFriends", "click RankPanel OnClick_Close");
        Assert.False(IsOpen("RankPanel") || IsOpen("FirstMask"));
        // Passing true opens the leaderboard selector over a SecondMask.
        Run("click PageControl BringLeaderboardSelectPanel true");
        Assert.True(IsOpen("LeaderboardSelectPanel") && IsOpen("SecondMask"));
        // The Game Center choice logs nothing here and leaves the selector open.
        Assert.Equal("", Run("click LeaderboardSelectPanel OnClickGameCenter"));
        Assert.True(IsOpen("LeaderboardSelectPanel"));
        Run("click LeaderboardSelectPanel OnClick_Close");
        Assert.False(IsOpen("LeaderboardSelectPanel") || IsOpen("SecondMask"));
    }

    [Fact]
    public void Rule_BuyTakesThePriceInItsCurrencyOnlyWhenEnough()
    {
        // Card 3 is priced 10 diamonds: with 9 diamonds any amount of gold is not enough, while 10
        // diamonds buy it and leave 0.
        var cases = new[]
        {
            (save: new { Gold = 99999, Diamond = 9, DrillLevel = 3, OwnDrillerLevel = 3 }, card: 3, bought: false, gold: 99999, diamond: 9),
            (save: new { Gold = 0, Diamond = 10, DrillLevel = 3, OwnDrillerLevel = 3 }, card: 3, bought: true, gold: 0, diamond: 0),
        };
        foreach (var c in cases)
        {
            Save(c.save);
            // Each case needs a fresh start so that its saved balance is loaded.
            Restart();
            int owned = Saved("OwnDrillerLevel").GetInt32();
            Run("click MainPanel UnitItemList[" + c.card + "].BuyItem", "click MessageBox OnClick_Yes");
            // The purchase counts as done exactly when no shortage panel opened.
            Assert.Equal(c.bought, !IsOpen("NoMoneyPanel"));
            if (!c.bought) Assert.Contains("NoMoneyHint=\"Not enough diamonds!\"", Line("NoMoneyPanel:"));
            // A purchase raises the owned level by one; a refused one changes nothing on screen or
            // in the save.
            Assert.Equal(owned + (c.bought ? 1 : 0), Saved("OwnDrillerLevel").GetInt32());
            Assert.Equal("TopPanel: Gold=" + c.gold + " Diamond=" + c.diamond, Line("TopPanel:"));
            Assert.Equal(c.gold, Saved("Gold").GetInt32());
            Assert.Equal(c.diamond, Saved("Diamond").GetInt32());
        }
    }

    [Fact]
    public void Rule_CardsEquippedOwnedBuyableLocked()
    {
        // Drill levels: level 2 is equipped, level 3 owned, so only level 4 (card 3) is buyable
        // and level 5 is locked; laser level 5 is owned and equipped, so no laser card is for
        // sale.
        Save(new { DrillLevel = 2, OwnDrillerLevel = 3, LaserLevel = 5, OwnLaserLevel = 5 });
        Boot();
        var expected = new Dictionary<string, string[]>
        {
            ["DrillHead"] = new[] { "UnEquipeed", "Equipped", "UnEquipeed", "CanBuy", "Locked" },
            ["Laser"] = new[] { "UnEquipeed", "UnEquipeed", "UnEquipeed", "UnEquipeed", "Equipped" },
            ["Fridge"] = new[] { "Equipped", "CanBuy", "Locked", "Locked", "Locked" },
        };
        foreach (var tab in expected)
        {
            Run("tab " + tab.Key);
            for (int i = 0; i < 5; i++)
                Assert.Equal(tab.Value[i], Words("[" + i + "]").Last());
        }
    }

    [Fact]
    public void Rule_PaidPurchasesCreditTheirAmountAndStopAds()
    {
        Save();
        Boot();
        // Gold and diamond amounts for products 0 to 5, in the order of the shop list.
        var amounts = new[] { (500, 0), (4000, 0), (20000, 0), (0, 10), (0, 80), (0, 200) };
        for (int i = 0; i < 6; i++)
        {
            int gold = Saved("Gold").GetInt32(), diamond = Saved("Diamond").GetInt32();
            // Calls the billing success callback directly, standing in for a completed store
            // purchase.
            GoogleIABManager.PurchaseSucceeded(Get<IAPManager>().iapIds[i]);
            Assert.Equal(gold + amounts[i].Item1, Saved("Gold").GetInt32());
            Assert.Equal(diamond + amounts[i].Item2, Saved("Diamond").GetInt32());
        }
        // 1000 + 500 + 4000 + 20000 = 25500 gold and 10 + 10 + 80 + 200 = 300 diamonds.
        Assert.Equal("TopPanel: Gold=25500 Diamond=300", Line("TopPanel:"));
        Assert.Equal(1, Saved("BoughtIap").GetInt32());
        // After any paid purchase, the next start shows no interstitial.
        Restart();
        Assert.Contains("[Log] cannot show chartboost", EngineHost.Lines);
        Assert.DoesNotContain("Interstitial ad shown (Default)", EngineHost.Lines);
    }

    [Fact]
    public void Rule_AchievementForEachScoreRange()
    {
        Boot();
        Run("click MainPanel ClickAchievement");
        // Each score unlocks the highest depth achievement at or below it, and lower ones stay
        // unlocked: 9999 adds 8000, and 4999 adds 2500. The final 500 adds nothing new because
        // that achievement is already unlocked.
        var cases = new[] { (499, ""), (999, "500"), (1000, "1000"), (1999, "1500"), (2000, "2000"), (4999, "2500"), (5000, "5000"), (9999, "8000"), (10000, "10000"), (500, "") };
        var unlocked = new List<string>();
        foreach (var (score, depth) in cases)
        {
            Run("click Game SubmitScore " + score);
            // Unlocked achievements accumulate, so the expected list keeps every earlier one, in
            // order.
            if (depth != "") unlocked.Add("ACHIEVEMENT_DEPTH_" + depth + "_ID");
            Assert.Contains("Achievements: " + string.Join(", ", unlocked), Run("click MainPanel ClickAchievement"));
        }
    }

    [Fact]
    public void Rule_MissingLanguageKeyShowsTheKey()
    {
        Boot();
        // The key is removed from the loaded table at run time, so the box must fall back to
        // showing the key itself.
        LanguageManager.inst.languageDict.Remove("DrillHead2");
        LanguageManager.inst.languageDict.Remove("HeatUnit");
        Run("click MainPanel UnitItemList[1].BuyItem");
        string box = Line("MessageBox:");
        Assert.Contains("Message=DrillHead2 ", box);
        // Hint1 still translates because its key was not removed.
        Assert.Contains("Hint1=damage", box);
        Assert.Contains("Hint2=HeatUnit", box);
    }
}
