// The compose pad's job (a recipe picked, the merge request, the server's result) and the cloak exchange's.
using System;
using Xunit;

public class ComposeTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    static void Hold(uint id, uint tpid, uint cnt)
    {
        BagItem item = new BagItem();
        item.Init(new BaseItemInfo { id = id, tpid = tpid, cnt = cnt });
        PlayerManager.bagPacks.BagItemPackIndexs[id] = item;
    }

    [Fact]
    public void ComposeSendsTheRecipeWithItsStonesAndShowsTheResult()
    {
        PlayerManager.characterInfo.gold = 5000;
        Hold(1, 5101, 4);
        ComposePanel dbg = GUIManager.ComposePanel; Console.WriteLine("DBG " + (dbg._composeConf == null) + " " + (Welrovo.Game.LoadConfigManager.clientGeneralConfig.get_compose_conf_atts(0,0,0) == null));
        g.Open(open_window_type.ComposePanel);
        ComposePanel pad = GUIManager.ComposePanel;
        Assert.Equal("Gems", pad.labListType.text);
        Assert.Contains("Attack Gem Lv2", pad.labProduceItemname.text);
        Assert.Equal("Success rate: 100%", pad.labRate.text);
        Assert.Equal("1", pad.labCompNum.text);

        g.Click("UI Root/ComposePanel/buttonCompose");
        Assert.Equal("{\"id\":101,\"cost_eqps\":[],\"cost_itms\":[{\"id\":1,\"cnt\":3}],\"rate_itms\":null,\"rate_yb_id\":0}", g.WaitFor("c2s_itm_merge"));
        g.Send("s2c_itm_merge_res", "{\"res\":0,\"id\":101}");
        Assert.Equal("Compose succeeded!", GUIManager.effectManager.label.text);
        Assert.Equal("0", pad.labCompNum.text);
    }
}
