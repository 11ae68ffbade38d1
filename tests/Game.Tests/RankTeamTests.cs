// The team ready check (the rank pad and the cross-server hall are in RanksJobTests).
using System;
using UnityEngine;
using Xunit;

public class RankTeamTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    // A free slot shows no name, head, Leader badge or wait mark.
    static void Free(playerItem p) { Assert.False(p.PlayerName.gameObject.activeInHierarchy || p.headSpriteName.gameObject.activeInHierarchy || p.Leader.activeInHierarchy || p.wait.activeInHierarchy); }

    string Tip() { return EngineHost.FindPath("UI Root/UIToolTipManager/PopTip").GetComponent<UILabel>().text; }

    [Fact]
    public void ReadyCheckConfirmsMemberAndNamesTheOthersAtTimeout()
    {
        // Own cid is 2 and the leader is cid 1. The team info lists no members, so the confirm
        // list alone fills the slots.
        g.Send("s2c_role_info", "{\"cid\":2}");
        g.Send("s2c_team_info", "{\"leader\":1,\"members\":[]}");
        g.Send("s2c_team_confirm", "{\"members\":[{\"cid\":2,\"name\":\"Me\"},{\"cid\":1,\"name\":\"Lead\"},{\"cid\":3,\"name\":\"Cara\"}]}");
        Pad_TeamConfirm pad = GUIManager.TeamConfirmPanel;
        Assert.True(pad.isShow && pad.YesBtn.activeSelf && !pad.NoBtn.activeSelf);
        // Slots are ordered leader first, then self in green markup, then the rest, not in message
        // order. The leader's slot starts ready.
        Assert.Equal(new[] { "Lead", "[00ff00]Me[-]", "Cara" }, Array.ConvertAll(pad.playerItems, p => p.PlayerName.text)[..3]);
        Assert.True(pad.playerItems[0].Leader.activeSelf && pad.playerItems[0].ready.activeSelf);
        Assert.All(pad.playerItems[3..], Free);

        g.Click("UI Root/Pad_TeamConfirm/YesBtn");
        Assert.Equal("{\"agree\":true,\"cid\":2}", g.WaitFor("c2s_team_confirm"));
        g.Send("s2c_create_team_res", "{\"cid\":2}");
        // The create_team_res for cid 2 marks own slot 1 ready and swaps the Yes button for the
        // ready mark.
        Assert.True(pad.ReadyOk.activeSelf && !pad.YesBtn.activeSelf && pad.playerItems[1].ready.activeSelf);

        g.Wait(5);
        // The countdown starts at 20: 5 seconds in, 15 remain. At 20 the pad closes, the team
        // panel shows, and Cara, the one member never marked ready, is named in the tip.
        Assert.Equal("[00ff00]15[-] s left", pad.LableBackTime.text);
        g.Wait(15);
        Assert.False(pad.isShow);
        Assert.True(GUIManager.Teampanel.isShow);
        Assert.Equal("Cara is not ready.", Tip());

        // A second check with two members redraws the same pad. Own slot is back to waiting, and
        // the third slot, Cara's before, is free again.
        g.Send("s2c_team_confirm", "{\"members\":[{\"cid\":2,\"name\":\"Me\"},{\"cid\":1,\"name\":\"Lead\"}]}");
        Assert.Equal(new[] { "Lead", "[00ff00]Me[-]" }, Array.ConvertAll(pad.playerItems, p => p.PlayerName.text)[..2]);
        Assert.True(pad.playerItems[1].PlayerName.gameObject.activeInHierarchy && pad.playerItems[1].wait.activeInHierarchy);
        Assert.All(pad.playerItems[2..], Free);
    }
}
