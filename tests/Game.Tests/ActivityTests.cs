// The new-server level rush: the events pad filled by the server's event info, with a claim sent back.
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
}
