// The level-end job: the server's level result shows the result pad with the level's rewards, then leaves the level when its time is up.
using System;
using UnityEngine;
using Xunit;

public class LevelEndTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void WinShowsTheResultPadWithItsRewardsThenLeaves()
    {
        long now = NetSocket.Connection.cur_server_tm / 1000;
        g.Send("s2c_enter_lvl_res", "{\"ltpid\":110,\"llid\":7,\"diff_lvl\":1,\"end_tm\":" + (now + 600) + "}");
        g.Send("s2c_lvl_fin", "{\"real_win\":true,\"close_tm\":" + (now + 30) + "}");
        Assert.True(GUIManager.CopyEndPanel.SimplePage.activeInHierarchy);
        string items = g.Dump("UI Root/CopyEndPanel");
        Assert.Contains("sprite=icon_exp", items);
        Assert.Contains("label=\"200\"", items);
        Assert.Contains("sprite=icon_gold", items);
        Assert.Contains("sprite=icon_ring1", items);
        Assert.Matches("^Leaving in (29|30) s$", GUIManager.CopyEndPanel.RemainTime.text);
        g.Wait(31);
        Assert.NotNull(g.WaitFor("c2s_leave_lvl"));
    }
}
