// The items jobs: crafting, the cloak shop, the items-received popup and the model preview, driven by server messages and clicks.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own GameFixture in the field initializer, so the game starts fresh per
/// test, and Dispose hands off to the fixture, which fails the test if the game logged an exception
/// while it ran.
/// </summary>
public class ItemsJobTests : IDisposable
{
    readonly GameFixture g = new GameFixture();
    /// <summary>
    /// Row is the first cloned row under ClassicParent in the cloak shop; the tests add "#2" to
    /// reach the Health Potion row and "/BtnBuy" and similar to reach a row's parts.
    /// </summary>
    const string Pad = "UI Root/ComposePanel/", Shop = "UI Root/CloakConvert/", Row = Shop + "ClassicParent/ChildPrefab(Clone)";

    public void Dispose() { g.Dispose(); }

    /// <summary>
    /// Unlike the fixture's Find, this does not assert first, so a wrong path fails with a
    /// NullReferenceException rather than a message.
    /// </summary>
    string Label(string path) { return EngineHost.FindPath(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Request lines read "type {json}", so matching on the type plus a space keeps other request
    /// types that start with the same name out of the count.
    /// </summary>
    int Count(string type) { return g.Requests.FindAll(r => r.StartsWith(type + " ")).Count; }

    /// <summary>
    /// Sends the role first and then the bag; each Send waits until the client has read its
    /// message. itms is a comma-joined list of JSON item objects, and the default role holds 50000
    /// gold and 100 yb.
    /// </summary>
    void Hold(string itms, string role = "{\"gold\":50000,\"yb\":100}")
    {
        g.Send("s2c_role_info", role);
        g.Send("s2c_bag_list", "{\"itms\":[" + itms + "]}");
    }

    [Fact]
    public void CraftingBatchesTheRecipeBoostsAndSpendsChosenEquipment()
    {
        // One stack of 12 of tpid 5101 feeds the gem recipe; equipment pieces 21 and 22 are spent
        // later by the equipment upgrade.
        Hold("{\"id\":1,\"tpid\":5101,\"cnt\":12},{\"id\":21,\"tpid\":5001,\"cnt\":1},{\"id\":22,\"tpid\":5001,\"cnt\":1}");
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"firstracttm\":" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2 * 86400) + "}"); // the server opened 3 days ago
        g.Open(open_window_type.ComposePanel);
        Assert.False(EngineHost.FindPath(Pad + "BtnHiddenWeapon").activeSelf);
        Assert.Equal("[00ff00]Attack Gem Lv2[-]", Label(Pad + "labProduceItemname"));
        Assert.Equal("1000 gold", Label(Pad + "labCostCionNum"));
        Assert.Equal("Success rate: 100%", Label(Pad + "labRate"));
        Assert.DoesNotContain("utAddRate", g.Dump(Pad));
        Assert.True(EngineHost.FindPath(Pad + "tfListFather/0/child1/child0/101/child2").activeSelf && EngineHost.FindPath(Pad + "Effect").activeSelf);
        // Max is 4 because each batch costs 3 of stack 1 (see the request below): 12 / 3 = 4, and
        // 4 × 1000 gold is well under 50000.
        g.Click(Pad + "goCompMul/BtnMax");
        Assert.Equal("4", Label(Pad + "labCompNum"));

        // One click sends one merge per answer. Answers 0, 0 and 0 followed by a 1 make the count
        // fall 3, 2, 1, 0, and the final 1 brings up "Compose failed.". Exactly four requests
        // prove nothing is sent once the count reaches 0.
        g.Click(Pad + "buttonCompose");
        for (int left = 3; left >= 0; left--)
        {
            Assert.Equal("{\"id\":101,\"cost_eqps\":[],\"cost_itms\":[{\"id\":1,\"cnt\":3}],\"rate_itms\":null,\"rate_yb_id\":0}", g.WaitFor("c2s_itm_merge"));
            g.Send("s2c_itm_merge_res", "{\"res\":" + (left == 0 ? 1 : 0) + ",\"id\":101}");
            Assert.Equal(left.ToString(), Label(Pad + "labCompNum"));
        }
        Assert.Equal("Compose failed.", GUIManager.effectManager.label.text);
        Assert.Equal(4, Count("c2s_itm_merge"));

        // Recipe 102 starts at 80%. The add-rate toggle raises it to 100%, and the request then
        // carries rate_yb_id 1 instead of 0.
        g.Click(Pad + "tfListFather/0/child1/child0/102");
        Assert.Equal("[00ff00]Defense Gem Lv2[-]", Label(Pad + "labProduceItemname"));
        Assert.Equal("Success rate: 80%", Label(Pad + "labRate"));
        g.Click(Pad + "goAddRate/utAddRate");
        Assert.Equal("Success rate: 100%", Label(Pad + "labRate"));
        g.Click(Pad + "buttonCompose");
        Assert.EndsWith("\"rate_yb_id\":1}", g.WaitFor("c2s_itm_merge"));

        // The material's buy button asks for confirmation first, and only the tip's OK sends
        // c2s_buy_itm.
        g.Click(Pad + "tfNeedMaterials/0/child3");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.StartsWith("{\"tpid\":5101,", g.WaitFor("c2s_buy_itm"));
        g.Click(Pad + "BtnMount");
        Assert.Equal("Mounts", Label(Pad + "labListType"));

        g.Click(Pad + "BtnEquipmentUp");
        Assert.DoesNotContain("Mage Upgrade", g.Dump(Pad + "tfListFather")); // a class-1 group
        Assert.Contains("SpriteIcon sprite=icon_sword", g.Dump(Pad + "tfNeedMaterials/0"));
        // A single pick in the chooser ends with both pieces 21 and 22 in cost_eqps for recipe
        // 103.
        g.Click(Pad + "tfNeedMaterials/1/child1");
        g.Click(Pad + "tfSelectTtems/guiBagItem(Clone)");
        g.Click(Pad + "buttonCompose");
        Assert.StartsWith("{\"id\":103,\"cost_eqps\":[21,22],", g.WaitFor("c2s_itm_merge"));
    }

