// The marriage jobs: propose, the couple's pages (bond, interactions, ring, partner, dungeon, sweetness, flowers, divorce) and the dungeon HUD.
using System;
using Xunit;

public class MarriageJobTests : IDisposable
{
    /// <summary>
    /// Path prefixes: the marriage pad, its couple page, and the tooltip manager.
    /// </summary>
    const string P = "UI Root/Pad_Marry/", M = P + "ToMarryPage/_toMarry/", Tip = "UI Root/UIToolTipManager/";
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    /// <summary>
    /// Server seconds as a string for splicing into JSON; the couple dungeon test parses it back to
    /// add 600.
    /// </summary>
    static string Now { get { return (NetSocket.Connection.cur_server_tm / 1000).ToString(); } }
    string Text(string path) { return UnityEngine.EngineHost.FindPath(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Reads c2s_marry requests in order, skipping others, until one with the given tp. Null if
    /// none is left. Skipped requests are consumed.
    /// </summary>
    string Marry(int tp)
    {
        for (string r = g.WaitFor("c2s_marry"); r != null; r = g.WaitFor("c2s_marry"))
            if (r.StartsWith("{\"tp\":" + tp + ",")) return r;
        return null;
    }

    // A married role (mate Alice, cid 7) with two bond stones and a silver ring, the couple's data and the open pad.
    void Married(string bag = "{\"id\":20,\"tpid\":325,\"cnt\":2},{\"id\":21,\"tpid\":1501,\"cnt\":1}")
    {
        g.Send("s2c_role_info", "{\"cid\":1,\"iid\":100,\"name\":\"Me\",\"level\":60,\"carr\":1,\"yb\":15,\"marryid\":3,\"mate_cid\":7}");
        g.Send("s2c_bag_list", "{\"itms\":[" + bag + "]}");
        g.Send("s2c_marry_res", "{\"tp\":1,\"lvl\":3,\"pt\":400,\"swlvl\":1,\"swpt\":150,\"mate\":{\"cid\":7,\"name\":\"Alice\",\"iswife\":true}," +
            "\"marryeqp\":[{\"tpid\":1501}],\"dlglog\":[{\"dlgid\":1,\"tm\":100}],\"dlg_cnts\":[{\"dlgid\":1,\"cnt\":1}]}");
        g.Open(open_window_type.MarryPanel);
        g.Send("s2c_query_ply_info_res", "{\"cid\":7,\"name\":\"Alice\",\"sex\":1,\"carr\":1,\"edu_equip\":{},\"edu_weapon\":{}}");
    }

    [Fact]
    public void ProposingTakesTheRingFromTheBagAndWaitsOutTheCooldown()
    {
        g.Send("s2c_role_info", "{\"cid\":1,\"name\":\"Me\",\"level\":60,\"carr\":1}");
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":9,\"tpid\":1501,\"cnt\":1}]}");
        g.Send("s2c_buddy_list", "{\"tp\":1,\"buddies\":[{\"fcid\":7,\"name\":\"Alice\",\"lvl\":60,\"carr\":1,\"carrlvl\":1,\"sex\":1,\"online\":1}," +
            "{\"fcid\":8,\"name\":\"Bob\",\"lvl\":30,\"online\":1},{\"fcid\":9,\"name\":\"Cara\",\"lvl\":70,\"carr\":2,\"carrlvl\":1,\"sex\":1,\"online\":1}]}");
        g.Open(open_window_type.MarryPanel);
        // Bob has no class or sex and level 30, and must not appear among the proposal candidates.
        Assert.DoesNotContain("Bob", g.Dump(P + "_getMarryPage"));
        g.Click(P + "_getMarryPage/BtnPropose");
        Assert.Equal("Choose a friend to propose to first.", Text(Tip + "PopTip"));
        g.Click(P + "_getMarryPage/friendGrid/Alice");
        g.Click(P + "_getMarryPage/BtnPropose");
        Assert.Equal("Propose to Alice (female, Lv 60, class Warrior)?", Text(Tip + "SystemTip/Text"));
        // The query answer shows Alice with marryid 4, so confirming the proposal is refused as
        // already married.
        g.Send("s2c_query_ply_info_res", "{\"cid\":7,\"name\":\"Alice\",\"marryid\":4}");
        g.Click(Tip + "SystemTip/OK");
        Assert.Equal("That player is already married.", Text(Tip + "PopTip"));
        g.Click(P + "_getMarryPage/friendGrid/Cara");
        g.Click(P + "_getMarryPage/BtnPropose");
        Assert.Equal("Propose to Cara (female, Lv 70, class Sword)?", Text(Tip + "SystemTip/Text"));
        g.Click(Tip + "SystemTip/OK");
        // The proposal carries Cara's cid 9 and the ring tpid 1501 from the bag, with id 0.
        Assert.Equal("{\"tp\":2,\"cid\":9,\"id\":0,\"tpid\":1501,\"cnt\":1,\"agree\":0,\"autobuy\":0}", Marry(2));
        g.Click(P + "_getMarryPage/BtnPropose");
        // A second propose right after is held back by the cooldown, so only one tp 2 request
        // exists.
        Assert.Single(g.Requests, r => r.StartsWith("c2s_marry {\"tp\":2,"));
    }

    [Fact]
    public void RefusalsSendNothing()
    {
        // The bag holds only the ring, with no bond stones, so the upgrade is refused and no tp 8
        // request goes out.
        Married("{\"id\":21,\"tpid\":1501,\"cnt\":1}");
        g.Click(M + "BtnUpgrade");
        Assert.Equal("Not enough bond stones.", Text(Tip + "PopTip"));
        g.Click(P + "MarriedBg/lvl");
        Assert.Equal("Entries left: 0", Text(P + "ToLVLPage/_toLVL/CurLeftTimes"));
        Assert.DoesNotContain(g.Requests, r => r.StartsWith("c2s_marry {\"tp\":8,"));
    }

    [Fact]
    public void AnsweringAProposalAgreesOnceAndRefusesOnce()
    {
        g.Send("s2c_marry_res", "{\"tp\":2,\"id\":11,\"cid\":7,\"name\":\"Alice\"}");
        Assert.Equal("Alice asks for your hand in marriage.", Text(P + "_askMarryPage/askText"));
        g.Click(P + "_askMarryPage/BtnAgree");
        // Agreeing answers with tp 3, echoing proposal id 11 and cid 7 with agree 1.
        Assert.Equal("{\"tp\":3,\"cid\":7,\"id\":11,\"tpid\":0,\"cnt\":1,\"agree\":1,\"autobuy\":0}", Marry(3));
        g.Send("s2c_marry_res", "{\"tp\":2,\"id\":12,\"cid\":8,\"name\":\"Bob\"}");
        g.Click(P + "_askMarryPage/BtnRefuse");
        g.Click(P + "_askMarryPage/BtnRefuse");
        Assert.Contains("\"id\":12,", Marry(3));
        // Refuse is clicked twice but sends once. With the earlier agreement that makes exactly
        // two tp 3 requests.
        Assert.Equal(2, g.Requests.FindAll(r => r.StartsWith("c2s_marry {\"tp\":3,")).Count);
    }

    [Fact]
    public void TheCouplePageShowsTheBondAndRaisesIt()
    {
        Married();
        Assert.Equal("Alice", Text(M + "modelNames1"));
        Assert.Equal("Bond Lv 3", Text(M + "CurLevel"));
        // Bond level 3 with 400 points is expected to show 400/400.
        Assert.Equal("400/400", Text(M + "MarryProValue"));
        Assert.Equal("+10", Text(M + "MarryAttParent/atk/child1"));
        g.Click(M + "BtnUpgrade");
        Assert.NotNull(Marry(8));
    }

    [Fact]
    public void InteractionsSendAndTheKissWantsIngots()
    {
        Married();
        g.Click(M + "InteractionBtns0/hand");
        // Holding hands sends tp 9 with interaction id 1.
        Assert.Equal("{\"tp\":9,\"cid\":0,\"id\":1,\"tpid\":0,\"cnt\":0,\"agree\":0,\"autobuy\":0}", Marry(9));
        g.Click(M + "InteractionBtns2/kiss");
        // Kissing needs ingots and the role holds 15, so the top-up prompt shows.
        Assert.Equal("Not enough ingots. Go to the shop to top up?", Text(Tip + "SystemTip/Text"));
        g.Click(Tip + "SystemTip/Cancel");
        Assert.Equal("Bond stones 2/2", Text(M + "NeedItem"));
        g.Click(M + "BtnBuyStone");
        g.Click(Tip + "SystemTip/OK");
        Assert.StartsWith("{\"tpid\":325,\"cnt\":1,", g.WaitFor("c2s_buy_itm"));
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":20,\"tpid\":325,\"cnt\":3}]}");
        g.Send("s2c_buy_itm_res", "{\"res\":0,\"tpid\":325,\"cnt\":1}");
        // The bag now holds three stones against two needed, shown once the buy answer arrives.
        Assert.Equal("Bond stones 3/2", Text(M + "NeedItem"));
    }

