// The forge jobs (ForgePanel, BagLinkTips, forgTempPanel) driven through server messages, console windows and clicks.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ForgeJobTests : IDisposable
{
    /// <summary>
    /// Text and Click put this prefix in front of any path not starting with "UI Root", so
    /// "PanelStrengthen/BtnForge" resolves under the forge panel.
    /// </summary>
    const string P = "UI Root/ForgePanel/";
    /// <summary>
    /// Item 77 (tpid 5001) has attached attribute 1 at level 2 and three sockets: socket 0 is
    /// active and empty, socket 1 is active and holds stone 901, and socket 2 is not active. Item
    /// 81 carries "fh" 1, while item 82 has the same tpid without it.
    /// </summary>
    const string Eqps = "{\"eqps\":[{\"id\":77,\"tpid\":5001,\"addition_att\":{\"att_id\":1,\"att_lvl\":2},\"stn\":[{\"idx\":0,\"is_active\":true},"
        + "{\"id\":901,\"tpid\":5102,\"idx\":1,\"is_active\":true},{\"idx\":2}]},{\"id\":78,\"tpid\":6001},{\"id\":80,\"tpid\":9001},{\"id\":81,\"tpid\":8001,\"fh\":1},{\"id\":82,\"tpid\":8001}]}";
    readonly GameFixture g = new GameFixture();

    /// <summary>
    /// The list goes out after the fixture has run its start frames, so every window a test opens
    /// already sees these five items.
    /// </summary>
    public ForgeJobTests() { g.Send("s2c_eqp_list", Eqps); }
    public void Dispose() { g.Dispose(); }

    string Text(string path) { return EngineHost.FindPath(path.StartsWith("UI Root") ? path : P + path).GetComponent<UILabel>().text; }
    /// <summary>
    /// PopTip is the label the tests read for short refusals such as "Choose an equipment first."
    /// </summary>
    string Tip() { return Text("UI Root/UIToolTipManager/PopTip"); }
    void Click(string path) { g.Click(path.StartsWith("UI Root") ? path : P + path); }
    void Ok() { Click("UI Root/UIToolTipManager/SystemTip/OK"); }
    /// <summary>
    /// Each call sends a whole bag list; the stone test relies on a later list leaving item 301
    /// out.
    /// </summary>
    void Bag(string itms) { g.Send("s2c_bag_list", "{\"itms\":[" + itms + "]}"); }
    /// <summary>
    /// WaitFor hands out each request only once, in arrival order, so consecutive checks of one
    /// type must follow the order the game sent them. A timeout yields null, which fails the
    /// assertion.
    /// </summary>
    void Sent(string type, string part) { Assert.Contains(part, g.WaitFor(type)); }

    [Fact]
    public void StrengthenRefusesThenForgesWornAndBagPieces()
    {
        g.Send("s2c_role_info", "{\"gold\":100}");
        g.Open(open_window_type.ForgePanel);
        Click("PanelStrengthen/BtnForge");
        Assert.Equal("Choose an equipment first.", Tip());
        // slot0 of the first list is item 77, shown as Bronze Blade.
        Click("tfList1BagItems/slot0");
        Assert.Equal("Bronze Blade", Text("StrenItemName"));
        Assert.Equal("Success rate: 100%", Text("labStrenRate"));
        Click("PanelStrengthen/BtnForge");
        // Only the request's opening fields are matched; the trailing comma stands for the fields
        // that follow.
        Sent("c2s_eqp_forge", "{\"id\":77,\"tp\":1,\"useprt\":false,\"tar_lvl\":1,");
        g.Send("s2c_eqp_forge_res", "{\"res\":0,\"tp\":1,\"id\":77,\"flvl\":1}");
        Assert.Equal("2", Text("goStrenLevelUp/child1"));
        Assert.Equal("[f90808]200", Text("labStrenCoinNum"));
        Assert.Equal("Attack: [7afa69]25", Text("goStrenAttChange/child1"));
        Click("PanelStrengthen/BtnForge");
        Assert.Equal("Not enough gold.", Tip());
        g.Send("s2c_role_info", "{\"gold\":1000}");
        Assert.Equal("200", Text("labStrenCoinNum"));
        Click("PanelStrengthen/BtnForge");
        // With gold enough, the next refusal is about forge stones, so the checks run in a fixed
        // order.
        Assert.Equal("Forge Stone is not enough.", Tip());
        // Item 90 holds two tpid-5101 pieces, counted as "2 / 1" against the need. Item 88 is a
        // second tpid-5001 item that list 3 can offer.
        Bag("{\"id\":88,\"tpid\":5001,\"cnt\":1},{\"id\":89,\"tpid\":6001,\"cnt\":1},{\"id\":90,\"tpid\":5101,\"cnt\":2},{\"id\":91,\"tpid\":2001,\"cnt\":5}");
        Assert.Contains("icon_robe", g.Dump(P + "tfList3BagItems"));
        Assert.DoesNotContain("icon_hp", g.Dump(P + "tfList3BagItems"));
        Assert.Equal("[ffffff]2 / 1", Text("goStrenNeed/child0/LabelCount"));
        Click("PanelStrengthen/BtnForge");
        Sent("c2s_eqp_forge", "{\"id\":77,\"tp\":1,\"useprt\":false,\"tar_lvl\":2,");
        // Choosing item 88 in list 3 makes the next forge target it instead of item 77.
        Click("tfList3BagItems/slot0");
        Click("PanelStrengthen/BtnForge");
        Sent("c2s_eqp_forge", "{\"id\":88,\"tp\":1,");
    }

    [Fact]
    public void InlayEmbedsRemovesAndOpensASocket()
    {
        Bag("{\"id\":301,\"tpid\":5102,\"cnt\":1},{\"id\":302,\"tpid\":5103,\"cnt\":1}");
        g.Send("s2c_role_info", "{\"yb\":100}");
        g.Open(open_window_type.ForgePanelInlay);
        Click("PanelInlay/BtnChange");
        Assert.Equal("Choose an equipment first.", Tip());
        Click("tfList1BagItems/slot0");
        Assert.Equal("icon_gem_atk", EngineHost.FindPath(P + "tfList2BagItems/slot0/SpriteIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Inlay", Text("labOperate"));
        // Stone 301 goes into socket 0, the active empty socket from Eqps.
        Click("PanelInlay/BtnChange");
        Sent("c2s_embed_stone", "{\"eqpid\":77,\"stnids\":[301],\"stn_idxs\":[0]}");
        // Socket 1 holds stone 901, so the same button now sends a removal.
        Click("tfStones/child1");
        Click("PanelInlay/BtnChange");
        Sent("c2s_remove_stone", "{\"eqpid\":77,\"stnid\":901}");
        // Socket 2 is inactive, so the button first asks to open it. Once the result marks all
        // three sockets active, socket 2 shows the inlay hint.
        Click("tfStones/child2");
        Click("PanelInlay/BtnChange");
        Assert.Equal("Open this slot for 200 ingots?", Text("UI Root/UIToolTipManager/SystemTip/Text"));
        Ok();
        Sent("c2s_eqp_forge", "\"tp\":11,");
        g.Send("s2c_eqp_forge_res", "{\"tp\":11,\"id\":77,\"stn\":[{\"idx\":0,\"is_active\":true},{\"idx\":1,\"is_active\":true},{\"idx\":2,\"is_active\":true}]}");
        Assert.Equal("Inlay an attack or defense gem.", Text("tfStones/child2/child1"));
    }

    [Fact]
    public void InlayKeepsTheChosenStoneWhileTheBagChangesAndFillsThirtySlotsFromMoreStones()
    {
        Bag("{\"id\":301,\"tpid\":5102,\"cnt\":1},{\"id\":302,\"tpid\":5103,\"cnt\":1},{\"id\":303,\"tpid\":5103,\"cnt\":1}");
        g.Open(open_window_type.ForgePanelInlay);
        Click("tfList1BagItems/slot0");
        // slot2 picks stone 303. The two bag lists that follow change a count and then drop 301,
        // which shifts the slots; the embed still names 303, so the choice follows the item id.
        Click("tfList2BagItems/slot2");
        Bag("{\"id\":301,\"tpid\":5102,\"cnt\":1},{\"id\":302,\"tpid\":5103,\"cnt\":2},{\"id\":303,\"tpid\":5103,\"cnt\":1}");
        Bag("{\"id\":302,\"tpid\":5103,\"cnt\":2},{\"id\":303,\"tpid\":5103,\"cnt\":1}");
        Click("PanelInlay/BtnChange");
        Sent("c2s_embed_stone", "\"stnids\":[303]");
        // 31 single stones with ids 1001 to 1031. Reopening item 77 must fill slot29, the
        // thirtieth slot.
        Bag(string.Join(",", Enumerable.Range(1001, 31).Select(id => "{\"id\":" + id + ",\"tpid\":5102,\"cnt\":1}")));
        Click("tfList1BagItems/slot0");
        Assert.Equal("icon_gem_atk", EngineHost.FindPath(P + "tfList2BagItems/slot29/SpriteIcon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void AttachedUpgradesAndRemovesThroughTheShop()
    {
        g.Send("s2c_role_info", "{\"gold\":1000,\"yb\":100}");
        g.Open(open_window_type.ForgePanel);
        Click("BtnAttached");
        Click("PanelAttached/child1/BtnAttached");
        Assert.Equal("Choose an equipment first.", Tip());
        Click("tfList1BagItems/slot0");
        Assert.Equal("Bronze Blade", Text("AspItemName"));
        Assert.Equal("Attack[7afa69]20", Text("labAttFrom"));
        Bag("{\"id\":90,\"tpid\":5101,\"cnt\":9}");
        Click("PanelAttached/child1/BtnAttached");
        Sent("c2s_eqp_forge", "{\"id\":77,\"tp\":9,");
        g.Send("s2c_eqp_forge_res", "{\"tp\":9,\"id\":77,\"addition_att\":{\"att_id\":1,\"att_lvl\":3}}");
        Assert.Equal("Attack[7afa69]35", Text("labAttFrom"));
        // The first Ok confirms the removal. With no tpid-532 item in the bag, the second Ok
        // confirms buying one. Once the bag holds one, a single Ok sends the tp 10 request.
        Click("PanelAttached/BtnRemove");
        Assert.Equal("Remove the attached attribute?", Text("UI Root/UIToolTipManager/SystemTip/Text"));
        Ok();
        Ok();
        Sent("c2s_buy_itm", "{\"tpid\":532,");
        Bag("{\"id\":91,\"tpid\":532,\"cnt\":1}");
        Click("PanelAttached/BtnRemove");
        Ok();
        Sent("c2s_eqp_forge", "{\"id\":77,\"tp\":10,");
    }

    [Fact]
    public void PetTransferTakesExactlyTheNeedAcrossStacks()
    {
        g.Send("s2c_role_info", "{\"gold\":1000,\"yb\":100}");
        g.Open(open_window_type.ForgePanel);
        Click("BtnPetChange");
        Click("PanelPetChange/BtnPetChange");
        Assert.Equal("Choose an equipment first.", Tip());
        Click("tfList1BagItems/slot0");
        Assert.Equal("Spirit Fox", Text("PetItemName"));
        // Before any tpid-551 pieces arrive, the need reads 0 of 3 in a colour code.
        Assert.Equal("[F30707FF]0/3", Text("tfPetNeed/0/child2"));
        Click("tfPetNeed/0/child3");
        Ok();
        Sent("c2s_buy_itm", "{\"tpid\":551,");
        Bag("{\"id\":402,\"tpid\":551,\"cnt\":2},{\"id\":403,\"tpid\":551,\"cnt\":1}");
        // The second list gives 2 + 2 = 4 pieces against a need of 3. The request takes exactly 3:
        // both from item 402 and one from item 403.
        Bag("{\"id\":402,\"tpid\":551,\"cnt\":2},{\"id\":403,\"tpid\":551,\"cnt\":2}");
        Assert.Equal("4/3", Text("tfPetNeed/0/child2"));
        Click("PanelPetChange/BtnPetChange");
        Sent("c2s_eqp_forge", "\"tp\":12,\"useprt\":false,\"tar_lvl\":0,\"rateitem\":0,\"targetid\":0,\"itmid\":0,\"enhance\":false,\"grpid\":0,\"stn_idx\":0,\"cost_itms\":[{\"id\":402,\"cnt\":2},{\"id\":403,\"cnt\":1}]}");
        g.Send("s2c_eqp_forge_res", "{\"tp\":12,\"id\":80,\"t_lvl\":1}");
        Assert.Equal("[00ff00]Step 1: Attack[7afa69]50[-]", Text("tfPetAtts/child0"));
    }

    [Fact]
    public void SoulLevelsUpAndRecovers()
    {
        g.Open(open_window_type.ForgePanel);
        Click("BtnEquipmentAttSoul");
        Click("tfList1BagItems/slot0");
        Assert.Equal("Soul Charm", Text("SoulItemName"));
        // The cost for item 81 at fh 1 is 3000. After the fh 2 result it is 6000, and pressing
        // with no soul points only shows a refusal.
        Assert.Equal("3000", Text("labSoulCost"));
        Click("PanelEquipmentAttSoul/BtnAttSoul");
        Assert.Equal("Not enough soul points.", Tip());
        g.Send("s2c_role_info", "{\"fhpt\":5000}");
        Click("PanelEquipmentAttSoul/BtnAttSoul");
        Sent("c2s_eqp_forge", "{\"id\":81,\"tp\":14,");
        g.Send("s2c_eqp_forge_res", "{\"tp\":14,\"id\":81,\"fh\":2}");
        Assert.Equal("6000", Text("labSoulCost"));

        Click("BtnEecoverySoul");
        // slot1 is an item with no soul, so recovery refuses; slot0 then shows 3200 to recover.
        Click("tfList1BagItems/slot1");
        Click("PanelEecoverySoul/BtnRecovery");
        Assert.Equal("This equipment has no soul to recover.", Tip());
        Click("tfList1BagItems/slot0");
        Assert.Equal("Soul Charm", Text("ReSoulItemName"));
        Assert.Equal("3200", Text("labReSoulNum"));
        Click("PanelEecoverySoul/BtnRecovery");
        Sent("c2s_eqp_forge", "{\"id\":81,\"tp\":15,");
    }

    [Fact]
    public void MissingMaterialsOpenTheirTipsShopAndComposeAndComeBack()
    {
        // The forge result arrives before the panel opens, so item 77's stored state is already
        // updated when it is chosen.
        g.Send("s2c_eqp_forge_res", "{\"tp\":1,\"id\":77,\"flvl\":1}");
        g.Send("s2c_role_info", "{\"yb\":100}");
        g.Open(open_window_type.ForgePanel);
        Click("tfList1BagItems/slot0");
        Click("goStrenNeed/child0");
        Assert.Equal("Forge Stone", Text("UI Root/UIToolTipManager/ItemTip/Name"));
        Click("BtnAttached");
        Click("tfList1BagItems/slot0");
        Click("goNeed/BtnBuy");
        Ok();
        Sent("c2s_buy_itm", "{\"tpid\":5101,");
        Click("BtnInlay");
        Click("tfList1BagItems/slot0");
        Click("PanelInlay/BtnPlus");
        // Each shortcut opens another window. Closing it must bring the forge panel back with the
        // inlay tab still toggled, which the dumps check.
        Click("goToTips/BtnHc");
        Assert.True(GUIManager.ComposePanel.gameObject.activeSelf);
        Click("UI Root/ComposePanel/BtnClose");
        Assert.Contains("BtnInlay toggle=true", g.Dump("UI Root/ForgePanel"));
        Click("PanelInlay/BtnPlus");
        Click("goToTips/BtnDbBoss");
        Assert.True(GUIManager.ActivityHallPanel.gameObject.activeSelf);
        Click("UI Root/ActivityHallPanel/BtnClose");
        Assert.Contains("BtnInlay toggle=true", g.Dump("UI Root/ForgePanel"));
    }

    [Fact]
    public void LuaReachesTheForgeOperations()
    {
        g.Open(open_window_type.ForgePanel);
        // The panel is reached from Lua as CS.UnityEngine.GameObject and its component by name.
        // The nine calls send nine requests, which the checks below take in the same order.
        g.Lua("fp = CS.UnityEngine.GameObject.Find('UI Root/ForgePanel'):GetComponent('ForgePanel') fp:eqp_shift(77, 78) fp:eqp_modify_add_att(77) "
            + "fp:eqp_super_forge(77, true, 3) fp:clear_eqp_super_forge_att(77, 3) fp:eqp_active_att380(77) fp:eqp_veri_exatt(77) fp:FlagexEquip(5) fp:eqp_decomp(78, true) fp:eqp_up(77)");
        // eqp_shift(77, 78) sends tp 8 with 78 as the target.
        Sent("c2s_eqp_forge", "\"tp\":8,\"useprt\":false,\"tar_lvl\":0,\"rateitem\":0,\"targetid\":78");
        Sent("c2s_eqp_forge", "{\"id\":77,\"tp\":2,");
        Sent("c2s_eqp_forge", "\"tp\":3,\"useprt\":false,\"tar_lvl\":0,\"rateitem\":0,\"targetid\":0,\"itmid\":0,\"enhance\":true,\"grpid\":3");
        Sent("c2s_eqp_forge", "\"tp\":4,");
        Sent("c2s_eqp_forge", "\"tp\":5,");
        Sent("c2s_eqp_forge", "\"tp\":6,");
        // FlagexEquip(5) sends its argument as itmid.
        Sent("c2s_eqp_forge", "\"itmid\":5,");
        Sent("c2s_eqp_decomp", "{\"eqpid\":78,\"restore\":true}");
        Sent("c2s_eqp_modify", "{\"tp\":1,\"eqpid\":77}");
    }

    [Fact]
    public void ChainTipNamesTheNextTierAndZeroIsNotTheTop()
    {
        // A total forge level of 7 makes the strengthen chain tip list tier 7 and its bonus, then
        // the next tier 10 with two bonuses.
        g.Send("s2c_role_info", "{\"eqp_flvl_total_lvl\":7}");
        g.Open(open_window_type.ForgePanel);
        Assert.Contains("StrengIcon sprite=streng", g.Dump("UI Root/ForgePanel"));
        Click("BtnChainStrengthen");
        Assert.Equal("强化连锁\n7\nAttack +100\n10\nAttack +300\nDefense +100\n", Text("UI Root/UIToolTipManager/BagLinkTip"));
        Click("BtnChainInlay");
        // The inlay chain is at 0, yet the tip still names tier 4 as next, so level 0 is not
        // treated as the top.
        Assert.Equal("镶嵌连锁\n0\n4\nDefense +80\n", Text("UI Root/UIToolTipManager/BagLinkTip"));
        g.Open(open_window_type.BagPanel);
        g.Click("UI Root/BagPanel/BagLinkTips/StrengthenTip");
        Assert.StartsWith("强化连锁\n7\n", Text("UI Root/UIToolTipManager/BagLinkTip"));
    }

    [Fact]
    public void ModelPreviewShowsTheOwnModelAndCyclesTheGlow()
    {
        g.Send("s2c_role_info", "{\"carr\":1,\"sex\":1,\"clothing\":6001,\"weapon_right_\":6002}");
        g.Open(open_window_type.ForgePanel);
        // Opening the panel builds no model; BtnEffShow builds it.
        Assert.DoesNotContain("role_1_1(Clone)", g.Dump(P));
        Click("BtnEffShow");
        Assert.Equal("Forge +7 Glow", Text("effGo/forgTemps/efflvlLab"));
        // Left from +7 shows +13, and two presses right from there land on +8.
        Click("effGo/BtnLeft");
        Assert.Equal("Forge +13 Glow", Text("effGo/forgTemps/efflvlLab"));
        Click("effGo/BtnRight");
        Click("effGo/BtnRight");
        Assert.Equal("Forge +8 Glow", Text("effGo/forgTemps/efflvlLab"));
        string model = g.Dump(P + "effGo/forgTemps/modelParent");
        Assert.Contains("role_1_1(Clone)", model);
        Assert.Contains("cloth_2101", model);
        // Closing removes both the model and every glow label from the panel.
        Click("effGo/BtnClose");
        Assert.DoesNotContain("role_1_1(Clone)", g.Dump(P));
        Assert.DoesNotContain("Glow", g.Dump(P));
    }

    [Fact]
    public void AResultChangesOnlyWhatItsActionChanged()
    {
        g.Open(open_window_type.ForgePanel);
        Click("tfList1BagItems/slot0");
        // A tp 14 result for item 77 that carries no flvl must leave the forge level set by the
        // earlier tp 1 result, so the panel still shows 2 → 3.
        g.Send("s2c_eqp_forge_res", "{\"tp\":1,\"id\":77,\"flvl\":2}");
        g.Send("s2c_eqp_forge_res", "{\"tp\":14,\"id\":77}");
        Assert.Equal("2", Text("goStrenLevelUp/child0"));
        Assert.Equal("3", Text("goStrenLevelUp/child1"));
    }
}