    [Fact]
    public void AGroupTitleOpensItsGroupAndCollapsesTheOpenOne()
    {
        g.Send("s2c_role_info", "{\"carr\":1}");
        g.Open(open_window_type.ComposePanel);
        g.Click(Pad + "BtnEquipmentUp");
        // Engine time is allowed to pass after each click, so the list's checks see it settled.
        g.Wait(1.5f);
        Assert.True(EngineHost.FindPath(Pad + "tfListFather/0/Title/child0").activeSelf);
        g.Click(Pad + "tfListFather/1/Title");
        g.Wait(1.5f);
        // Opening group 1 toggles on its recipe 103 and collapses group 0, whose title child goes
        // inactive.
        Assert.Contains("103 toggle=true", g.Dump(Pad + "tfListFather/1"));
        Assert.False(EngineHost.FindPath(Pad + "tfListFather/0/Title/child0").activeSelf);
    }

    [Fact]
    public void CloakShopConvertsOnePerAnswerAndBuysWithRebatePoints()
    {
        g.Open(open_window_type.CloakConvertPanel);
        // Opening the shop first asks for the chapter progress with an empty body. The row's
        // chapter condition is filled from the answer.
        Assert.Equal("{}", g.WaitFor("c2s_get_lvlmis"));
        g.Send("s2c_get_lvlmis_res", "{\"chapter\":1}");
        // A bound stack of 3 and an unbound stack of 9 count together as 12, shown at 176.
        Hold("{\"id\":7,\"tpid\":7001,\"cnt\":3,\"bnd\":true},{\"id\":8,\"tpid\":7001,\"cnt\":9}", "{\"lotexpt\":250}");
        Assert.Equal("[c800ff]Azure Cloak", Label(Row + "/ItemName"));
        Assert.Equal("12", Label(Row + "/ItemNum"));
        Assert.Equal("[2c7400]Chapter 1", Label(Row + "/NeedLevel"));
        Assert.DoesNotContain("exchangePanel", g.Dump(Shop));

        g.Click(Row + "/BtnBuy");
        g.Click(Shop + "exchangePanel/BtnMax");
        g.Click(Shop + "exchangePanel/BtnExchange");
        // Each cloak costs 5 fragments, so 12 fragments give Max = 2. Every conversion takes all 3
        // from the bound stack 7 first and the other 2 from stack 8. The next request waits for
        // the answer to the previous one.
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal("{\"id\":201,\"cost_eqps\":null,\"cost_itms\":[{\"id\":7,\"cnt\":3},{\"id\":8,\"cnt\":2}],\"rate_itms\":null,\"rate_yb_id\":0}", g.WaitFor("c2s_itm_merge"));
            g.Send("s2c_itm_merge_res", "{\"res\":0,\"id\":201}");
        }
        Assert.Equal(2, Count("c2s_itm_merge"));
        Assert.Equal(0, Count("c2s_sort_pkg")); // the closed compose pad gets no answer

