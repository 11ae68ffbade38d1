// The marriage pad's proposal job and the dice board's roll job, driven through Pad_Marry and PlayCrapsPanel.
using System;
using UnityEngine;
using Xunit;

public class MarryCrapsTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    // The next dice-board request of this kind, skipping others (each enable of the board asks for it again).
    string Richman(int subtp)
    {
        for (string r = g.WaitFor("c2s_ply_msg"); r != null; r = g.WaitFor("c2s_ply_msg"))
            if (r.StartsWith("{\"tp\":61,\"subtp\":" + subtp + ",")) return r;
        return null;
    }

    [Fact]
    public void ProposingToAnOnlineFriendSendsTheProposalWithTheRing()
    {
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":9,\"tpid\":1501,\"cnt\":1}]}");
        g.Send("s2c_buddy_list", "{\"tp\":1,\"buddies\":[{\"fcid\":7,\"name\":\"Alice\",\"lvl\":60,\"carr\":1,\"carrlvl\":1,\"sex\":1,\"online\":1}," +
            "{\"fcid\":8,\"name\":\"Bob\",\"lvl\":30,\"online\":1}]}");
        g.Open(open_window_type.MarryPanel);
        string page = g.Dump("UI Root/Pad_Marry/_getMarryPage");
        Assert.Contains("label=\"Alice\"", page);
        Assert.DoesNotContain("Bob", page);
        Assert.Contains("label=\"Silver Ring\"", page);

        g.Click("UI Root/Pad_Marry/_getMarryPage/friendGrid/Alice");
        g.Click("UI Root/Pad_Marry/_getMarryPage/BtnPropose");
        Assert.Equal("Propose to Alice (female, Lv 60, class Warrior)?", EngineHost.FindPath("UI Root/UIToolTipManager/SystemTip/Text").GetComponent<UILabel>().text);
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.Equal("{\"tp\":2,\"cid\":7,\"id\":0,\"tpid\":1501,\"cnt\":1,\"agree\":0,\"autobuy\":0}", g.WaitFor("c2s_marry"));
    }

    [Fact]
    public void RollingTheDiceWalksThePieceToTheServersStep()
    {
        g.Open(open_window_type.PlayCrapsPanel);
        PlayCrapsPanel pad = GUIManager.PadPlayCraps;
        Assert.NotNull(Richman(1));
        Assert.Single(g.Requests, r => r.StartsWith("c2s_ply_msg {\"tp\":61,\"subtp\":1,"));
        g.Send("s2c_ply_msg", "{\"tp\":61,\"subtp\":1,\"cur_gate\":1,\"cur_step\":1,\"richman_leftcnt\":3}");
        Assert.Equal("Rolls left:3", pad.leftTimes.text);
        Transform tiles = pad.BoxList;
        Assert.Equal(tiles.Find("1").position, pad.RoleTrs.position);

        g.Click("UI Root/PlayCrapsPanel/BtnRoll");
        Assert.NotNull(Richman(4));
        g.Send("s2c_ply_msg", "{\"tp\":61,\"subtp\":4,\"mov_to_step\":4,\"num\":3}");
        g.Wait(10);
        Assert.True(Vector3.Distance(tiles.Find("4").position, pad.RoleTrs.position) < 1f);
        Assert.NotNull(Richman(5));
        g.Send("s2c_ply_msg", "{\"tp\":61,\"subtp\":5,\"cur_gate\":1,\"cur_step\":4}");
        Assert.Equal(0f, pad.CurStep.value);
    }
}
