// The rank pad (server pages fill rows, tabs ask for their list), the team ready check and the cross-server arena hall.
using System;
using UnityEngine;
using Xunit;

public class RankTeamTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    string Tip() { return EngineHost.FindPath("UI Root/UIToolTipManager/PopTip").GetComponent<UILabel>().text; }

    [Fact]
    public void ReadyCheckConfirmsMemberAndNamesTheOthersAtTimeout()
    {
        g.Send("s2c_role_info", "{\"cid\":2}");
        g.Send("s2c_team_info", "{\"leader\":1,\"members\":[]}");
        g.Send("s2c_team_confirm", "{\"members\":[{\"cid\":2,\"name\":\"Me\"},{\"cid\":1,\"name\":\"Lead\"},{\"cid\":3,\"name\":\"Cara\"}]}");
        Pad_TeamConfirm pad = GUIManager.TeamConfirmPanel;
        Assert.True(pad.isShow && pad.YesBtn.activeSelf && !pad.NoBtn.activeSelf);
        Assert.Equal(new[] { "Lead", "[00ff00]Me[-]", "Cara" }, Array.ConvertAll(pad.playerItems, p => p.PlayerName.text)[..3]);
        Assert.True(pad.playerItems[0].Leader.activeSelf && pad.playerItems[0].ready.activeSelf);

        g.Click("UI Root/Pad_TeamConfirm/YesBtn");
        Assert.Equal("{\"agree\":true,\"cid\":2}", g.WaitFor("c2s_team_confirm"));
        g.Send("s2c_create_team_res", "{\"cid\":2}");
        Assert.True(pad.ReadyOk.activeSelf && !pad.YesBtn.activeSelf && pad.playerItems[1].ready.activeSelf);

        g.Wait(5);
        Assert.Equal("[00ff00]15[-] s left", pad.LableBackTime.text);
        g.Wait(15);
        Assert.False(pad.isShow);
        Assert.True(GUIManager.Teampanel.isShow);
        Assert.Equal("Cara is not ready.", Tip());
    }

    [Fact]
    public void RankPageFillsRowsAndTabAsksForItsList()
    {
        g.Send("s2c_role_info", "{\"cid\":1}");
        g.Open(open_window_type.RankPanel);
        // The first tab asks for its list, and the class filter ("All") turning on asks again.
        for (int i = 0; i < 2; i++) Assert.Equal("{\"rnk_tp\":30,\"begin_idx\":0,\"end_idx\":10,\"carr\":0}", g.WaitFor("c2s_get_rank_info"));
        g.Send("s2c_get_rank_info_res", "{\"rnk_tp\":30,\"begin_idx\":0,\"self_idx\":2,\"infos\":[" +
            "{\"cid\":7,\"name\":\"Aria\",\"camp\":1,\"carr\":2,\"rnkv\":9000},{\"cid\":1,\"name\":\"Me\",\"camp\":1,\"carr\":1,\"rnkv\":8000}]}");
        pad_rank pad = GUIManager.PadRank;
        Assert.Equal(new[] { "1", "Aria[-]", "1", "Sword", "9000" }, Array.ConvertAll(pad.rankChild[0].labels, l => l.text));
        Assert.Equal("2", pad.rankChild[1].labels[0].text);
        Assert.Equal("", pad.rankChild[2].labels[1].text);
        Assert.Equal("My rank :", pad.MyRank.text);
        Assert.Equal("[y2]", pad.RankValue.text);

        g.Click("UI Root/pad_rank/tabs/Level");
        Assert.Equal("{\"rnk_tp\":10,\"begin_idx\":0,\"end_idx\":10,\"carr\":0}", g.WaitFor("c2s_get_rank_info"));
        Assert.Equal("Level", pad.contentLabel[4].text);
    }

    [Fact]
    public void CrossHallShowsArenaRecordAndStartsMatching()
    {
        Pad_CrossServiceHall pad = GUIManager.crossServiceHall;
        pad.ShowPad(true);
        g.Frames();
        Assert.NotNull(g.WaitFor("c2s_get_arena_info"));
        g.Send("s2c_arena", "{\"id\":1,\"fcnt\":20,\"win\":12,\"lose\":6,\"pt\":1200}");
        Assert.Equal("20\n12\n6\n2\n60.0%", pad.MyRecordValueLab.text);
        Assert.Equal("silver", pad.MyRankIcon.spriteName);
        Assert.Equal("Fights left today: 5", pad.LeftTimesLab.text);

        g.Click("UI Root/Pad_CrossServiceHall/StartMatchBtn");
        Assert.Equal("{\"id\":1,\"multi\":false,\"cancel\":false}", g.WaitFor("c2s_check_in_lvl"));
        g.Send("s2c_check_in_lvl_res", "{\"matched\":false}");
        Assert.True(pad.matchCtrl.gameObject.activeSelf);
        g.Send("s2c_check_in_lvl_res", "{\"matched\":true,\"name\":\"Rival\"}");
        Assert.Equal("Rival", pad.matchCtrl.EnemyName.text);
    }
}