        g.Click(Shop + "exchangePanel/BtnClose");
        g.Click(Row + "#2/BtnBuy");
        // With 250 rebate points and a price of 100, Max gives 2 potions: the request has cnt 2
        // and mktp 9.
        Assert.Equal("Buy [ffffff]Health Potion[-] for 100 rebate points", Label(Shop + "exchangePanel/Desc"));
        g.Click(Shop + "exchangePanel/BtnMax");
        g.Click(Shop + "exchangePanel/BtnExchange");
        Assert.Equal("{\"tpid\":2001,\"cnt\":2,\"mktp\":9,\"npcid\":0,\"gift_cid\":-1}", g.WaitFor("c2s_buy_itm"));

        // The suit tab shows the suit rows and hides the classic ones.
        g.Click(Shop + "CloakPage/SuitTog");
        Assert.Equal("[c800ff]Crimson Cloak", Label(Shop + "SuitParent/ChildPrefab(Clone)/ItemName"));
        Assert.False(EngineHost.FindPath(Row).activeInHierarchy);
    }

    [Fact]
    public void RefusalsNameWhatIsShort()
    {
        // Gold is checked before materials. With 500 gold and 2 of 3 materials, the gold message
        // appears first, and only after gold rises to 5000 does the materials message show.
        Hold("{\"id\":1,\"tpid\":5101,\"cnt\":2}", "{\"gold\":500}");
        g.Open(open_window_type.ComposePanel);
        Assert.Equal("[f90808]2 / 3", Label(Pad + "tfNeedMaterials/0/child0/LabelCount"));
        g.Click(Pad + "buttonCompose");
        Assert.Equal("Not enough gold.", Label("UI Root/UIToolTipManager/PopTip"));
        g.Send("s2c_role_info", "{\"gold\":5000}");
        g.Click(Pad + "buttonCompose");
        Assert.Equal("Not enough materials.", Label("UI Root/UIToolTipManager/PopTip"));

        g.Send("s2c_get_lvlmis_res", "{\"chapter\":1}");
        g.Open(open_window_type.CloakConvertPanel);
        g.Click(Row + "/BtnBuy");
        // OK on this tip opens the dungeon map pad.
        Assert.Equal("Not enough [00b4ff]Cloak Fragment[-]: clear dungeons to collect more.", Label("UI Root/UIToolTipManager/SystemTip/Text"));
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.True(GUIManager.pad_CopyMap.IsShow());
        g.Click(Shop + "CloakPage/SuitTog");
        // At chapter 1, a chapter-2 suit row shows its requirement in red, and buying it is
        // refused. No merge request is sent anywhere in this test.
        Assert.Equal("[FF0000]Chapter 2", Label(Shop + "SuitParent/ChildPrefab(Clone)/NeedLevel"));
        g.Click(Shop + "SuitParent/ChildPrefab(Clone)/BtnBuy");
        Assert.Equal("Finish chapter 2 of the story first.", Label("UI Root/UIToolTipManager/SystemTip/Text"));
        Assert.Equal(0, Count("c2s_itm_merge"));
    }

    [Fact]
    public void MailEquipmentRewardShowsNoForgeLevelAsCount()
    {
        g.Send("s2c_mail_list", "{\"mails\":[{\"id\":1,\"tm\":1765600000,\"title\":\"offlinetime\",\"itms_cnt\":1}]}");
        g.Open(open_window_type.MailPanel);
        // The equipment reward has forge level 2, yet its count label stays empty.
        g.Send("s2c_get_mail", "{\"id\":1,\"tm\":1765600000,\"title\":\"offlinetime\",\"msg\":\"\",\"itm\":{\"eqp\":[{\"id\":3001,\"flvl\":2}]}}");
        Assert.Contains("SpriteIcon sprite=icon_sword", g.Dump("UI Root/mailPanel/awardItems0"));
        Assert.Equal("", Label("UI Root/mailPanel/awardItems0/LabelCount"));
    }

    [Fact]
    public void ItemsReceivedPopupShowsEachRewardAndCloses()
    {
        g.Open(open_window_type.NewServerActivePanel);
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":1,\"awdacts\":[{\"id\":1,\"tar\":[{\"tid\":1,\"leftcnt\":99},{\"tid\":2,\"leftcnt\":49}]}]}");
        g.Click("UI Root/Pad_NewServerActive/ContentGetBtn0");
        g.Send("s2c_get_ract_res", "{\"tp\":4,\"ractid\":1,\"tid\":1,\"leftcnt\":98,\"selfgot\":true}");
        string rows = "UI Root/GetItmSuccess/ItemContent/";
        // The popup lists the reward rows in order with an "X" count, and the third row is the
        // Azure Cloak.
        Assert.Equal(new[] { "X5", "X3", "X1" }, new[] { Label(rows + "child0/child2"), Label(rows + "child1/child2"), Label(rows + "child2/child2") });
        Assert.Equal("Azure Cloak", Label(rows + "child2/child1"));

        g.Click("UI Root/Pad_NewServerActive/ContentGetBtn1");
        g.Send("s2c_get_ract_res", "{\"tp\":4,\"ractid\":1,\"tid\":2,\"leftcnt\":48,\"selfgot\":true}");
        // A second claim with one reward reuses the popup. Rows left over from the first claim are
        // hidden.
        Assert.Equal("X10", Label(rows + "child0/child2"));
        Assert.False(EngineHost.FindPath(rows + "child1").activeSelf);
        g.Click("UI Root/GetItmSuccess/BtnClose");
        Assert.False(GUIManager.GetItmSuccessPanel.IsShow());
    }

    [Fact]
    public void ModelPreviewWearsTheRoleShowsTheRankAuraAndTurnsOnDrag()
    {
        // The model shows parts named cloth_2101 and weapon_2201 for the role's clothing 6001 and
        // weapon 6002.
        g.Send("s2c_role_info", "{\"carr\":1,\"sex\":1,\"clothing\":6001,\"weapon_right_\":6002}");
        g.Open(open_window_type.ForgePanel);
        g.Click("UI Root/ForgePanel/BtnEffShow");
        string parent = "UI Root/ForgePanel/effGo/forgTemps/modelParent";
        Transform model = EngineHost.FindPath(parent + "/role_1_1(Clone)").transform;
        Assert.NotNull(model.Find("cloth_2101"));
        Assert.NotNull(model.Find("Bip001 Prop1/weapon_2201"));
        Assert.NotNull(model.Find("Bip001 Spine1/eff_wuxun_7_ngui"));
        g.Click("UI Root/ForgePanel/effGo/BtnLeft");
        Assert.Equal("Forge +13 Glow", Label("UI Root/ForgePanel/effGo/forgTemps/efflvlLab"));
        Assert.NotNull(model.Find("Bip001 Spine1/eff_wuxun_13_ngui"));

        // A 40-pixel rightward drag turns the model from 180° to 160°, which is half a degree per
        // pixel, with y decreasing. Both checks are to one decimal place.
        Assert.Equal(180f, model.localEulerAngles.y, 1);
        g.Drag(parent, 40, 0);
        Assert.Equal(160f, model.localEulerAngles.y, 1);
    }

    [Fact]
    public void CraftTakesOnlyTheRemainderFromTheLastStack()
    {
        // The recipe needs 3 of tpid 5101, held as two stacks of 2. The request takes all 2 from
        // stack 1 and only the remaining 1 from stack 2.
        Hold("{\"id\":1,\"tpid\":5101,\"cnt\":2},{\"id\":2,\"tpid\":5101,\"cnt\":2}");
        g.Open(open_window_type.ComposePanel);
        g.Click(Pad + "buttonCompose");
        Assert.Equal("{\"id\":101,\"cost_eqps\":[],\"cost_itms\":[{\"id\":1,\"cnt\":2},{\"id\":2,\"cnt\":1}],\"rate_itms\":null,\"rate_yb_id\":0}", g.WaitFor("c2s_itm_merge"));
    }
}