    [Fact]
    public void ABoughtRingIsPutOn()
    {
        Married();
        g.Click(M + "BtnRing");
        g.Click(M + "ChangeRingPage/ChangeRingList/1502");
        Assert.Equal("Buy Gold Ring x1 for 10 ingots?", Text(Tip + "SystemTip/Text"));
        g.Click(Tip + "SystemTip/OK");
        Assert.StartsWith("{\"tpid\":1502,\"cnt\":1,", g.WaitFor("c2s_buy_itm"));
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":22,\"tpid\":1502,\"cnt\":1}]}");
        g.Send("s2c_buy_itm_res", "{\"res\":0,\"tpid\":1502,\"cnt\":1}");
        // The bought ring's bag id 22 is sent in the tp 7 request that puts it on.
        Assert.Contains("\"id\":22,", Marry(7));
    }

    [Fact]
    public void TheCoupleDungeonTabCountsAndEnters()
    {
        // The entry counts arrive before the pad opens: two free entries and one bought.
        g.Send("s2c_lvl_cnt_info", "{\"cnts\":[{\"ltpid\":107,\"diff\":2,\"free_cnt\":2,\"buy_cnt\":1}]}");
        Married();
        g.Click(P + "MarriedBg/lvl");
        // tp 13 lists the couple's opened level 107 at diff 2, which makes the tab show it as
        // open.
        g.Send("s2c_marry_res", "{\"tp\":13,\"marry_levels\":[{\"ltpid\":107,\"diff_lvl\":2,\"createtm\":" + Now + "}]}");
        Assert.Equal("Entries left: 2", Text(P + "ToLVLPage/_toLVL/CurLeftTimes"));
        Assert.Equal("Status: Open", Text(P + "ToLVLPage/_toLVL/CurState"));
        Assert.False(UnityEngine.EngineHost.FindPath(P + "ToMarryPage").activeSelf);
        g.Click(P + "ToLVLPage/_toLVL/BtnEnter");
        Assert.Contains("\"ltpid\":107,\"sid\":0,\"diff_lvl\":2,", g.WaitFor("c2s_enter_lvl"));
        g.Click(P + "ToLVLPage/_toLVL/BtnBuy");
        // Buying is refused while free entries remain. After free_cnt drops to 0 the same button
        // prompts and sends buy_enter_lvl 1.
        Assert.Equal("You still have free entries.", Text(Tip + "PopTip"));
        g.Send("s2c_lvl_cnt_info", "{\"cnts\":[{\"ltpid\":107,\"diff\":2,\"free_cnt\":0,\"buy_cnt\":1}]}");
        g.Click(P + "ToLVLPage/_toLVL/BtnBuy");
        g.Click(Tip + "SystemTip/OK");
        Assert.Contains("\"buy_enter_lvl\":1,", g.WaitFor("c2s_enter_lvl"));
    }

    [Fact]
    public void SweetnessRises()
    {
        Married();
        g.Click(P + "MarriedBg/eyeToeye");
        string heart = P + "ToEyetoEyePage/_toHeart/";
        // Sweetness level 1 reads as tier one, level one. The tp 12 answer with swlvl 2 moves it
        // to level two.
        Assert.Equal("Tier one, level one", Text(heart + "curLevel"));
        g.Click(heart + "BtnUpGrade");
        Assert.NotNull(Marry(12));
        g.Send("s2c_marry_res", "{\"tp\":12,\"lvl\":3,\"pt\":400,\"swlvl\":2,\"swpt\":10,\"mate\":{\"cid\":7,\"name\":\"Alice\",\"iswife\":true},\"marryeqp\":[{\"tpid\":1501}]}");
        Assert.Equal("Tier one, level two", Text(heart + "curLevel"));
    }

    [Fact]
    public void FlowersGoToTheMate()
    {
        Married("{\"id\":30,\"tpid\":2851,\"cnt\":5},{\"id\":31,\"tpid\":2852,\"cnt\":2}");
        g.Click(P + "MarriedBg/eyeToeye");
        g.Click(P + "ToEyetoEyePage/_toHeart/BtnFlower");
        string f = P + "ToEyetoEyePage/_sendFlowers/";
        Assert.Equal("Alice", Text(f + "LoverName"));
        g.Click(f + "BtnAdd");
        g.Click(f + "BtnAdd");
        g.Click(f + "BtnMinus");
        // Two adds and one minus leave the count at 6.
        Assert.Equal("6", Text(f + "Number"));
        g.Click(f + "Autobuy");
        g.Click(f + "BtnMax");
        // With auto-buy toggled, Max sets the count to 5.
        Assert.Equal("5", Text(f + "Number"));
        g.Click(f + "PopupList");
        g.Click(f + "PopupList/Drop-down List/item#2");
        // Picking the second flower shows a cost of 40.
        Assert.Equal("Cost: 40", Text(f + "Yb"));
        g.Click(f + "BtnSend");
        // The request carries the mate's cid 7, tpid 2852 and count 2, matching the two of that
        // flower in the bag.
        Assert.Equal("{\"tp\":11,\"cid\":7,\"id\":0,\"tpid\":2852,\"cnt\":2,\"agree\":0,\"autobuy\":0}", Marry(11));
        g.Click(f + "BtnClose");
        Assert.False(UnityEngine.EngineHost.FindPath(P + "ToEyetoEyePage/_sendFlowers").activeSelf);
        g.Click(P + "BtnClose");
        Assert.False(UnityEngine.EngineHost.FindPath("UI Root/Pad_Marry").activeSelf);
    }

    [Fact]
    public void DivorceAsksForAnOptionAndTheSpouseAnswers()
    {
        Married();
        g.Click(P + "MarriedBg/divorce");
        string page = P + "ToDivorcePage/_toDivorce/";
        g.Click(page + "BtnDivorce");
        // Divorce is refused until an option is chosen.
        Assert.Equal("Choose a divorce option first.", Text(Tip + "PopTip"));
        g.Click(page + "agreement");
        g.Click(page + "BtnDivorce");
        Assert.Equal("Divorce by mutual agreement?", Text(Tip + "SystemTip/Text"));
        g.Click(Tip + "SystemTip/OK");
        Assert.NotNull(Marry(4));
        g.Send("s2c_marry_res", "{\"tp\":4,\"cid\":7,\"name\":\"Alice\"}");
        // The spouse's tp 4 answer opens a confirmation, and OK sends tp 5 with agree 1.
        Assert.Equal("Do you really want to divorce?", Text(Tip + "SystemTip/Text"));
        g.Click(Tip + "SystemTip/OK");
        Assert.Contains("\"agree\":1,", Marry(5));
    }

    /// <summary>
    /// Opens the partner panel, then presses one of its buttons.
    /// </summary>
    void Partner(string button) { g.Click(M + "BtnPartner"); g.Click(M + "SerectPanel/" + button); }

    [Fact]
    public void ThePartnerPanelTravelsTeamsLogsAndWhispers()
    {
        Married();
        Partner("BtnTrans");
        Partner("BtnTrans");
        Assert.NotNull(Marry(10));
        // Travel is pressed twice but only one tp 10 request is sent.
        Assert.Single(g.Requests, r => r.StartsWith("c2s_marry {\"tp\":10,"));
        Partner("BtnTeam");
        Assert.Equal("You and your spouse have formed a team.", Text(Tip + "PopTip"));
        Partner("BtnLog");
        // The dlglog entry with dlgid 1 shows as "Alice held your hand."
        Assert.Equal("Alice held your hand.", Text(P + "_logPage/logGrid/logItem(Clone)"));
        g.Click(P + "_logPage/BtnClose");
        Assert.False(UnityEngine.EngineHost.FindPath(P + "_logPage").activeSelf);
        Partner("BtnClose");
        Assert.False(UnityEngine.EngineHost.FindPath(M + "SerectPanel").activeSelf);
        Partner("BtnWhisper");
        // Whisper fills the chat input with "/" and the mate's name.
        Assert.Equal("/Alice", GUIManager.chattingroomPanel.UIInputText.value);
    }

    [Fact]
    public void TheCoupleDungeonHudFollowsTheBossAndLeaves()
    {
        g.Send("s2c_role_info", "{\"cid\":1,\"iid\":100,\"name\":\"Me\",\"level\":60,\"carr\":1}");
        g.Send("s2c_enter_lvl_res", "{\"ltpid\":107,\"llid\":7,\"diff_lvl\":2,\"end_tm\":" + (long.Parse(Now) + 600) + "}");
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":9,\"mid\":5902,\"hp\":1000,\"max_hp\":1000}]}");
        // Boss 5902 entering is expected to show progress 1/2 and its name.
        Assert.Equal("1/2", Text("UI Root/CopyGuidePanel/Marry/CurProgress"));
        Assert.Equal("Heart Guardian", Text("UI Root/CopyGuidePanel/Marry/BossName"));
        g.Send("s2c_attchange", "{\"iid\":9,\"hpchange\":{\"hpadd\":-600,\"frm_iid\":100}}");
        // 600 of the boss's 1000 hp lost leaves 400, which is 40%.
        Assert.Equal("Heart Guardian Health 40%", Text("UI Root/CopyGuidePanel/Marry/BossBlood"));
        g.Send("s2c_role_info", "{\"exp\":50}");
        g.Send("s2c_role_info", "{\"exp\":80}");
        // 80 is shown, not the 30 between the two updates.
        Assert.Equal("80", Text("UI Root/CopyGuidePanel/Marry/ExpLabel"));
        float far = UnityEngine.Vector3.Distance(PlayController.Instance.transform.position, new UnityEngine.Vector3(30, 0, 40));
        g.Click("UI Root/CopyGuidePanel/Marry/GotoKill");
        g.Wait(2);
        // After 2 s of walking, the player must be over one unit closer to 30,0,40 than before the
        // click.
        Assert.True(UnityEngine.Vector3.Distance(PlayController.Instance.transform.position, new UnityEngine.Vector3(30, 0, 40)) < far - 1);
        g.Click("UI Root/CopyGuidePanel/Marry/btn_exit");
        Assert.Equal("Leave the couple dungeon?", Text(Tip + "SystemTip/Text"));
        g.Click(Tip + "SystemTip/OK");
        Assert.NotNull(g.WaitFor("c2s_leave_lvl"));
    }

    [Fact]
    public void TheTopRingLeavesNothingToChange()
    {
        Married("{\"id\":20,\"tpid\":325,\"cnt\":2},{\"id\":22,\"tpid\":1502,\"cnt\":1}");
        g.Send("s2c_marry_res", "{\"tp\":1,\"lvl\":3,\"pt\":400,\"swlvl\":1,\"swpt\":150,\"mate\":{\"cid\":7,\"name\":\"Alice\",\"iswife\":true},\"marryeqp\":[{\"tpid\":1502}]}");
        g.Click(M + "BtnRing");
        Assert.True(UnityEngine.EngineHost.FindPath(M + "ChangeRingPage").activeSelf);
        // With the top ring 1502 worn, the ring page still opens but lists no 1502.
        Assert.DoesNotContain("1502", g.Dump(M + "ChangeRingPage"));
    }
}
