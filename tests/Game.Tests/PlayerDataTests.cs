// The player's own data from the server: the role (s2c_role_info), the bag (s2c_bag_list), buying (c2s_buy_itm, s2c_buy_itm_res) and the shop's tabs.
using System;
using UnityEngine;
using Xunit;

public class PlayerDataTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    /// <summary>
    /// Reads the UILabel text on the object at the full scene path.
    /// </summary>
    string Label(string path) { return EngineHost.FindPath(path).GetComponent<UILabel>().text; }

    [Fact]
    public void ForgeListsTheBagAndStrengthensOnceTheServerSendsGold()
    {
        // Gold 100 is too little to forge. The later role info carries only gold, and level 60 is
        // still set after it, so a partial update keeps the fields it does not send.
        g.Send("s2c_role_info", "{\"gold\":100,\"level\":60}");
        g.Send("s2c_eqp_list", "{\"eqps\":[{\"id\":77,\"tpid\":5001,\"flvl\":1}]}");
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":88,\"tpid\":5001,\"cnt\":1},{\"id\":1,\"tpid\":5101,\"cnt\":2}]}");
        g.Open(open_window_type.ForgePanel);
        // List 3 shows bag piece 88 (tpid 5001). List 2 counts the 2 stones of tpid 5101 once the
        // first slot of list 1 is picked.
        Assert.Contains("sprite=icon_sword", g.Dump("UI Root/ForgePanel/tfList3BagItems/slot0/SpriteIcon"));
        g.Click("UI Root/ForgePanel/tfList1BagItems/slot0");
        Assert.Equal("2", Label("UI Root/ForgePanel/tfList2BagItems/slot0/LabelCount"));

        g.Click("UI Root/ForgePanel/PanelStrengthen/BtnForge");
        Assert.Equal("Not enough gold.", Label("UI Root/UIToolTipManager/PopTip"));
        g.Send("s2c_role_info", "{\"gold\":1000}");
        Assert.Equal(60u, PlayerManager.characterInfo.level);
        g.Click("UI Root/ForgePanel/PanelStrengthen/BtnForge");
        // With 1000 gold the forge request goes out for the equipped piece 77.
        Assert.StartsWith("{\"id\":77,\"tp\":1,", g.WaitFor("c2s_eqp_forge"));

        // A new bag redraws the open pad: the stone count changes, the bag piece leaves list 3.
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":1,\"tpid\":5101,\"cnt\":5}]}");
        Assert.Equal("5", Label("UI Root/ForgePanel/tfList2BagItems/slot0/LabelCount"));
        Assert.DoesNotContain("icon_sword", g.Dump("UI Root/ForgePanel/tfList3BagItems/slot0/SpriteIcon"));
    }

    [Fact]
    public void ComposeMaxCountsFromTheBagAndFollowsItsChanges()
    {
        g.Send("s2c_role_info", "{\"gold\":50000}");
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":1,\"tpid\":5101,\"cnt\":12}]}");
        g.Open(open_window_type.ComposePanel);
        g.Click("UI Root/ComposePanel/goCompMul/BtnMax");
        // Both answers fit three stones per compose: 12 stones give 4, and after the bag drops to
        // 6 they give 2.
        Assert.Equal("4", GUIManager.ComposePanel.labCompNum.text);
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":1,\"tpid\":5101,\"cnt\":6}]}");
        g.Click("UI Root/ComposePanel/goCompMul/BtnMax");
        Assert.Equal("2", GUIManager.ComposePanel.labCompNum.text);
        Assert.Contains("6", g.Dump("UI Root/ComposePanel/gbisNeedMateria0"));
    }

    [Fact]
    public void ShopOpensOnTheRechargeTabWhenIngotsAreShort()
    {
        g.Open(open_window_type.PlayCrapsPanel);
        // next_throw_tm lies 100 seconds past the server clock (cur_server_tm / 1000), so a
        // cooldown is running when BtnClearCD is clicked. No ingots have been sent, so confirming
        // opens the shop.
        long later = NetSocket.Connection.cur_server_tm / 1000 + 100;
        g.Send("s2c_ply_msg", "{\"tp\":61,\"subtp\":1,\"cur_gate\":1,\"cur_step\":1,\"next_throw_tm\":" + later + "}");
        g.Click("UI Root/PlayCrapsPanel/BtnClearCD");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.True(GUIManager.PadShop.IsShow());
        // The shop opens on tab 2, with page 2 shown and page 1 hidden; clicking tab 1 shows page
        // 1.
        Assert.Contains("2 toggle=true", g.Dump("UI Root/ShopPanel/tabs"));
        Assert.True(EngineHost.FindPath("UI Root/ShopPanel/pages/2").activeSelf);
        Assert.False(EngineHost.FindPath("UI Root/ShopPanel/pages/1").activeSelf);
        g.Click("UI Root/ShopPanel/tabs/1");
        Assert.True(EngineHost.FindPath("UI Root/ShopPanel/pages/1").activeSelf);
    }

    [Fact]
    public void ABoughtRideClosesTheTrialOnTheAnswerAndTheNextBagDropsTheExpiredTrial()
    {
        g.Send("s2c_role_info", "{\"level\":30,\"carr\":1,\"iid\":5}");
        g.Send("s2c_eqp_list", "{\"eqps\":[{\"id\":7,\"tpid\":8501}]}");
        // The ride trial's mission takes the ride off and waits for the bag.
        g.Send("s2c_accepted_mis", "{\"ids\":[12]}");
        // Accepting mission 12 takes ride 7 off. In the bag that follows, trial 10 is flagged
        // expire and is sent for deletion.
        Assert.Equal("{\"id\":7,\"add\":false}", g.WaitFor("c2s_change_eqp"));
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":10,\"tpid\":8511,\"expire\":1},{\"id\":7,\"tpid\":8501}]}");
        Assert.Equal("{\"id\":10}", g.WaitFor("c2s_del_expire_itm"));

        g.Click("UI Root/UIExperienceTip/8512");
        Assert.Equal("Buy Royal Tiger x1 for 888 ingots?", Label("UI Root/UIToolTipManager/SystemTip/Text"));
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        // No ingots yet: the purchase is refused and no c2s_buy_itm is sent.
        Assert.Equal("Not enough ingots.", Label("UI Root/UIToolTipManager/PopTip"));
        Assert.DoesNotContain(g.Requests, r => r.StartsWith("c2s_buy_itm"));
        g.Send("s2c_role_info", "{\"yb\":1000}");
        g.Click("UI Root/UIExperienceTip/8512");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.StartsWith("{\"tpid\":8512,\"cnt\":1,", g.WaitFor("c2s_buy_itm"));
        // The trial panel stays open after the request and closes on the server's res 0 answer.
        Assert.True(GUIManager.ExperiencePanel.IsShow());
        g.Send("s2c_buy_itm_res", "{\"res\":0,\"tpid\":8512,\"cnt\":1}");
        Assert.False(GUIManager.ExperiencePanel.IsShow());
    }
}
