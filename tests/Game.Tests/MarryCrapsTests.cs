// The dice board's roll job, driven through PlayCrapsPanel (the marriage jobs are in MarriageJobTests).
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
