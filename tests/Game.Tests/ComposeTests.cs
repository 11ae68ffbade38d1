// The compose pad's job (a recipe picked, the merge request, the server's result) and the cloak exchange's.
using System;
using Xunit;

public class ComposeTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void ComposeSendsTheRecipeWithItsStonesAndShowsTheResult()
    {
        g.Send("s2c_role_info", "{\"gold\":5000}");
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":1,\"tpid\":5101,\"cnt\":4}]}");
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

    [Fact]
    public void CloakExchangeSendsTheCloakRecipeWithTheFragments()
    {
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":7,\"tpid\":7001,\"cnt\":12}]}");
        g.Send("s2c_get_lvlmis_res", "{\"chapter\":1}");
        g.Open(open_window_type.CloakConvertPanel);
        string row = "UI Root/CloakConvert/ClassicParent/ChildPrefab(Clone)";
        Assert.Contains("label=\"[c800ff]Azure Cloak\"", g.Dump(row + "/ItemName"));
        Assert.Contains("label=\"12\"", g.Dump(row + "/ItemNum"));
        Assert.Contains("label=\"[00FF00]5\"", g.Dump(row + "/NeeditemCnt"));

        g.Click("UI Root/CloakConvert/exchangePanel/BtnClose"); // the missing layout starts it hidden
        g.Click(row + "/BtnBuy");
        g.Click("UI Root/CloakConvert/exchangePanel/BtnMax");
        Assert.Equal("2", GUIManager.CloakConvertPanel.exchangePanel.ItemCnt.value);
        g.Click("UI Root/CloakConvert/exchangePanel/BtnExchange");
        Assert.Equal("{\"id\":201,\"cost_eqps\":null,\"cost_itms\":[{\"id\":7,\"cnt\":5}],\"rate_itms\":null,\"rate_yb_id\":0}", g.WaitFor("c2s_itm_merge"));
    }
}
