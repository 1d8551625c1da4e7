// Jobs and rules of a run (scene Level4): drilling, levelling up, heat, the devourer, lava, pause, revive, results, share, tutorial.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : HostTest
{
    /// <summary>
    /// Looks up the one driller rig in the loaded scene again each time, so it stays valid after a
    /// scene reload.
    /// </summary>
    static DrillerControl Rig { get { return Get<DrillerControl>(); } }

    static IEnumerable<GameObject> Active(string name)
    {
        // Only objects active in the hierarchy count; pooled objects that are switched off or
        // under an inactive parent are left out.
        return EngineHost.Objects.Where(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>
    /// The alarm is on while the alert sound is playing; the field name is used as the game spells
    /// it.
    /// </summary>
    static bool Alarm { get { return Get<AudioManager>().auido_alert.isPlaying; } }

    /// <summary>The extension slots on offer, "x,y" in order.</summary>
    static string Slots()
    {
        // Sorted so that comparisons do not depend on the order in which the game offers the
        // slots.
        return string.Join(" ", Commands.SlotList().Split(' ', StringSplitOptions.RemoveEmptyEntries).OrderBy(s => s));
    }

    /// <summary>Levels up with a slot chosen and a unit icon clicked.</summary>
    static void Build(string slot, string unit)
    {
        // The slot must be chosen first; it opens the unit panel whose button then builds there.
        Run("slot " + slot, "send btn_" + unit + " OnClick");
    }

    /// <summary>Leaves the run from the pause panel and waits for the results.</summary>
    void Surrender()
    {
        Run("click InGamePanel OnClick_Pause", "click PausePanel OnClick_MainMenu");
        // Allows up to 1.5 s for the rig to be destroyed and the results panel to open.
        WaitFor(() => IsOpen("RewardPanel"), 1.5f);
    }

    /// <summary>Puts the rig at that depth (the test's shortcut for drilling there).</summary>
    static void DiveTo(float depth)
    {
        // Depth runs downwards, so depth d is y = -d.
        Rig.transform.position = new Vector3(0, -depth, 0);
        // One frame lets the game read the new position and update distance and the depth rewards.
        Run("wait 0.03");
    }

    [Fact]
    public void J09_PlayARun()
    {
        Save();
        Play();
        Assert.StartsWith("music: music_inGame playing", Line("music:"));
        Run("wait 0.5");
        // The map uses more than 1000 of the 1280 pooled tiles right from the start.
        Assert.True(Active("Tile_Pool").Count() > 1000);
        Assert.NotEmpty(Active("Ore01_Pool"));
        Assert.NotEmpty(Active("LavaRock_Pool"));
        // Lava rocks appear only in cells at a depth of 200 or more.
        Assert.All(Active("LavaRock_Pool"), g => Assert.True(g.transform.parent.position.y <= -200, "lava rock in the cell at " + g.transform.parent.position));
        Assert.Contains("GoldRatio=\"x 1\"", Line("InGamePanel:"));
        // A new rig with its default units starts with the heat warning shown.
        Assert.Contains("VisableHeatWarning", Words("InGamePanel:"));
        int distance = Rig.Distance;
        Run("wait 0.3");
        Assert.True(Rig.Distance > distance && Rig.Distance > 0);
        Assert.Contains("Distance=" + Rig.Distance, Words("InGamePanel:"));
        // Heat is still close to zero shortly after the start.
        Assert.Contains(Words("InGamePanel:"), w => w.StartsWith("HeatBarValue=0.0"));
    }

    [Fact]
    public void J10_SteerWithinTheAngleLimit()
    {
        Save();
        Play();
        float x = Rig.transform.position.x;
        Run("press d", "wait 0.8");
        // Steering right clamps the tilt at 43 degrees.
        Assert.Equal(43, Rig.transform.localEulerAngles.z, 2);
        Assert.True(Rig.transform.position.x > x, "the right key heads the rig right");
        Run("release d", "click InGamePanel BtnTurnLeftPress", "wait 0.2");
        Assert.InRange(Rig.transform.localEulerAngles.z, 20, 40);
        Run("click InGamePanel BtnTurnLeftRelease", "press left", "wait 1.5");
        // Euler angles wrap, so the left limit of -43 degrees reads 317.
        Assert.Equal(317, Rig.transform.localEulerAngles.z, 2);
        x = Rig.transform.position.x;
        Run("wait 0.5");
        Assert.True(Rig.transform.position.x < x, "the left key heads the rig left");
    }

    [Fact]
    public void J11_DrillAndCollectOre()
    {
        Save();
        Play();
        bool damaged = false, debris = false, gold = false;
        // Tile damage, debris and gold debris only last for short moments, so each flag is kept
        // once seen while waiting up to 8 s for ore to arrive.
        WaitFor(() =>
        {
            damaged |= EngineHost.Objects.Any(g => g.activeInHierarchy && g.GetComponent<Tile>() != null && g.GetComponent<Tile>().Health < g.GetComponent<Tile>().OrgHealth);
            debris |= Active("TileDebris_Pool").Any();
            gold |= Active("GoldDebris01_Pool").Concat(Active("GoldDebris02_Pool")).Any();
            return Rig.SumOre > 0;
        }, 8);
        Assert.True(damaged && debris && gold);
        Assert.Contains("Gold=" + Rig.SumOre, Words("InGamePanel:"));
        Assert.Contains("ore=" + Rig.CurrentOre, Words("rig:"));
    }

    [Fact]
    public void J12_LevelUpAndBuild()
    {
        Save();
        Play();
        // Pressing s gives a level up; play pauses until a unit is built.
        Run("press s", "release s");
        Assert.Contains("level=1", Words("rig:"));
        Assert.Contains("GoldBarValue=1", Words("InGamePanel:"));
        Assert.True(Get<MainGameLogic>().PauseMainGame);
        // Choosing a slot opens the unit buttons for that slot.
        Run("slot 1 1");
        Assert.True(IsOpen("UnitButtonPanel"));
        Run("send btn_Laser OnClick");
        Assert.Contains("Laser(Clone)@1,1", Line("rig:"));
        // The only slot is filled and none is offered until the next level.
        Assert.Equal("", Slots());
        Assert.False(IsOpen("UnitButtonPanel"));
        Assert.False(Get<MainGameLogic>().PauseMainGame);
        // A rig with the laser added carries 8 heat from its units.
        Assert.Equal(8, Rig.UnitsHeat);
    }

    [Fact]
    public void J13_HeatDestroysTheRig()
    {
        // With no gold or diamonds the results panel is expected to follow without a revive offer.
        Save(new { Gold = 0, Diamond = 0 });
        Play();
        Assert.Contains("VisableHeatWarning", Words("InGamePanel:"));
        Assert.True(Alarm);
        // Debug Die fills heat to its maximum of 500 and destroys the rig.
        Run("debug Die", "wait 0.1");
        Assert.Contains("heat=500/500", Words("rig:"));
        Assert.NotEmpty(Active("Explosion_Pool"));
        Assert.All(Rig.Units.Concat(Rig.Engins), u => Assert.False(u.activeSelf));
        // The screenshot taken at destruction is 400 by 710 pixels.
        Assert.Equal(400, Rig.screenshot.width);
        Assert.Equal(710, Rig.screenshot.height);
        Assert.False(Alarm);
        // The results panel must not open within 1.8 s of the blast, but must open within 2.3 s.
        Run("wait 1.7");
        Assert.False(IsOpen("RewardPanel"));
        WaitFor(() => IsOpen("RewardPanel"), 0.5f);
        Assert.False(IsOpen("RevivePanel"));
    }

    [Fact]
    public void J14_DevourerFollowsAndBurns()
    {
        Save();
        Play();
        DevourererLogic devourer = Get<DevourererLogic>();
        float y = devourer.transform.position.y;
        // Speed only rises to its cap, so 3.59 becomes exactly 3.6 within half a second.
        devourer.Speed = 3.59f;
        Run("wait 0.5");
        Assert.Equal(3.6f, devourer.Speed);
        Assert.True(devourer.transform.position.y < y);
        // 1.5 units below the rig is close enough for the devourer to burn it.
        devourer.transform.position = Rig.transform.position + Vector3.down * 1.5f;
        Run("wait 0.1");
        Assert.NotEmpty(Active("Explosion_Pool"));
        y = devourer.transform.position.y;
        WaitFor(() => IsOpen("RevivePanel"), 2.5f);
        // The devourer stands still while the revive panel is open.
        Assert.Equal(y, devourer.transform.position.y);
        Run("click RevivePanel OnClick_Gold");
        // Reviving with gold pushes the devourer back up by about 50 units and clears the rig's
        // heat.
        Assert.InRange(devourer.transform.position.y, y + 49.8f, y + 50);
        Assert.InRange(Rig.CurrentHeat, 0, 0.25f);
    }

    [Fact]
    public void J15_LavaRockExplodes()
    {
        Save();
        Play();
        GameObject rock = Active("LavaRock_Pool").First();
        Vector3 at = rock.transform.position;
        // Records the health of each active tile within 3 units of the rock, the blast radius
        // above depth 1000.
        var before = Active("Tile_Pool").Select(g => g.GetComponent<Tile>()).Where(t => (t.transform.position - at).magnitude < 3).ToDictionary(t => t, t => t.Health);
        Assert.NotEmpty(before);
        Run("click LavaRock_Pool Explode");
        Assert.False(rock.activeSelf);
        Assert.Contains(Active("Explosion_Pool"), g => g.transform.position == at);
        foreach (var t in before)
        {
            // Damage is the tile's full health times a share by kind (dirt 1, stone 0.7, anything
            // else 0.5), scaled down linearly to 0 at the radius: a stone tile with 100 health at
            // distance 1.5 loses 100 x 0.7 x 0.5 = 35.
            float share = t.Key.tileName == TileName.Dirt ? 1 : t.Key.tileName == TileName.Stone ? 0.7f : 0.5f;
            float left = t.Value - t.Key.OrgHealth * share * (1 - (t.Key.transform.position - at).magnitude / 3);
            // Tiles whose damage uses up their health must be switched off instead of keeping
            // negative health.
            if (left > 0) Assert.Equal(left, t.Key.Health, 3);
            else Assert.False(t.Key.gameObject.activeSelf);
        }
        float heat = Rig.CurrentHeat;
        rock = Active("LavaRock_Pool").First();
        // A rock 0.9 from the rig is touched by the drill and explodes by itself within a frame,
        // adding 60 to 65 heat.
        rock.transform.position = Rig.transform.position + Vector3.right * 0.9f;
        Run("wait 0.03");
        Assert.False(rock.activeSelf);
        Assert.InRange(Rig.CurrentHeat - heat, 60, 65);
        // Below depth 1000 the blast reaches 4.5 away.
        rock = Active("LavaRock_Pool").First();
        Tile far = Active("Tile_Pool").First().GetComponent<Tile>();
        rock.transform.position = new Vector3(0, -1100, 0);
        // 4 units away is outside the radius of 3 used above, so any damage shows the larger
        // radius at depth 1100.
        far.transform.position = new Vector3(4, -1100, 0);
        float health = far.Health;
        Run("wait 0.03", "click LavaRock_Pool Explode");
        Assert.True(far.Health < health);
        Surrender();
        Run("click RewardPanel ShowLeaderboard");
        // The third explosion in the run (two by command, one by touch) puts 3 on the lava
        // leaderboard, read on the second click after signing in.
        string board = Run("click RewardPanel ShowLeaderboard"); Assert.True(board.Contains("LEADERBOARD_DETONATE_LAVA_ID 3"), board);
    }

    [Fact]
    public void J16_PauseAndPlayAgain()
    {
        Play();
        Run("click InGamePanel OnClick_Pause");
        Assert.True(IsOpen("PausePanel") && IsOpen("FirstMask"));
        // Pausing sets the time scale to 0, so neither heat nor position changes while paused.
        Assert.Equal(0, Time.timeScale);
        float heat = Rig.CurrentHeat, y = Rig.transform.position.y;
        Run("wait 0.3");
        Assert.Equal(heat, Rig.CurrentHeat);
        Assert.Equal(y, Rig.transform.position.y);
        Run("click PausePanel OnClick_Close", "wait 0.3");
        Assert.False(IsOpen("PausePanel"));
        Assert.True(Rig.CurrentHeat > heat && Rig.transform.position.y < y);
        Run("click InGamePanel OnClick_Pause", "click PausePanel OnClick_PlayAgain");
        // Playing again from pause marks the tutorial finished and reloads Level4.
        Assert.Equal(1, Saved("FinishTutorial").GetInt32());
        Assert.Equal("Level4", Get<LoadLevel>().NextLevel);
        WaitFor(() => Application.loadedLevelName == "Level4" && Commands.Named("Loading") == null, 3);
        Assert.Contains("distance=0", Words("rig:"));
        // The new run starts at distance 0 with the time scale back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J17_ReviveForAGrowingPrice()
    {
        Save(new { Gold = 600, Diamond = 10 });
        Play();
        Run("debug Die");
        WaitFor(() => IsOpen("RevivePanel"), 2.5f);
        // The first revive costs 500 gold or 5 diamonds.
        Assert.Equal("RevivePanel: Gold=500 Diamond=5", Line("RevivePanel:"));
        // The mask behind the revive panel does not close it; only a choice does.
        Run("click FirstMask OnClick");
        Assert.True(IsOpen("RevivePanel"));
        Run("click RevivePanel OnClick_Diamond");
        Assert.False(IsOpen("RevivePanel"));
        // 10 - 5 = 5 diamonds left after the diamond revive.
        Assert.Equal(5, Saved("Diamond").GetInt32());
        Assert.InRange(Rig.CurrentHeat, 0, 0.25f);
        Run("wait 0.1");
        // After the revive every unit and engine is switched back on and play goes on.
        Assert.All(Rig.Units.Concat(Rig.Engins), u => Assert.True(u.activeSelf));
        Assert.False(Get<MainGameLogic>().PauseMainGame);
        Run("debug Die");
        WaitFor(() => IsOpen("RevivePanel"), 2.5f);
        // The second revive costs twice as much, 1000 gold or 10 diamonds, so 600 gold is not
        // enough.
        Assert.Equal("RevivePanel: Gold=1000 Diamond=10", Line("RevivePanel:"));
        Run("click RevivePanel OnClick_Gold");
        // This shortage panel shows only OK, not a way to the shop.
        Assert.Equal("NoMoneyPanel: NoMoneyHint=\"Not enough gold!\" BtnOK", Line("NoMoneyPanel:"));
        Run("click NoMoneyPanel OnClick_Cancel");
        Assert.True(IsOpen("RevivePanel") && !IsOpen("NoMoneyPanel"));
        Run("click RevivePanel OnClick_Close");
        // Closing the revive panel gives up and goes to the results.
        Assert.True(IsOpen("RewardPanel") && !IsOpen("RevivePanel"));
        // The gold is still 600 because no gold revive succeeded.
        Assert.Equal(600, Saved("Gold").GetInt32());
    }

    [Fact]
    public void J18_ResultsPayAndKeepTheBest()
    {
        Save();
        Play();
        // At depth 50.5 the score is 50, the whole units reached.
        DiveTo(50.5f);
        Run("click Driller AddOre 10");
        Surrender();
        int gold = Rig.SumOre, distance = 50;
        Assert.True(gold >= 10);
        // The results panel counts gold up from 0, and the new-best badge is showing since the
        // previous best was 0.
        Assert.Contains("Gold=0", Words("RewardPanel:"));
        Assert.True(Get<RewardPanel>().newScoreTween.isIn);
        Run("click FirstMask OnClick");
        Assert.True(IsOpen("RewardPanel"));
        Assert.Contains("has shown chartboost", Run("wait 1.7"));
        // After 1.7 s the panel shows the final count; BestDistance still shows the previous best
        // of 0.
        Assert.Equal("RewardPanel: Gold=" + gold + " Diamond=0 Distance=" + distance + " BestDistance=0", Line("RewardPanel:"));
        Assert.Equal(distance, Saved("BestScore").GetInt32());
        // The default 1000 gold plus the run's ore above depth 400, where the ratio is 1.
        Assert.Equal(1000 + gold, Saved("Gold").GetInt32());
        // Each finished run adds one to GameTime.
        Assert.Equal(1, Saved("GameTime").GetInt32());
        Run("click RewardPanel ShowLeaderboard");
        Assert.Contains("LEADERBOARD_MAXIMUM_DEPTH_ID " + distance, Run("click RewardPanel ShowLeaderboard"));
        Run("click RewardPanel MainMenu", "wait 3");
        Assert.Equal("TopPanel: Gold=" + (1000 + gold) + " Diamond=10", Line("TopPanel:"));
    }

    [Fact]
    public void J19_ShareThreeTimesADayPays()
    {
        // A share count of 3 saved on an older date resets on a new day, so the first three shares
        // today pay.
        Save(new { LastShareDate = "2000-01-01", ShareTime = 3 });
        Play();
        Surrender();
        Assert.True(Get<RewardPanel>().shareBubble.activeSelf);
        WELTEREN.Player player = Get<PlayerInfo>().player;
        for (int share = 1; share <= 4; share++)
        {
            int gold = player.Gold, diamond = player.Diamond;
            string said = Run("click RewardPanel Share", "answer OK");
            bool paid = share <= 3;
            // The fourth share on the same day only thanks the player, leaving a gap where the
            // reward text goes.
            Assert.Contains(paid ? "Alert: Shared: Thank you for sharing! You get 2 diamonds and 200 gold. [OK]" : "Alert: Shared: Thank you for sharing!  [OK]", said);
            Assert.Equal(gold + (paid ? 200 : 0), player.Gold);
            Assert.Equal(diamond + (paid ? 2 : 0), Saved("Diamond").GetInt32());
            Assert.Equal(share, Saved("ShareTime").GetInt32());
        }
        // The share date is saved as today's date in yyyy-MM-dd form.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Saved("LastShareDate").GetString());
        Assert.False(Get<RewardPanel>().shareBubble.activeSelf);
        // Sharing writes the screenshot to 0.png in the data folder; its first four bytes must
        // match the expected image header.
        byte[] png = File.ReadAllBytes(Path.Combine(Dir, "0.png"));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
    }

    [Fact]
    public void J22_TutorialWalksEveryStep()
    {
        Boot();
        // A player who has not finished the tutorial is shown no interstitial at boot.
        Assert.Contains("[Log] cannot show chartboost", EngineHost.Lines);
        Assert.DoesNotContain("Interstitial ad shown (Default)", EngineHost.Lines);
        Assert.Equal("tutorial: step_welcome", Line("tutorial:"));
        Run("tap", "click MainPanel OnClick_Play");
        Assert.Equal("tutorial: step_playGame", Line("tutorial:"));
        WaitFor(() => Line("tutorial:") == "tutorial: step_pressArrowBtn", 4);
        float y = Get<DevourererLogic>().transform.position.y;
        // During the tutorial Debug Die stops heat just below the maximum, at 499, with no
        // explosion, and the devourer stays still.
        Run("debug Die", "wait 0.1");
        Assert.Equal(499, Rig.CurrentHeat, 0);
        Assert.Empty(Active("Explosion_Pool"));
        Assert.Equal(y, Get<DevourererLogic>().transform.position.y);
        var steps = new[] { "click InGamePanel BtnTurnLeftPress", "click InGamePanel BtnTurnLeftRelease", "tap", "tap", "press s", "release s", "slot 1 1", "slot 0 2",
            "send btn_Fridge OnClick", "click InGamePanel OnClick_Pause", "send FirstMask OnClick", "debug Die", "wait 0.1", "tap" };
        var seen = new List<string>();
        foreach (string step in steps)
        {
            Run(step);
            // Drops the 10-character "tutorial: " prefix and records a step only when it differs
            // from the last one recorded, so steps that last several actions appear once.
            string now = Line("tutorial:").Substring(10);
            if (seen.LastOrDefault() != now) seen.Add(now);
        }
        Assert.Equal("step_showHeat step_showGold step_showGoldWait step_buildUnit step_clickBuildBtn step_pauseBtn step_closePause step_waitForOver step_over over", string.Join(" ", seen));
        Assert.NotEmpty(Active("Explosion_Pool"));
        Assert.Equal(1, Saved("FinishTutorial").GetInt32());
    }

    [Fact]
    public void J26_DebugOverlay()
    {
        Save(new { Gold = 5000 });
        Play();
        // The overlay frame count is checked with one frame of slack on either side of 30.
        Assert.Contains(Words("overlay:"), w => w == "frame:29" || w == "frame:30" || w == "frame:31");
        Run("debug Die", "wait 0.1");
        Assert.Contains("heat=500/500", Words("rig:"));
        Assert.NotEmpty(Active("Explosion_Pool"));
        // Clear Data resets the save to a new player: 1000 gold and the tutorial unfinished.
        Run("debug Clear Data");
        Assert.Equal(1000, Saved("Gold").GetInt32());
        Assert.Equal(0, Saved("FinishTutorial").GetInt32());
    }

    [Fact]
    public void Rule_OreNeededPerLevelAndFreeSlots()
    {
        Save();
        Play();
        var slots = new[] { "-1,1 0,2 1,1", "-1,2 0,2 1,1", "-1,2 0,2 1,2", "-1,2 0,3 1,2" };
        // Ore needed for levels 1 to 4 is 15, 18, 22 and 27; each takes one short of the amount,
        // checks the level has not changed, then adds the last ore.
        int[] need = { 15, 18, 22, 27 };
        for (int level = 0; level < 14; level++)
        {
            if (level < need.Length)
            {
                Run("click Driller AddOre " + (need[level] - Rig.CurrentOre - 1));
                Assert.Equal(level, Rig.Level);
                Run("click Driller AddOre 1");
                Assert.Equal(slots[level], Slots());
            }
            else Run("click Driller AddOre 500");
            Assert.Equal(level + 1, Rig.Level);
            // The first three builds use fixed slots, so the slot sets offered match the list
            // above; later builds take the first slot offered.
            Build(level < 3 ? new[] { "-1 1", "1 1", "0 2" }[level] : Slots().Split(' ')[0].Replace(',', ' '), "DrillHead");
            Assert.Equal(level >= 3, Words("InGamePanel:").Contains("VisablePowerWarning")); // (engine level + 2) / modules <= 0.7
        }
        // After the 14th level no slot is left, so a further level-up neither offers slots nor
        // pauses play.
        Run("click Driller AddOre 500");
        Assert.Equal(14, Rig.Level);
        Assert.Equal("", Slots());
        Assert.False(Get<MainGameLogic>().PauseMainGame);
    }

    [Fact]
    public void Rule_HeatWarnsByNetRateAndDestroysAtMaxHeat()
    {
        Save();
        Play();
        float heat = Rig.CurrentHeat;
        Run("wait 0.5");
        // The starting rig gains about 3 heat in 0.5 s, 6 per second.
        Assert.Equal(3, Rig.CurrentHeat - heat, 1);
        Run("click Driller AddOre 500");
        Build("1 1", "Fridge");
        Assert.Contains("VisableHeatWarning", Words("InGamePanel:"));
        Run("click Driller AddOre 500");
        Build("-1 1", "Fridge");
        // A second fridge makes the net heat rate negative, which removes the warning and silences
        // the alarm.
        Assert.DoesNotContain("VisableHeatWarning", Words("InGamePanel:"));
        Assert.False(Alarm);
        Rig.CurrentHeat = 499.9f;
        Run("wait 0.2");
        // With a negative net rate, heat just below 500 falls instead of reaching the maximum.
        Assert.InRange(Rig.CurrentHeat, 499, 499.9f);
        Assert.Empty(Active("Explosion_Pool"));
        Run("click Driller AddOre 500");
        Build("0 2", "DrillHead");
        Run("click Driller AddOre 500");
        Build("0 3", "DrillHead");
        // Two more drill heads make the net rate positive again, so heat at 499.9 goes over 500
        // within 0.1 s.
        Assert.Contains("VisableHeatWarning", Words("InGamePanel:"));
        Rig.CurrentHeat = 499.9f;
        Run("wait 0.1");
        Assert.NotEmpty(Active("Explosion_Pool"));
    }

    [Fact]
    public void Rule_GoldRatioAndDiamondsStepByDepth()
    {
        Save();
        Play();
        DiveTo(399.5f);
        Assert.Contains("GoldRatio=\"x 1\"", Line("InGamePanel:"));
        Assert.Contains("Diamond=0", Words("InGamePanel:"));
        // From depth 400 the gold ratio grows by 0.2 every 200 units; diamonds reach 2, 4 and 6,
        // then 9, as 1000 gives 3 at once.
        var steps = new[] { (401.5f, "x 1.2", 2), (599.5f, "x 1.2", 2), (601.5f, "x 1.4", 4), (801.5f, "x 1.6", 6), (1001.5f, "x 1.8", 9) };
        foreach (var (depth, ratio, diamonds) in steps)
        {
            DiveTo(depth);
            Assert.Contains("GoldRatio=\"" + ratio + "\"", Line("InGamePanel:"));
            Assert.Contains("Diamond=" + diamonds, Words("InGamePanel:"));
        }
        // The text panel shows the last step reached: the ratio 1.8 and the 3 diamonds it gave.
        Assert.Equal("X 1.8", Get<TextPanel>().goldText.text);
        Assert.Equal("+ 3", Get<TextPanel>().diamondText.text);
    }

    [Fact]
    public void Rule_ResultsGoldByRatioBestOnlyWhenHigherRateOnTwentieth()
    {
        Save(new { BestScore = 401, GameTime = 19 });
        Play();
        DiveTo(401.5f);
        Run("click Driller AddOre 10");
        Surrender();
        // Gold is the ore times the ratio of 1.2 at depth 401, with the fraction dropped.
        int gold = (int)(1.2f * Rig.SumOre);
        // Equalling the best of 401 is not a new best, so the badge stays hidden and BestScore
        // stays 401.
        Assert.False(Get<RewardPanel>().newScoreTween.isIn);
        string said = Run("wait 1.7");
        // This is the 20th run (GameTime was 19), so the results ask for a rating.
        Assert.Contains("Alert: Rate us: Do you enjoy the game? Please rate it! [OK] [Not now]", said);
        Assert.Equal("RewardPanel: Gold=" + gold + " Diamond=0 Distance=401 BestDistance=401", Line("RewardPanel:"));
        Assert.Equal(401, Saved("BestScore").GetInt32());
        Assert.Equal(1000 + gold, Saved("Gold").GetInt32());
        // Answering OK opens the game's store page.
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.obmelin.crazydriller", Run("answer OK"));
    }
}
