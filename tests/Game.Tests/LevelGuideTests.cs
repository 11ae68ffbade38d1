// The in-level guides: entering a level shows the guide its config names, and the server's level messages update it.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so every test gets its own GameFixture, and Dispose
/// tears it down afterwards.
/// </summary>
public class LevelGuideTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    /// <summary>
    /// Server clock in whole seconds, the unit that end_tm, tm and respawn times use in the faked
    /// messages. For example, 12,345,678 ms gives 12,345.
    /// </summary>
    static long Now { get { return NetSocket.Connection.cur_server_tm / 1000; } }

    /// <summary>
    /// Fakes the server's enter-level answer for level type ltpid, with an end time 600 s ahead.
    /// llid and diff_lvl are fixed, so tests differ only by ltpid.
    /// </summary>
    void Enter(int ltpid) { g.Send("s2c_enter_lvl_res", "{\"ltpid\":" + ltpid + ",\"llid\":7,\"diff_lvl\":1,\"end_tm\":" + (Now + 600) + "}"); }

    /// <summary>
    /// Reads a label under CopyGuidePanel, so paths here are relative to that panel.
    /// </summary>
    static string Text(string path) { return EngineHost.FindPath("UI Root/CopyGuidePanel/" + path).GetComponent<UILabel>().text; }

    [Fact]
    public void BattleStagesFollowTheServersTriggers()
    {
        Enter(101);
        // Entering level 101 must make the client itself ask the server for the stage triggers (tp
        // 28, subtp 2) before any reply is faked.
        Assert.Contains("\"tp\":28,\"subtp\":2", g.WaitFor("c2s_ply_msg"));
        // Two timed triggers: showid 1 at +2 s and showid 2 at +60 s. Stage 1 shows at once, and
        // stage 2 is expected only after the wait below passes the +2 s trigger.
        g.Send("s2c_ply_msg", "{\"tp\":28,\"subtp\":2,\"tmtrigs\":[{\"showid\":1,\"tm\":" + (Now + 2) + "},{\"showid\":2,\"tm\":" + (Now + 60) + "}]}");
        Assert.Equal("Battlefield", Text("Battle/title"));
        Assert.Equal("Stage 1: Gather", Text("Battle/stuas"));
        Assert.Equal("Hold your ground until the gate opens.", Text("Battle/des"));
        // Three seconds is past the +2 s trigger but far short of +60 s. Stage 2 must therefore
        // come from the trigger that has already fired.
        g.Wait(3);
        Assert.Equal("Stage 2: Storm", Text("Battle/stuas"));
        // About 597 of the 600 s are left after the wait, which is 09:57. Only the "09:5" prefix
        // is checked, so a second's drift still passes.
        Assert.StartsWith("09:5", Text("Battle/timeLabel"));
    }

    [Fact]
    public void ExitAsksThenLeavesTheLevel()
    {
        Enter(101);
        // Exit first opens the system confirmation, and only OK on it sends c2s_leave_lvl.
        g.Click("UI Root/CopyGuidePanel/Battle/btn_exit");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.NotNull(g.WaitFor("c2s_leave_lvl"));
    }

    [Fact]
    public void ClanWarProgressFollowsTheBossesHealth()
    {
        // Creates the local player, which the guide actions below need, such as the move checked
        // after btn_door.
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        Enter(102);
        // The trigger with showid 5 is expected to put clan war progress at 1/4.
        g.Send("s2c_ply_msg", "{\"tp\":28,\"subtp\":2,\"tmtrigs\":[{\"showid\":5,\"tm\":" + (Now + 300) + "}]}");
        Assert.Equal("1/4", Text("ClanWar/processLabel"));
        // Boss health: mon 1 at 0, mon 2 at 40 and mon 3 at 100. Progress moves to 2/4, and the
        // health label shows mon 2's 40%, the first boss still standing.
        g.Send("s2c_ply_msg", "{\"tp\":28,\"subtp\":3,\"mons\":[{\"mon_id\":1,\"hp_per\":0},{\"mon_id\":2,\"hp_per\":40},{\"mon_id\":3,\"hp_per\":100}]}");
        Assert.Equal("2/4", Text("ClanWar/processLabel"));
        Assert.Equal("40%", Text("ClanWar/bloodLabel"));
        Assert.Equal("[url=autokillmon_11_40_50]Defend the inner gate[/url]", Text("ClanWar/tragetLabel"));
        Assert.Equal("The outer gate fell: fall back!", Text("ClanWar/stepTipLable"));
        // After btn_door and 30 s of walking, the player must stand at x 40, z 50. These are the
        // last two numbers in the target link asserted above.
        g.Click("UI Root/CopyGuidePanel/ClanWar/btn_door");
        g.Wait(30);
        Assert.Equal(new Vector2(40, 50), new Vector2(PlayController.Instance.transform.position.x, PlayController.Instance.transform.position.z));
        g.Click("UI Root/CopyGuidePanel/ClanWar/btn_exit");
        Assert.Equal("Leave the guild war?", EngineHost.FindPath("UI Root/UIToolTipManager/SystemTip/Text").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TowerShowsItsFloorAndCountdown()
    {
        Enter(103);
        Assert.Equal("Floor 3", Text("Tower/curFloor"));
        Assert.Equal("Chapter 1", Text("Tower/curDays"));
        Assert.Equal("Trial Tower", Text("Tower/titleName"));
        Assert.Equal("The third floor's guardian hits hard.", Text("Tower/curDesc"));
        // One second may tick between entering and reading, so 10:00 and 09:59 are both accepted.
        Assert.Contains(Text("Tower/ToptimeRemain"), new[] { "10:00", "09:59" });
    }

    [Fact]
    public void FactionBoardFillsRankRowsWithPlayerNames()
    {
        Enter(108);
        // Level 108 requests the faction board on entry. Until the answer comes, the player's own
        // rank reads "Not ranked".
        Assert.NotNull(g.WaitFor("c2s_lvl_pvpinfo_board"));
        Assert.Equal("Not ranked", Text("Fight/myRank"));
        g.Send("s2c_lvl_pvpinfo_board_res", "{\"infos\":[{\"cid\":50,\"pt\":300,\"sideid\":2}]}");
        // The board names only cid 50, so the client must query that player's name before it can
        // fill the row.
        Assert.Contains("\"cid\":50", g.WaitFor("c2s_query_ply_info"));
        g.Send("s2c_query_ply_info_res", "{\"cid\":50,\"name\":\"Aria\"}");
        Assert.Equal("Aria", Text("Fight/scoreRank0/nameLabel"));
        Assert.Equal("300", Text("Fight/scoreRank0/scoreLabel"));
        // sideid 2 is expected to show as "xie" in the camp column.
        Assert.Equal("xie", Text("Fight/scoreRank0/campLabel"));
    }

    [Fact]
    public void BossLevelShowsBossAndDamageRanking()
    {
        Enter(106);
        Assert.Contains("\"tp\":45,\"subtp\":1", g.WaitFor("c2s_ply_msg"));
        Assert.Equal("[C7BA9C]Swamp Lord[-] Health 100%", Text("Point/BossBlood"));
        // The list arrives with Bo first, yet Aria's 250000 must be shown first. Damage is shown
        // in units of 10,000: 250000 gives "25w" and 120000 gives "12w".
        g.Send("s2c_ply_msg", "{\"tp\":45,\"result\":true,\"ply_fun_list\":[{\"name\":\"Bo\",\"dmg\":120000},{\"name\":\"Aria\",\"dmg\":250000}]}");
        Assert.Equal("[fff004]Aria[-]\n[fe9b00]Bo[-]\n", Text("bossHurtRank/bg/Names"));
        Assert.Equal("25w \n12w \n", Text("bossHurtRank/bg/Damages"));
    }

    [Fact]
    public void TreasureAutoBuyBuysTimeOnceAtThirtySecondsLeft()
    {
        g.Send("s2c_role_info", "{\"yb\":1000}");
        // 32 s left and 1000 ingots. After the 4 s wait about 28 s remain, so the 30 s threshold
        // is crossed exactly once.
        g.Send("s2c_enter_lvl_res", "{\"ltpid\":109,\"llid\":7,\"diff_lvl\":1,\"end_tm\":" + (Now + 32) + "}");
        g.Click("UI Root/CopyGuidePanel/GetTreasure/autoBuy");
        g.Wait(4);
        // Single fails on zero or on several tp 44 requests, so auto-buy must fire once and not on
        // every tick below 30 s.
        Assert.Single(g.Requests, r => r.StartsWith("c2s_ply_msg {\"tp\":44,"));
    }

    [Fact]
    public void TreasureMapBossesAndVaultChestsShowTheirRespawn()
    {
        Enter(109);
        Assert.Equal("[C7BA9C]([2c7400]20[-] ingots each)", Text("GetTreasure/needMoneyLabel"));
        Assert.Equal("[C7BA9C]Swamp[-]  [b60000]Swamp Lord[-]  [C7BA9C]Alive", Text("GetTreasure/BossBlood0"));
        // Boss 5902 respawns 90 s from now. After the 6 s wait about 84 s are left, which is
        // 00:01:24, so the prefix "00:01:2" is checked.
        g.Send("s2c_wrdboss_respawntm_res", "{\"bosses\":[{\"mid\":5902,\"respawntm\":" + (Now + 90) + "}]}");
        g.Wait(6);
        Assert.StartsWith("[C7BA9C]Rose Garden[-]  [b60000]Heart Guardian[-]  [C7BA9C]00:01:2", Text("GetTreasure/BossBlood1"));
        Enter(104);
        // Chest 5703 respawns in 90 s, so its row counts down from 01:30 or 01:29. Row 1 has no
        // respawn time and reads Ready.
        g.Send("s2c_ply_msg", "{\"tp\":28,\"subtp\":2,\"mons\":[{\"mon_id\":5703,\"respawn_tm\":" + (Now + 90) + "}]}");
        Assert.StartsWith("01:", Text("Treasure/Items0/status"));
        Assert.Equal("[00ff00]Ready", Text("Treasure/Items1/status"));
    }
}
