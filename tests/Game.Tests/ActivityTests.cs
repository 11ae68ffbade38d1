// The timed-event jobs: the new-server events pad and the festival pad, filled by the server's event info, with claims sent back.
using System;
using Xunit;

public class ActivityTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    // The next c2s_get_ract that claims (tp 4), past the info requests (tp 3) the pads send when shown.
    string NextClaim()
    {
        string r;
        while ((r = g.WaitFor("c2s_get_ract")) != null && r.StartsWith("{\"tp\":3")) { }
        return r;
    }

    [Fact]
    public void NewServerPadShowsLevelRushAndClaimsARow()
    {
        g.Open(open_window_type.NewServerActivePanel);
        Assert.Equal("{\"tp\":3,\"ractid\":1,\"awdid\":0,\"idx\":0}", g.WaitFor("c2s_get_ract"));
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":1,\"awdacts\":[{\"id\":1,\"tar\":[{\"tid\":1,\"leftcnt\":99,\"selfgot\":true},{\"tid\":2,\"leftcnt\":49}]}]}");
        Pad_NewServerActive pad = GUIManager.NewServerActive;
        Assert.Equal("Reach level 30\n[2c7400]( 49/50)", pad.ContentTitle[1].text);
        Assert.Equal(new[] { "Claimed", "Claim", "Claim" }, Array.ConvertAll(pad.ContentGetBtnLabel, l => l.text)[..3]);
        Assert.True(pad.ContentGetBtn[1].isEnabled && !pad.ContentGetBtn[2].isEnabled);

        g.Click("UI Root/Pad_NewServerActive/ContentGetBtn1");
        Assert.Equal("{\"tp\":4,\"ractid\":1,\"awdid\":2,\"idx\":102}", NextClaim());
        g.Send("s2c_get_ract_res", "{\"tp\":4,\"ractid\":1,\"tid\":2,\"leftcnt\":48,\"selfgot\":true}");
        Assert.Equal("Claimed", pad.ContentGetBtnLabel[1].text);
        Assert.Contains("label=\"X10\"", g.Dump("UI Root/GetItmSuccess"));
    }

    [Fact]
    public void FestivalPadShowsLoginDaysAndClaimsADay()
    {
        GUIManager.FestivalPanel.ShowPad(true);
        g.Frames();
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":21,\"awdacts\":[{\"id\":21,\"tar\":[{\"tid\":1,\"selfgot\":true}]},{\"id\":22}]}");
        Pad_FestivalActive pad = GUIManager.FestivalPanel;
        Assert.Equal("Festival day 2", pad.Content1_Obj[1].GetComponent<UILabel>().text);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(pad.Content1_Obj, o => o.transform.Find("GetBtn").GetComponent<UIButton>().isEnabled)[..3]);

        g.Click("UI Root/Pad_FestivalActive/Content1_GetBtn1");
        Assert.Equal("{\"tp\":4,\"ractid\":22,\"awdid\":1,\"idx\":202}", NextClaim());
        g.Send("s2c_get_ract_res", "{\"tp\":4,\"ractid\":22,\"tid\":1,\"selfgot\":true}");
        Assert.False(pad.Content1_Obj[1].transform.Find("GetBtn").GetComponent<UIButton>().isEnabled);
    }
}
