// The levels jobs as a user drives them: entering a level, its guide, its end, the instance clock and cutscenes, PK and quickbar.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test, so every test gets its own GameFixture, disposed by
/// Dispose.
/// </summary>
public class LevelsJobTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    static long Now { get { return NetSocket.Connection.cur_server_tm / 1000; } }

    /// <summary>
    /// more is spliced in just before the closing brace, so it must begin with a comma, as in
    /// ",\"sidept\":[...]". Empty leaves the object as it is.
    /// </summary>
    void Enter(int ltpid, string more = "") { g.Send("s2c_enter_lvl_res", "{\"ltpid\":" + ltpid + ",\"llid\":7,\"diff_lvl\":1,\"end_tm\":" + (Now + 600) + more + "}"); }

    /// <summary>
    /// Unlike the guide tests, paths here are relative to UI Root itself, so they name the panel
    /// too.
    /// </summary>
    static string Text(string path) { return EngineHost.FindPath("UI Root/" + path).GetComponent<UILabel>().text; }

    /// <summary>
    /// Text of the system confirmation dialog that most leave and buy actions open first.
    /// </summary>
    string Tip { get { return Text("UIToolTipManager/SystemTip/Text"); } }

    /// <summary>
    /// Confirms the open system dialog; most requests below are sent only after this click.
    /// </summary>
    void Ok() { g.Click("UI Root/UIToolTipManager/SystemTip/OK"); }

    [Fact]
    public void CopyMapLevelAsksForTheEntryCostThenEnters()
    {
        // No free entries for Arena (ltpid 9001, diff 1), so clicking the level must ask about the
        // ingot cost instead of entering.
        g.Send("s2c_lvl_cnt_info", "{\"cnts\":[{\"ltpid\":9001,\"diff\":1,\"free_cnt\":0}]}");
        g.Open(open_window_type.CopyMapPanel);
        g.Click("UI Root/pad_CopyMap/Levels/9001");
        Assert.Equal("No free entries left. Spend 20 ingots to enter Arena? (1 left)", Tip);
        Ok();
        Assert.Contains("\"ltpid\":9001", g.WaitFor("c2s_enter_lvl"));
    }

    [Fact]
    public void EntryChecksAskForItemsAndBoughtEntriesAndRefuseATeamLevelNotOpened()
    {
        // The bag holds three of tpid 2001, and level 112 has no free entries but two bought ones
        // left. Each level below therefore reaches a different entry check.
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":5,\"tpid\":2001,\"cnt\":3}]}");
        g.Send("s2c_lvl_cnt_info", "{\"cnts\":[{\"ltpid\":112,\"diff\":1,\"free_cnt\":0,\"buy_cnt\":2}]}");
        g.Open(open_window_type.CopyMapPanel);
        // With no team, level 120 offers to create one instead of entering.
        g.Click("UI Root/pad_CopyMap/Levels/120");
        Assert.Equal("This level needs a new team. Create one?", Tip);
        g.Send("s2c_team_info", "{\"leader\":1}");
        g.Click("UI Root/pad_CopyMap/Levels/120");
        // Once in a team, the same click is refused with a pop tip, because the leader has not
        // opened the level.
        Assert.Equal("Your team leader has not opened this level yet.", Text("UIToolTipManager/PopTip"));
        g.Click("UI Root/pad_CopyMap/Levels/111");
        // Level 111 charges one item. After OK, the plain enter request is expected with no buy
        // flag.
        Assert.Equal("Spend Health Potion*1 to enter Potion Cellar?", Tip);
        Ok();
        Assert.Contains("\"ltpid\":111", g.WaitFor("c2s_enter_lvl"));
        g.Click("UI Root/pad_CopyMap/Levels/112");
        Assert.Equal("Buy one more entry for 20 ingots? (2 left to buy today)", Tip);
        Ok();
        // Buying an entry sends the same c2s_enter_lvl with buy_enter_lvl set to 1, not a separate
        // request.
        Assert.Contains("\"buy_enter_lvl\":1", g.WaitFor("c2s_enter_lvl"));
    }

    [Fact]
    public void TowerEndLeavesForTheNextFloorAndFactionEndShowsCampPoints()
    {
        g.Send("s2c_role_info", "{\"level\":10}");
        // Chapter 1, index 3 of the tower progress; the next floor entered below is expected as
        // ltpid 113.
        g.Send("s2c_get_lvlmis_res", "{\"chapter\":1,\"idx\":3}");
        Enter(103);
        g.Send("s2c_lvl_fin", "{\"real_win\":true,\"close_tm\":" + (Now + 30) + "}");
        // close_tm is 30 s ahead, so 29 or 30 s is accepted, depending on whether a second ticks.
        Assert.Matches("^Leaving in (29|30) s$", Text("CopyEndPanel/TowerPage/TowerRemainTime"));
        g.Click("UI Root/CopyEndPanel/TowerPage/TowerToNextBtn");
        Assert.NotNull(g.WaitFor("c2s_leave_lvl"));
        // Next floor must leave the current level and then enter 113, and the end panel must be
        // hidden afterwards.
        Assert.Contains("\"ltpid\":113", g.WaitFor("c2s_enter_lvl"));
        Assert.False(GUIManager.CopyEndPanel.IsShow());
        // sidept rides in the enter answer, and the end page of faction level 501 is expected to
        // show camp 1's 1200 points.
        Enter(501, ",\"sidept\":[{\"sideid\":1,\"pt\":1200}]");
        g.Send("s2c_lvl_fin", "{\"real_win\":true,\"close_tm\":" + (Now + 30) + "}");
        Assert.Equal("Camp 1 points: 1200", Text("CopyEndPanel/CampPage/camp1Pt"));
    }

    [Fact]
    public void DeathInALevelShowsItsLosePageThenLeaves()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        Enter(110);
        // A hit of -1000 on the 1000 hp player with die set is the death that opens the lose page.
        g.Send("s2c_attchange", "{\"iid\":5,\"hpchange\":{\"hpadd\":-1000,\"die\":true}}");
        Assert.Equal("You lost. Try again!", Text("CopyEndPanel/SimplePage/loseLabel"));
        // No click is made: after 5 s the client must send c2s_leave_lvl by itself.
        g.Wait(5);
        Assert.NotNull(g.WaitFor("c2s_leave_lvl"));
    }

    [Fact]
    public void ResultOfALevelWithoutDifficultiesShowsWithoutRewards()
    {
        Enter(105);
        g.Send("s2c_lvl_fin", "{\"real_win\":true,\"close_tm\":" + (Now + 30) + "}");
        Assert.Matches("^Leaving in (29|30) s$", Text("CopyEndPanel/SimplePage/RemainTime"));
        // Level 105 has no difficulties, so the first reward slot stays hidden on the win page.
        Assert.False(EngineHost.FindPath("UI Root/CopyEndPanel/SimplePage/bagitems0").activeInHierarchy);
    }

    [Fact]
    public void CrossBossTimerRunsAndBuyingTimeSendsTheAddTimeRequest()
    {
        g.Send("s2c_role_info", "{\"yb\":100,\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        // The cross-server hall is opened before entering 9002, which the cross boss guide is
        // expected to need.
        g.Open(open_window_type.CrossServiceHall);
        Enter(9002);
        g.Wait(1);
        // After 1 s about 599 s remain, which is 00:09:59, so only "00:09:5" is checked.
        Assert.StartsWith("00:09:5", Text("CopyGuidePanel/CrossBoss/timeText"));
        Assert.EndsWith("Swamp Lord[-][/url][/u]  Alive", Text("CopyGuidePanel/CrossBoss/BossBlood0"));
        for (int i = 1; i <= 4; i++)
        {
            g.Click("UI Root/CopyGuidePanel/CrossBoss/GotoKillBoss/" + i);
            // Goto buttons 1 to 4 are expected to put the player at x 40, 50, 60 and 70 in turn.
            Assert.Equal(30 + 10 * i, PlayController.Instance.transform.position.x);
        }
        g.Click("UI Root/CopyGuidePanel/CrossBoss/BuyDelayTimeBtn");
        Assert.Equal("Spend 30 ingots to extend the time?", Tip);
        Ok();
        // Extending time sends tp 44, subtp 1 with add_time_id 2, only after the 30 ingot prompt
        // is confirmed.
        Assert.Matches("^{\"tp\":44,\"subtp\":1,.*\"add_time_id\":2", g.WaitFor("c2s_ply_msg"));
    }

    [Fact]
    public void CrossBossAutoBuyBuysTimeOnceAtThirtySecondsLeft()
    {
        g.Send("s2c_role_info", "{\"yb\":100,\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        g.Open(open_window_type.CrossServiceHall);
        // 32 s left. The 4 s wait crosses the 30 s mark once, and Single demands exactly one tp 44
        // request.
        g.Send("s2c_enter_lvl_res", "{\"ltpid\":9002,\"llid\":7,\"diff_lvl\":1,\"end_tm\":" + (Now + 32) + "}");
        g.Click("UI Root/CopyGuidePanel/CrossBoss/autoBuy");
        g.Wait(4);
        Assert.Single(g.Requests, r => r.StartsWith("c2s_ply_msg {\"tp\":44,"));
    }

    [Fact]
    public void FactionGuideAsksForTheBoardOnceAndShowsSideTotals()
    {
        Enter(108, ",\"sidept\":[{\"sideid\":1,\"pt\":1200},{\"sideid\":2,\"pt\":900}]");
        // The totals come from sidept in the enter answer: side 1 shows as GoodSide and side 2 as
        // BadSide.
        Assert.Equal("1200", Text("CopyGuidePanel/Fight/GoodSide"));
        Assert.Equal("900", Text("CopyGuidePanel/Fight/BadSide"));
        g.Frames();
        // Several frames have run, yet the board must have been requested only once.
        Assert.Single(g.Requests, r => r.StartsWith("c2s_lvl_pvpinfo_board "));
        g.Click("UI Root/CopyGuidePanel/Fight/btn_exit");
        Assert.Equal("Leave the battle?", Tip);
    }

    [Fact]
    public void TreasureHudBuysTimeAndAutoBuysAtThirtySeconds()
    {
        Enter(109);
        g.Click("UI Root/CopyGuidePanel/GetTreasure/BuyDelayTimeBtn");
        Assert.Equal("Spend 20 ingots to extend the time?", Tip);
        Ok();
        // Ingots were never set, so confirming the 20 ingot extension must lead to the top-up
        // prompt instead of a request.
        Assert.Equal("Not enough ingots. Go to the shop to top up?", Tip);
        g.Send("s2c_role_info", "{\"yb\":100}");
        // Re-entering with 32 s left resets the clock for the auto-buy check below. The 100 ingots
        // now cover the cost.
        g.Send("s2c_enter_lvl_res", "{\"ltpid\":109,\"llid\":7,\"diff_lvl\":1,\"end_tm\":" + (Now + 32) + "}");
        g.Click("UI Root/CopyGuidePanel/GetTreasure/autoBuy");
        g.Wait(3);
        Assert.Contains("\"tp\":44", g.WaitFor("c2s_ply_msg"));
    }

    [Fact]
    public void BossPointCountsExpAndKillsAndAsksBeforeLeaving()
    {
        g.Send("s2c_role_info", "{\"exp\":100}");
        Enter(106);
        // Experience was 100 on entry, so 350 shows as 250 gained in this level.
        g.Send("s2c_role_info", "{\"exp\":350}");
        Assert.Equal("250", Text("CopyGuidePanel/Point/ExpLabel"));
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":5801,\"hp\":100,\"max_hp\":100}]}");
        // Killing monster 801 in the level raises the kill count to 1.
        g.Send("s2c_attchange", "{\"iid\":801,\"hpchange\":{\"hpadd\":-100,\"die\":true}}");
        Assert.Equal("1", Text("CopyGuidePanel/Point/num"));
        g.Click("UI Root/CopyGuidePanel/Point/btn_exit");
        Assert.Equal("Leave this level?", Tip);
    }

    [Fact]
    public void PracticeBuysItsExpItemAndAutoGameAttacksTheNearestMonster()
    {
        g.Send("s2c_role_info", "{\"yb\":100,\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":100,\"sklvl\":1}]}");
        Enter(105);
        g.Click("UI Root/CopyGuidePanel/Practice/BuyItem");
        Assert.Equal("Buy Training Pill x1 for 10 ingots?", Tip);
        Ok();
        // Buying the experience item sends c2s_buy_itm for tpid 2011 after the 10 ingot prompt.
        Assert.Contains("\"tpid\":2011", g.WaitFor("c2s_buy_itm"));
        // One monster sits at 9000,9000 and the other at 2100,3000. Auto-game must cast the only
        // known skill, 100, at 802.
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"x\":9000,\"y\":9000},{\"iid\":802,\"mid\":1002,\"x\":2100,\"y\":3000}]}");
        g.Click("UI Root/CopyGuidePanel/Practice/AutoGame");
        Assert.Equal("{\"sid\":100,\"to_iid\":802}", g.WaitFor("c2s_cast_skill"));
    }

    [Fact]
    public void TowerFloorPageFollowsTheServersProgress()
    {
        g.Send("s2c_get_lvlmis_res", "{\"chapter\":1,\"idx\":3}");
        g.Open(open_window_type.CopyMapPanel);
        // With chapter 1, index 3 cleared, floor cell 4 reads "Floor 4", progress reads 3/4 and
        // the reset count 1.
        Assert.Equal("Floor 4", Text("pad_CopyMap/_NineContent/FatherPos/4/child3"));
        Assert.Equal("3/4层", Text("pad_CopyMap/_NineContent/CarAnnMax"));
        Assert.Equal("1", Text("pad_CopyMap/_NineContent/ResetCnt"));
    }

    [Fact]
    public void ChestClickWalksThereAndTheCollectedCountFollowsTheServer()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        Enter(104);
        // respawn_tm 0 marks chest 5703 as ready, so clicking its row walks the player there.
        g.Send("s2c_ply_msg", "{\"tp\":28,\"subtp\":2,\"mons\":[{\"mon_id\":5703,\"respawn_tm\":0}]}");
        g.Wait(2);
        g.Click("UI Root/CopyGuidePanel/Treasure/Items0/5703");
        Vector3 p = PlayController.Instance.transform.position;
        // The player must end within x 12 to 17 and z 8 to 12, a window around the chest. The
        // position goes into the failure message.
        Assert.True(p.x >= 12 && p.x <= 17 && p.z >= 8 && p.z <= 12, p.ToString());
        g.Click("UI Root/CopyGuidePanel/Treasure/Items0/5703");
        // A second click while standing at the chest only pops a tip.
        Assert.Equal("You are already at the chest.", Text("UIToolTipManager/PopTip"));
        Assert.Equal("0/10", Text("CopyGuidePanel/Treasure/countLabel"));
        g.Send("s2c_collect_itm_res", "{\"ltpid\":104,\"collect_cnt\":3}");
        // The collected count follows the server's collect_cnt: 3 of 10.
        Assert.Equal("3/10", Text("CopyGuidePanel/Treasure/countLabel"));
        g.Click("UI Root/CopyGuidePanel/Treasure/btn_exit");
        Assert.Equal("Leave the treasure vault?", Tip);
    }

    [Fact]
    public void ArenaCountsDownWithTheJoystickLocked()
    {
        Enter(9001);
        Assert.StartsWith("[timer", Text("CopyGuidePanel/Pvp/time321"));
        // The 3-2-1 countdown runs on entering the arena, and the ready flag holds only until it
        // ends, checked again after 4 s.
        Assert.True(PvpGuide.InPvpReadyTime);
        g.Wait(4);
        Assert.False(PvpGuide.InPvpReadyTime);
    }

    [Fact]
    public void InstanceClockCountsDownAndLeaveAsksFirst()
    {
        Enter(115);
        g.Wait(2);
        // end_tm is 600 s ahead, yet after 2 s this clock is expected below a minute, at 00:00:5x.
        Assert.StartsWith("00:00:5", Text("Pad_cutscene/clock/timeRemain"));
        g.Click("UI Root/Pad_cutscene/LevaBtn");
        Assert.Equal("Leave the level?", Tip);
        Ok();
        Assert.NotNull(g.WaitFor("c2s_leave_lvl"));
        // Confirming leave sends the request and hides the guide panel.
        Assert.False(GUIManager.CopyGuidePanel.IsShow());
        Enter(116);
        // Level 116 shows no clock, but its exit button still asks before leaving.
        Assert.False(EngineHost.FindPath("UI Root/Pad_cutscene/clock").activeInHierarchy);
        g.Click("UI Root/Pad_cutscene/exitBtn");
        Assert.Equal("Leave the level?", Tip);
    }

    [Fact]
    public void LevelCutsceneTalksTeachesAndEnds()
    {
        Enter(115);
        // At 12 s the cutscene dialogue and the joystick hint show. The 5 s and 4 s waits below
        // reach the titan hint and then the end texture.
        g.Wait(12);
        Assert.Equal("The valley is quiet. Too quiet.", Text("Pad_cutscene/NpcModelPanelTrs/LeftFrame/LeftWord"));
        Assert.Equal("Drag the joystick to move.", Text("Pad_cutscene/guidgo/showwords"));
        g.Wait(5);
        Assert.Equal("Tap the titan icon to awaken its power.", Text("Pad_cutscene/taitanBtn_Skill/skillGuidWords/guidStr"));
        g.Wait(4);
        Assert.True(EngineHost.FindPath("UI Root/Pad_cutscene/endtexture").activeInHierarchy);
    }

    [Fact]
    public void CombatTutorialPointsAtTheSkillButtonThenShowsTheBooks()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":101,\"sklvl\":1}]}");
        Enter(117);
        // With skill 101 known, tutorial level 117 points at the skill button at once.
        Assert.Equal("Tap the skill button to strike.", Text("Pad_cutscene/guidgo/showwords"));
        Assert.True(EngineHost.FindPath("UI Root/Pad_cutscene/guidgo").activeInHierarchy);
        g.Wait(6);
        // After 6 s the hint is hidden and the tutorial panel records the skill button as clicked.
        Assert.False(EngineHost.FindPath("UI Root/Pad_cutscene/guidgo").activeInHierarchy);
        Assert.True(GUIManager.TutorialPanel.ExpSkillBtnClicked);
    }

    [Fact]
    public void PkStateFollowsTheStageUnlessTheLevelLocksIt()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":1,\"carr\":1,\"sex\":1,\"hp\":1000}");
        // Receiving role info for cid 1 makes the client ask for its saved config.
        Assert.NotNull(g.WaitFor("c2s_get_conf"));
        Enter(119);
        // Level 119 gets the same stage trigger as 101 below but must send no PK change. The
        // Single check afterwards proves it.
        g.Send("s2c_ply_msg", "{\"tp\":28,\"subtp\":2,\"tmtrigs\":[{\"showid\":3,\"tm\":" + (Now + 60) + "}]}");
        Enter(101);
        g.Send("s2c_ply_msg", "{\"tp\":28,\"subtp\":2,\"tmtrigs\":[{\"showid\":3,\"tm\":" + (Now + 60) + "}]}");
        // In level 101, trigger showid 3 must switch PK on with pk_state 1.
        Assert.Equal("{\"tp\":1,\"pk_state\":1}", g.WaitFor("c2s_set_pk_state"));
        Assert.Single(g.Requests, r => r.StartsWith("c2s_set_pk_state "));
        g.Send("s2c_set_pk_state_res", "{\"pk_state\":1}");
        // Only the server's answer changes the PK label, not the request.
        Assert.Equal("PK", Text("MainGUIPanel/pkState"));
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":101,\"sklvl\":1}]}");
        // Skill 102 is new in the second list. After 3 s the client must commit a quickbar placing
        // it at pos 51.
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":101,\"sklvl\":1},{\"skid\":102,\"sklvl\":1}]}");
        g.Wait(3);
        Assert.Contains("{\"id\":102,\"pos\":51,\"linktp\":1}", g.WaitFor("c2s_commit_conf"));
        // The server's config reverses the slots to 102 at 50 and 101 at 51, and skillbutton1 is
        // expected to show skill_icebolt afterwards.
        g.Send("s2c_get_conf_res", "{\"quickbar\":[{\"id\":102,\"pos\":50,\"linktp\":1},{\"id\":101,\"pos\":51,\"linktp\":1}]}");
        Assert.Contains("skillicon sprite=skill_icebolt", g.Dump("UI Root/MainGUIPanel/skillPad/skillbutton1"));
    }
}
