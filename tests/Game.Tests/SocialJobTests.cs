// Social jobs: friends (tabs, add by name, row menu, suggestions, bulk delete), the Mail/Friends/Settings switch,
// the ready check's timer, trade, a nearby player, other players, team join requests and the level-end team page.
using System;
using UnityEngine;
using Xunit;

public class SocialJobTests : IDisposable
{
    /// <summary>
    /// Each test gets its own fixture, and Dispose tears it down so no state carries over between
    /// tests.
    /// </summary>
    readonly GameFixture g = new GameFixture();
    /// <summary>
    /// Path prefix of the friends pad; it ends in a slash, so F plus a child name gives the full
    /// path.
    /// </summary>
    const string F = "UI Root/FriendPanel/";

    public void Dispose() { g.Dispose(); }

    /// <summary>
    /// Text of the pop-up tip label; it is read right after the action that should raise a tip.
    /// </summary>
    string Tip() { return EngineHost.FindPath("UI Root/UIToolTipManager/PopTip").GetComponent<UILabel>().text; }
    string Label(string path) { return EngineHost.FindPath(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Counts sent requests by prefix. A bare name gets a space appended, so
    /// Count("c2s_get_user_cid") matches "c2s_get_user_cid {...}" but not a longer name that shares
    /// that start. A prefix that already has a space, such as "c2s_query_ply_info {\"cid\":3", is
    /// used as given, so it also matches the start of the payload.
    /// </summary>
    int Count(string start) { return g.Requests.FindAll(r => r.StartsWith(start.Contains(" ") ? start : start + " ")).Count; }

    /// <summary>
    /// Opens the friends pad and fills it. List tp 1 holds Aria (fcid 7, online) and Bran (8,
    /// offline), tp 2 holds Cato (9) and tp 3 holds Dax (10). The suggestions are Eve (11) and Finn
    /// (12, with isAddfriend set). The tests below rely on these ids and this row order.
    /// </summary>
    void Friends()
    {
        g.Open(open_window_type.FriendPanel);
        g.Send("s2c_buddy_list", "{\"tp\":1,\"buddies\":[{\"fcid\":7,\"name\":\"Aria\",\"lvl\":30,\"carr\":1,\"online\":1},{\"fcid\":8,\"name\":\"Bran\"}]}");
        g.Send("s2c_buddy_list", "{\"tp\":2,\"buddies\":[{\"fcid\":9,\"name\":\"Cato\",\"online\":1}]}");
        g.Send("s2c_buddy_list", "{\"tp\":3,\"buddies\":[{\"fcid\":10,\"name\":\"Dax\"}]}");
        g.Send("s2c_recommend_buddy", "{\"buddies\":[{\"fcid\":11,\"name\":\"Eve\"},{\"fcid\":12,\"name\":\"Finn\",\"isAddfriend\":true}]}");
    }

    [Fact]
    public void TabsShowEachListWithItsCountsAndOnlineIsPolled()
    {
        Friends();
        Assert.Contains("toggle=true", g.Dump(F + "Toggle_1"));
        Assert.Contains("name label=\"Aria\"", g.Dump(F + "listParent"));
        Assert.Contains("carr label=\"Blade\"", g.Dump(F + "listParent"));
        // Of the two tp 1 entries only Aria has online set, so the count reads 1 of 2, with the
        // online number wrapped in colour markup.
        Assert.Equal("Friends online：[f90808]1[-]/2", Label(F + "firend_num"));
        Assert.True(EngineHost.FindPath(F + "RedPoint0").activeSelf && EngineHost.FindPath(F + "RedPoint1").activeSelf);
        // Waiting just past 3 s lets the periodic online query go out; its payload is empty.
        g.Wait(3.1f);
        Assert.Equal("{}", g.WaitFor("c2s_query_online_buddy"));
        // The reply marks 7 and 8 online, so both friends count and the label turns to a plain
        // 2/2. Cid 9 is a stranger and does not add to the friends count.
        g.Send("s2c_online_buddy", "{\"cids\":[7,8,9]}");
        Assert.Equal("Friends online：2/2", Label(F + "firend_num"));
        g.Click(F + "Toggle_2");
        // Switching tabs changes the count label. Cato was in the online reply, so strangers read
        // 1/1, while Dax was not, so the blacklist reads 0/1.
        Assert.Equal("Strangers online：1/1", Label(F + "black_num"));
        Assert.Contains("\"Cato\"", g.Dump(F + "listParent"));
        g.Click(F + "Toggle_3");
        Assert.Equal("Blacklist：0/1", Label(F + "black_num"));
        g.Click(F + "Toggle_4");
        // #2 addresses the second row of that name, which is Finn's suggestion row with an Add
        // button.
        Assert.Contains("btn_tex_off label=\"Add\"", g.Dump(F + "listParent/_friend(Clone)#2"));
        Assert.Contains("\"Finn\"", g.Dump(F + "listParent/_friend(Clone)#2"));
    }

    [Fact]
    public void AddByNameLooksTheNameUpThenAddsOrSaysNoSuchPlayer()
    {
        Friends();
        g.Click(F + "BtnAddFriend");
        // Confirming with an empty name sends no lookup.
        g.Click(F + "addfriendPanel/BtnSure");
        Assert.Equal(0, Count("c2s_get_user_cid"));
        g.Type(F + "friendName", "Dax");
        g.Click(F + "addfriendPanel/BtnSure");
        Assert.Equal("{\"name\":\"Dax\",\"ol\":false,\"func\":0}", g.WaitFor("c2s_get_user_cid"));
        // A non-zero cid answers the lookup. Dax sits on the blacklist (tp 3), so he is removed
        // from it and added as a friend (tp 1), and the add dialog closes.
        g.Send("s2c_get_user_cid_res", "{\"name\":\"Dax\",\"cid\":10}");
        Assert.Equal("{\"fcid\":10,\"tp\":3}", g.WaitFor("c2s_rmv_buddy"));
        Assert.Equal("{\"fcid\":10,\"tp\":1}", g.WaitFor("c2s_add_buddy"));
        Assert.False(EngineHost.FindPath(F + "addfriendPanel").activeSelf);
        g.Click(F + "BtnAddFriend");
        g.Type(F + "friendName", "Nobody");
        g.Click(F + "addfriendPanel/BtnSure");
        // cid 0 in the answer means no player has that name.
        g.Send("s2c_get_user_cid_res", "{\"name\":\"Nobody\",\"cid\":0}");
        Assert.Equal("No player has that name.", Tip());
        // An answer nobody waits for is dropped.
        g.Send("s2c_get_user_cid_res", "{\"name\":\"Ghost\",\"cid\":5}");
        // Lookups went out only for Dax and Nobody.
        Assert.Equal(2, Count("c2s_get_user_cid"));
    }

    [Fact]
    public void RowMenuActsOnThePlayerOfTheRow()
    {
        // Own cid 5; it becomes the payload of c2s_create_team when a team has to be made before
        // inviting.
        g.Send("s2c_role_info", "{\"cid\":5}");
        Friends();
        // The first row's button opens the option menu for that row's player, Aria (cid 7).
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        Assert.Equal("Aria", Label(F + "OptNameLabel"));
        g.Click(F + "FriendOptPanel/BtnJoin");
        Assert.Equal("{\"cid\":7}", g.WaitFor("c2s_join_team"));
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        g.Click(F + "FriendOptPanel/BtnInvite");
        // Inviting without a team first creates one with the own cid and says so in a tip.
        Assert.Equal("{\"cid\":5}", g.WaitFor("c2s_create_team"));
        Assert.StartsWith("You have created a team", Tip());
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        g.Click(F + "FriendOptPanel/BtnView");
        Assert.Equal("{\"cid\":7,\"tp\":1,\"bslvl\":null,\"needdb\":null}", g.WaitFor("c2s_query_ply_info"));
        g.Send("s2c_query_ply_info_res", "{\"cid\":7,\"name\":\"Aria\",\"carr\":1,\"combpt\":900}");
        Assert.Equal("Aria", Label("UI Root/RoleInfoPanel/nameLabel"));
        // Closing the role info returns to the friends pad, which stays shown.
        g.Click("UI Root/RoleInfoPanel/BtnClose");
        Assert.True(GUIManager.FriendPanel.isShow);
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        // Private chat opens the chat pad on radio 5, and a message sent there goes out with tp 5.
        g.Click(F + "FriendOptPanel/BtnPrivate");
        Assert.True(GUIManager.chattingroomPanel.radios[5].value);
        g.Type("UI Root/chattingroomPanel/UIInputText", "/Aria hi");
        g.Click("UI Root/chattingroomPanel/BtnSend");
        Assert.Equal("{\"tp\":5,\"msg\":\"/Aria hi\"}", g.WaitFor("c2s_chat"));
        // The pad is opened again before the stranger tab is used. Stranger rows use the
        // EmemyOptPanel menu, whose add moves Cato (9) from list 2 to list 1.
        g.Open(open_window_type.FriendPanel);
        g.Click(F + "Toggle_2");
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        g.Click(F + "EmemyOptPanel/BtnAdd");
        Assert.Equal("{\"fcid\":9,\"tp\":2}", g.WaitFor("c2s_rmv_buddy"));
        Assert.Equal("{\"fcid\":9,\"tp\":1}", g.WaitFor("c2s_add_buddy"));
    }

    [Fact]
    public void SuggestionsAreAcceptedOneOrAllAndRefreshed()
    {
        Friends();
        g.Click(F + "Toggle_4");
        // The first suggestion row, Eve (11), is added from its own button.
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        Assert.Equal("{\"fcid\":11,\"tp\":1}", g.WaitFor("c2s_add_buddy"));
        // The accepted row leaves the suggestions, so adding all adds the other one.
        g.Click(F + "addAll");
        Assert.Equal("{\"fcid\":12,\"tp\":1}", g.WaitFor("c2s_add_buddy"));
        // One press of btn_add sends one more suggestion request.
        int asked = Count("c2s_get_recommend_buddy");
        g.Click(F + "btn_add");
        Assert.Equal(asked + 1, Count("c2s_get_recommend_buddy"));
    }

    [Fact]
    public void BulkDeleteRemovesOnlyTheTickedFriends()
    {
        Friends();
        // After DeleteAllBtn, confirming a delete with nothing ticked only raises a tip.
        g.Click(F + "DeleteAllBtn");
        g.Click(F + "DeleteBtn");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.Equal("Select the friends to delete first.", Tip());
        // Ticks the first row, Aria (7).
        g.Click(F + "listParent/_friend(Clone)/DeleteSelectTog");
        g.Click(F + "DeleteBtn");
        // Cancel on the confirm sends no removal.
        g.Click("UI Root/UIToolTipManager/SystemTip/Cancel");
        Assert.Equal(0, Count("c2s_rmv_buddy"));
        g.Click(F + "DeleteBtn");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        // OK removes only the ticked friend, from list 1, and DeleteAllBtn is shown again
        // afterwards.
        Assert.Equal(new[] { "c2s_rmv_buddy {\"fcid\":7,\"tp\":1}" }, g.Requests.FindAll(r => r.StartsWith("c2s_rmv_buddy")));
        Assert.True(EngineHost.FindPath(F + "DeleteAllBtn").activeSelf);
    }

    [Fact]
    public void MailFriendsAndSettingsSwitchFromEachPad()
    {
        g.Open(open_window_type.SystemPanel);
        // Each click jumps from the pad the previous click opened to another one, so the six
        // clicks cover every ordered pair of Settings, Friends and Mail.
        string[] clicks = { "pad_system/MFSJumpCtr/friend", "FriendPanel/MFSJumpCtr/mail", "mailPanel/MFSJumpCtr/setting",
            "pad_system/MFSJumpCtr/mail", "mailPanel/MFSJumpCtr/friend", "FriendPanel/MFSJumpCtr/setting" };
        PadBase[] shown = { GUIManager.FriendPanel, GUIManager.MailPanel, GUIManager.SystemPanel, GUIManager.MailPanel, GUIManager.FriendPanel, GUIManager.SystemPanel };
        for (int i = 0; i < clicks.Length; i++)
        {
            g.Click("UI Root/" + clicks[i]);
            // Find returns the first of the three pads in the active list, so this step fails if
            // the pad just left still sits ahead of the new one in that list.
            Assert.Equal(shown[i], PadBase.activePadBaseList.Find(p => p == GUIManager.FriendPanel || p == GUIManager.MailPanel || p == GUIManager.SystemPanel));
        }
    }

    [Fact]
    public void SecondReadyCheckCountsDownAtTheSameSpeed()
    {
        // The first check runs 20 s before the second one starts. Five seconds into the second
        // check the label must read 15, a drop of one per second from 20, so a timer left over
        // from the first check must not speed it up.
        g.Send("s2c_team_confirm", "{\"members\":[{\"cid\":1,\"name\":\"Lead\"}]}");
        g.Wait(20);
        g.Send("s2c_team_confirm", "{\"members\":[{\"cid\":1,\"name\":\"Lead\"}]}");
        g.Wait(5);
        Assert.Equal("[00ff00]15[-] s left", GUIManager.TeamConfirmPanel.LableBackTime.text);
    }

    [Fact]
    public void OtherPlayersAreAskedForOnceShownHitAndLeave()
    {
        // Two players enter at once, and their show info is asked for in a single request carrying
        // both cids.
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":101,\"cid\":501,\"x\":1200,\"y\":2100,\"hp\":800,\"max_hp\":800},{\"iid\":102,\"cid\":502,\"hp\":800,\"max_hp\":800}]}");
        Assert.Equal(new[] { "c2s_get_player_show_info {\"cidary\":[501,502]}" }, g.Requests.FindAll(r => r.StartsWith("c2s_get_player_show_info")));
        g.Send("s2c_player_show_info", "{\"pary\":[{\"cid\":501,\"name\":\"Aria\",\"carr\":1},{\"cid\":502,\"name\":\"Bo\"}]}");
        Transform aria = RemotePlayerManager.Instance.RemotePlayerControllers[101].transform;
        // Zone coordinates are scaled down by 100 and y maps to world z, so (1200, 2100) lands at
        // x 12, z 21.
        Assert.True(aria.position.x == 12 && aria.position.z == 21, aria.position.ToString());
        // A second enter for iid 101 moves the existing controller: aria is still the same
        // transform and now stands at 13, 22.
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":101,\"cid\":501,\"x\":1300,\"y\":2200,\"hp\":800,\"max_hp\":800}]}");
        Assert.True(aria.position.x == 13 && aria.position.z == 22, aria.position.ToString());
        // Damage from another remote player shows as a -300 label on the HUD.
        g.Send("s2c_attchange", "{\"iid\":101,\"hpchange\":{\"hpadd\":-300,\"frm_iid\":102}}");
        Assert.Contains("label=\"-300\"", g.Dump("UI Root/HUDRoot(Clone)"));
        g.Send("s2c_cast_skill", "{\"frm_iid\":101,\"to_iid\":102,\"skid\":101}");
        SkillMgr cast = RemotePlayerManager.Instance.RemotePlayerControllers[101].components.skillmgr;
        // A skill cast by 101 at 102 sets both the skill and the target on 101's skill manager.
        Assert.True(cast.skill != null && cast.target == RemotePlayerManager.Instance.RemotePlayerControllers[102]);
        // Leaving removes the controller from the map and destroys its object; a map change then
        // empties the map.
        g.Send("s2c_player_leave_zone", "{\"iidary\":[101]}");
        Assert.Equal(new uint[] { 102 }, new System.Collections.Generic.List<uint>(RemotePlayerManager.Instance.RemotePlayerControllers.Keys));
        Assert.Null(EngineHost.FindPath("RemotePlayerManager/RemotePlayer_101"));
        g.Send("s2c_change_map", "{\"map\":11}");
        Assert.Empty(RemotePlayerManager.Instance.RemotePlayerControllers);
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":103,\"cid\":503}]}");
        // After the map change, 503 is asked for on its own. Substring(25) strips the 24-character
        // request name and the space after it.
        Assert.Equal("{\"cidary\":[503]}", g.Requests.FindLast(r => r.StartsWith("c2s_get_player_show_info")).Substring(25));
    }

    [Fact]
    public void JoinRequestsListOnTheTeamPadAndThePickedOneIsAnswered()
    {
        g.Open(open_window_type.Teampanel);
        // Two requests arrive, Zed (21) then Yan (22), and the second row shows Yan.
        g.Send("s2c_team_join_reqs", "{\"reqs\":[{\"cid\":21,\"name\":\"Zed\",\"level\":40},{\"cid\":22,\"name\":\"Yan\",\"level\":35}]}");
        Assert.Equal("Yan", Label("UI Root/Teampanel/joinGrid/joinTemple(Clone)#2/PlayerName"));
        // Clicking the first row opens a tip for Zed. Its agree answers cid 21 and takes the row
        // off the grid.
        g.Click("UI Root/Teampanel/joinGrid/joinTemple(Clone)");
        Assert.Equal("Zed", Label("UI Root/UIToolTipManager/ToolTeamTip/Name"));
        g.Click("UI Root/UIToolTipManager/ToolTeamTip/BtnAgree");
        Assert.Equal("{\"cid\":21,\"agree\":true}", g.WaitFor("c2s_confirm_join_team"));
        Assert.DoesNotContain("Zed", g.Dump("UI Root/Teampanel/joinGrid"));
    }

    [Fact]
    public void TradeRequestsAreAnsweredAndThePartnersSideShows()
    {
        const string T = "UI Root/Pad_Trade/";
        // Own cid 5 and a bag of two entries: id 3 (tpid 1502) and id 4 (tpid 5101, count 5).
        g.Send("s2c_role_info", "{\"cid\":5,\"gold\":1000}");
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":3,\"tpid\":1502,\"cnt\":1},{\"id\":4,\"tpid\":5101,\"cnt\":5}]}");
        // Two requests queue, Bob (77) then Cid (78). Refuse answers Bob, and Agree then answers
        // Cid, the next one.
        g.Send("s2c_trade_req", "{\"cid\":77,\"name\":\"Bob\"}");
        g.Send("s2c_trade_req", "{\"cid\":78,\"name\":\"Cid\"}");
        Assert.Contains("label=\"Bob\"", g.Dump(T + "applyGrid"));
        g.Click(T + "tradeApply/BtnRefuse");
        Assert.Equal("{\"cid\":77,\"agree\":false}", g.WaitFor("c2s_trade_req_confirm"));
        g.Click(T + "tradeApply/BtnAgree");
        Assert.Equal("{\"cid\":78,\"agree\":true}", g.WaitFor("c2s_trade_req_confirm"));
        // Agreeing does not open the table; it opens only on s2c_trade_start, and only then is the
        // own bag shown.
        Assert.False(GUIManager.TradPanel.trade.activeInHierarchy);
        Assert.DoesNotContain("bagObj", g.Dump(T));
        g.Send("s2c_trade_start", "{\"cid\":5,\"name\":\"Cid\"}");
        Assert.True(GUIManager.TradPanel.trade.activeInHierarchy);
        // 2/100 counts the two bag entries.
        Assert.Equal("2/100", Label(T + "trade/capLabel"));
        Assert.Equal("Cid", Label(T + "oppName"));
        // The partner's side gets 300 gold and two items of tpid 1501; removing id 9 leaves one
        // ring icon on the top right.
        g.Send("s2c_trade_add_itm", "{\"cid\":78,\"gold\":300,\"add\":[{\"tpid\":1501,\"id\":9,\"cnt\":1},{\"tpid\":1501,\"id\":10,\"cnt\":1}]}");
        Assert.Equal("300", Label(T + "goldNum"));
        g.Send("s2c_trade_rmv_itm", "{\"cid\":78,\"rmv\":[{\"id\":9}]}");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(g.Dump(T + "topRight"), "icon_ring1"));
        // Offering bag entry 0 (id 3) sends its id. The server echo with own cid 5 puts the item
        // on the bottom-right side.
        g.Click(T + "trade/bagObj/child0");
        Assert.Equal("{\"gold\":0,\"yb\":0,\"ids\":[3]}", g.WaitFor("c2s_trade_add_itm"));
        g.Send("s2c_trade_add_itm", "{\"cid\":5,\"add\":[{\"tpid\":1502,\"id\":3,\"cnt\":1}]}");
        Assert.Contains("icon_ring2", g.Dump(T + "bottemRight/child0"));
        // Bag entry 1 (id 4, count 5) opens the split box; after one BtnAdd press the split asks
        // for 2.
        g.Click(T + "trade/bagObj/child1");
        g.Click(T + "splitObj/BtnAdd");
        g.Click(T + "splitObj/BtnSplit");
        Assert.Equal("{\"id\":4,\"cnt\":2}", g.WaitFor("c2s_split_item"));
        // The new bag list has three entries, so the capacity label reads 3/100, and entry 2 is
        // the split-off id 6.
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":3,\"tpid\":1502,\"cnt\":1},{\"id\":4,\"tpid\":5101,\"cnt\":3},{\"id\":6,\"tpid\":5101,\"cnt\":2}]}");
        Assert.Equal("3/100", Label(T + "trade/capLabel"));
        g.Click(T + "trade/bagObj/child2");
        // BtnAll offers the whole entry by its id.
        g.Click(T + "splitObj/BtnAll");
        Assert.Equal("{\"gold\":0,\"yb\":0,\"ids\":[6]}", g.WaitFor("c2s_trade_add_itm"));
        g.Send("s2c_trade_lock", "{\"cid\":78,\"lock\":true}");
        Assert.Equal("Locked", Label(T + "lockState"));
        // With only the partner locked, the trade button raises no confirm.
        g.Click(T + "trade/tradeBtnButton");
        // The ?. and ?? operators treat a missing SystemTip as not shown.
        Assert.False(EngineHost.FindPath("UI Root/UIToolTipManager/SystemTip")?.activeSelf ?? false);
        g.Click(T + "trade/lockBtn");
        Assert.Equal("{}", g.WaitFor("c2s_trade_lock"));
        // The echo of the own lock hides the lock button. After that, OK on the trade button's
        // confirm sends c2s_trade_done, and the server's done closes the pad.
        g.Send("s2c_trade_lock", "{\"cid\":5,\"lock\":true}");
        Assert.False(EngineHost.FindPath(T + "trade/lockBtn").activeSelf);
        g.Click(T + "trade/tradeBtnButton");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.Equal("{}", g.WaitFor("c2s_trade_done"));
        g.Send("s2c_trade_done", "{}");
        Assert.False(GUIManager.TradPanel.isShow);
    }

    [Fact]
    public void PartnersCancelClosesTheTable()
    {
        g.Send("s2c_trade_start", "{\"cid\":5,\"name\":\"Cid\"}");
        g.Send("s2c_cancel_trade", "{}");
        Assert.False(GUIManager.TradPanel.isShow);
    }

    [Fact]
    public void AgreeAfterRefusingTheLastRequestSendsNothing()
    {
        g.Send("s2c_trade_req", "{\"cid\":77,\"name\":\"Bob\"}");
        g.Click("UI Root/Pad_Trade/tradeApply/BtnRefuse");
        g.Click("UI Root/Pad_Trade/tradeApply/BtnAgree");
        Assert.Equal(new[] { "c2s_trade_req_confirm {\"cid\":77,\"agree\":false}" }, g.Requests.FindAll(r => r.StartsWith("c2s_trade_req_confirm")));
    }

    [Fact]
    public void ANearbyPlayerTappedOpensWhatCanBeDoneWithHim()
    {
        // Menu on the trade pad that opens for a selected nearby player.
        const string S = "UI Root/Pad_Trade/seeTip/";
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":101,\"cid\":501}]}");
        g.Send("s2c_player_show_info", "{\"pary\":[{\"cid\":501,\"name\":\"Aria\"}]}");
        g.Open(open_window_type.MainGUIPanel);
        // Clicking the remote player's object selects him, and otherHead then opens his menu;
        // otherHead is pressed again before each later action.
        g.Click("RemotePlayerManager/RemotePlayer_101");
        g.Click("UI Root/MainGUIPanel/otherHead");
        Assert.Equal("Aria", Label("UI Root/Pad_Trade/seeName"));
        g.Click(S + "SendTrad");
        // No level has been given yet, so trading is refused with a tip.
        Assert.Equal("Trading requires level 51.", Tip());
        g.Click(S + "SearchInof");
        Assert.Equal("{\"cid\":501,\"tp\":1,\"bslvl\":null,\"needdb\":null}", g.WaitFor("c2s_query_ply_info"));
        g.Click(S + "addfiend");
        Assert.Equal("{\"fcid\":501,\"tp\":1}", g.WaitFor("c2s_add_buddy"));
        // At level 60 the trade request goes out.
        g.Send("s2c_role_info", "{\"cid\":5,\"level\":60}");
        g.Click("UI Root/MainGUIPanel/otherHead");
        g.Click(S + "SendTrad");
        Assert.Equal("{\"cid\":501}", g.WaitFor("c2s_trade_req"));
        g.Click("UI Root/MainGUIPanel/otherHead");
        // Without a team, addTeam first creates one with own cid 5. The invite for 501 goes out
        // only once team info names 5 as leader.
        g.Click(S + "addTeam");
        Assert.Equal("{\"cid\":5}", g.WaitFor("c2s_create_team"));
        g.Send("s2c_team_info", "{\"leader\":5}");
        Assert.Equal("{\"cid\":501}", g.WaitFor("c2s_invite_join_team"));
    }

    [Fact]
    public void FollowingAPlayerWalksAfterHisMoves()
    {
        // Own iid 5 is the player controller that follows Aria.
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1}");
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":101,\"cid\":501}]}");
        g.Send("s2c_player_show_info", "{\"pary\":[{\"cid\":501,\"name\":\"Aria\"}]}");
        g.Click("RemotePlayerManager/RemotePlayer_101");
        g.Click("UI Root/MainGUIPanel/otherHead");
        g.Click("UI Root/MainGUIPanel/otherHead/BtnFollow");
        // Aria moves to (3000, 4000), which is world (30, 40) at the 1/100 scale. Thirty seconds
        // of frames let the follower walk there, to within 1 unit.
        g.Send("s2c_move", "{\"iid\":101,\"is_rocker\":true,\"to_x\":3000,\"to_y\":4000}");
        g.Wait(30);
        Vector3 p = PlayController.Instance.transform.position;
        Assert.True(Mathf.Abs(p.x - 30) < 1 && Mathf.Abs(p.z - 40) < 1, p.ToString());
        Assert.Equal("Aria", Label("UI Root/MainGUIPanel/otherHead/otherName"));
        // Leaving ends the follow and hides the head name.
        g.Send("s2c_player_leave_zone", "{\"iidary\":[101]}");
        Assert.False(RemotePlayerManager.Instance.isFollowIng() || EngineHost.FindPath("UI Root/MainGUIPanel/otherHead/otherName").activeInHierarchy);
    }

    [Fact]
    public void LevelEndTeamPageAddsFriendsInvitesToTheClanAndAcceptsAnInvite()
    {
        const string P = "UI Root/CopyEndPanel/ZuDuiPage/TeamPlayerItems1/ShowMsg/";
        // Own cid 2 in camp 1 and clan 9; cids 1 and 3 are listed as clan members.
        g.Send("s2c_role_info", "{\"cid\":2,\"camp\":1,\"clanid\":9,\"clanname\":\"Wolves\"}");
        g.Send("s2c_clan_members", "{\"cids\":[1,3]}");
        g.Send("s2c_team_info", "{\"leader\":1,\"members\":[{\"cid\":1,\"name\":\"Lead\",\"camp\":1},{\"cid\":2,\"name\":\"Me\"},{\"cid\":3,\"name\":\"Cara\",\"camp\":1}]}");
        // cur_server_tm / 1000 gives the seconds that end_tm and close_tm are built on, here 600 s
        // and 30 s ahead.
        long now = NetSocket.Connection.cur_server_tm / 1000;
        g.Send("s2c_enter_lvl_res", "{\"ltpid\":120,\"llid\":7,\"diff_lvl\":1,\"end_tm\":" + (now + 600) + "}");
        g.Send("s2c_lvl_fin", "{\"real_win\":true,\"close_tm\":" + (now + 30) + "}");
        // Only Cara's name shows, on the first item; the second item's name is hidden.
        Assert.Equal("Cara", Label(P + "PlayerName"));
        Assert.False(EngineHost.FindPath("UI Root/CopyEndPanel/ZuDuiPage/TeamPlayerItems2/ShowMsg/PlayerName").activeInHierarchy);
        Assert.Contains("+[00FF00]220", GUIManager.CopyEndPanel.addExpLable.text);
        g.Wait(3);
        // Within 3 s one info query goes out for cid 3. Count matches on the start of the payload
        // because the prefix contains a space.
        Assert.Equal(1, Count("c2s_query_ply_info {\"cid\":3"));
        g.Send("s2c_query_ply_info_res", "{\"cid\":3,\"name\":\"Cara\"}");
        g.Click(P + "btnFriend");
        Assert.Equal("{\"fcid\":3,\"tp\":1}", g.WaitFor("c2s_add_buddy"));
        g.Click(P + "btnMenPai");
        Assert.Equal("{\"cid\":3}", g.WaitFor("c2s_invite_add_clan"));
        // A tp 41 player message from Lead puts up a confirm, and its OK sends the acceptance of
        // the clan invite.
        g.Send("s2c_ply_msg", "{\"tp\":41,\"name\":\"Lead\"}");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.Equal("{}", g.WaitFor("c2s_agree_invite_add_clan"));
    }

    [Fact]
    public void ViewingAgainAfterTheCacheExpiredAsksTheServerAgain()
    {
        g.Send("s2c_role_info", "{\"cid\":5}");
        Friends();
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        g.Click(F + "FriendOptPanel/BtnView");
        Assert.NotNull(g.WaitFor("c2s_query_ply_info"));
        g.Send("s2c_query_ply_info_res", "{\"cid\":7,\"name\":\"Aria\",\"carr\":1,\"combpt\":900}");
        g.Click("UI Root/RoleInfoPanel/BtnClose");
        g.Wait(1201); // the cache keeps a reply 1200 s
        g.Click(F + "listParent/_friend(Clone)/btn_offLien");
        g.Click(F + "FriendOptPanel/BtnView");
        Assert.Equal("{\"cid\":7,\"tp\":1,\"bslvl\":null,\"needdb\":null}", g.WaitFor("c2s_query_ply_info"));
        g.Send("s2c_query_ply_info_res", "{\"cid\":7,\"name\":\"Aria\",\"carr\":1,\"combpt\":950}");
        Assert.True(GUIManager.RoleInfoPanel.gameObject.activeSelf);
    }
}
