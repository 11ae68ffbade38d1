// The events jobs: new-server and festival events, recharge-back, investments, first recharge, trial items, dice board, diagnosis and promo, driven by server messages and clicks.
using System;
using UnityEngine;
using Xunit;

public class EventsJobTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts with its own fixture, which is
    /// disposed after it.
    /// </summary>
    readonly GameFixture g = new GameFixture();
    const string Pad = "UI Root/Pad_NewServerActive/";

    public void Dispose() { g.Dispose(); }

    /// <summary>
    /// FindPath gives null for a missing object, so a wrong path fails the test here with a
    /// NullReferenceException.
    /// </summary>
    string Text(string path) { return EngineHost.FindPath(path).GetComponent<UILabel>().text; }

    // The next request of this type whose body starts so, skipping others.
    string Next(string type, string start)
    {
        // Each WaitFor call hands out a later request or null. Skipped requests are not kept, and
        // null ends the search.
        for (string r = g.WaitFor(type); r != null; r = g.WaitFor(type))
            if (r.StartsWith(start)) return r;
        return null;
    }

    // The open date (today) and the general event info: level rush target 1 claimed, target 2 claimable; monster hunt with 10 kills left.
    void OpenNewServer()
    {
        // The open date is stamped with the current time so the week is running. The event info is
        // sent only after the pad is open.
        g.Send("s2c_role_info", "{\"level\":40,\"camp\":1,\"carr\":1}");
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":0,\"firstracttm\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ",\"combracttm\":0}");
        g.Open(open_window_type.NewServerActivePanel);
        g.Send("s2c_get_ract_res", Info);
    }
    /// <summary>
    /// Act 1 has target 1 already claimed and target 2 with 49 left. Act 2 of awdacts is bare. The
    /// hunt act 2 asks for 5 kills of monster 5801.
    /// </summary>
    const string Info = "{\"tp\":3,\"ractid\":1,\"awdacts\":[{\"id\":1,\"tar\":[{\"tid\":1,\"leftcnt\":99,\"selfgot\":true},{\"tid\":2,\"leftcnt\":49}]},{\"id\":2}]," +
        "\"target_acts\":[{\"id\":2,\"tar\":[{\"tid\":1,\"monid\":5801,\"cnt\":5}]}]}";

    [Fact]
    public void TimedEventStateKeepsRanksSpendAndKillCounts()
    {
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":0,\"firstracttm\":1765584000,\"combracttm\":1765584000}");
        // An info reply with ractid 0 makes the client ask for the info (tp 3), the rank list (tp
        // 1) and the ingot ranking (tp 5), each with ractid 0.
        Assert.Equal("{\"tp\":3,\"ractid\":0,\"awdid\":0,\"idx\":0}", Next("c2s_get_ract", "{\"tp\":3"));
        Assert.NotNull(Next("c2s_get_ract", "{\"tp\":1,\"ractid\":0"));
        Assert.NotNull(Next("c2s_get_ract", "{\"tp\":5,\"ractid\":0"));
        // The rank replies arrive before the pad opens, and the tabs below still show them, so the
        // client keeps them until then.
        g.Send("s2c_get_ract_res", "{\"tp\":1,\"ractid\":1,\"self_idx\":2,\"rnkv\":50,\"top\":[{\"name\":\"Alice\",\"val\":80}]}");
        g.Send("s2c_get_ract_res", "{\"tp\":5,\"ractid\":1,\"ybract\":{\"self_idx\":1,\"self_ybs\":2000,\"_rnkary\":[{\"name\":\"Bob\",\"val\":3000}]}}");
        OpenNewServer();
        g.Click(Pad + "RightTitleBtn");
        // Two kills of monster 5801 against the hunt target of 5 make the row end in 3/5, after
        // the monster's name link.
        g.Send("s2c_ply_msg", "{\"tp\":0,\"awdact_killmon\":[{\"monid\":5801,\"cnt\":2}]}");
        Assert.EndsWith("Swamp Lord[/url][/u][-] [ff0000]3/5", Text(Pad + "ContentTitle0"));

        g.Click(Pad + "LeftButton1");
        Assert.Equal("Rank 1\n[2c7400]Alice", Text(Pad + "ContentTitle0"));
        // Tab 2 reads the rank list with ractid 16, which is sent just before the tab is opened.
        g.Send("s2c_get_ract_res", "{\"tp\":1,\"ractid\":16,\"top\":[{\"name\":\"Dawn Camp\",\"val\":80}]}");
        g.Click(Pad + "LeftButton2");
        Assert.Equal("Rank 1\n[2c7400]Dawn Camp", Text(Pad + "ContentTitle0"));
        g.Click(Pad + "LeftButton3");
        Assert.Equal("Rank 1\n[2c7400]Bob", Text(Pad + "ContentTitle0"));
        // The player's rank comes from self_idx 1 in the ingot ranking.
        Assert.Equal("My rank: [ffff00]1", Text(Pad + "MyRank"));
        // Nobility 1 and noble rank 1 (days 5 and 6) are not reached at nobility 0.
        foreach (int day in new[] { 4, 5 })
        {
            g.Click(Pad + "LeftButton" + day);
            // The act id follows from the tab number: tab 4 reads ractid 6 and tab 5 reads ractid
            // 7. Their acts carry no claim status, and the first claim button stays disabled.
            g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":" + (day + 2) + ",\"awdacts\":[{\"id\":6},{\"id\":7}]}");
            Assert.False(EngineHost.FindPath(Pad + "ContentGetBtn0").GetComponent<UIButton>().isEnabled);
        }
    }

    [Fact]
    public void FestivalButtonOpensThePadWhoseDaysAndSpendRowsClaim()
    {
        g.Open(open_window_type.MainGUIPanel);
        g.Click("UI Root/MainGUIPanel/BtnFestival");
        // The reply for ractid 21 lists three days, and day 1 (act 21) is already claimed.
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":21,\"awdacts\":[{\"id\":21,\"tar\":[{\"tid\":1,\"selfgot\":true}]},{\"id\":22},{\"id\":23}]}");
        Assert.Equal("Festival day 2", Text("UI Root/Pad_FestivalActive/Content1_Obj1"));
        Assert.True(EngineHost.FindPath("UI Root/MainGUIPanel/RedBack11").activeSelf);
        // Days are clicked out of order, 0, 2 then 1, yet a single claim goes out, for the second
        // day (ractid 22). Assert.Single checks that days 0 and 2 sent nothing.
        foreach (int day in new[] { 0, 2, 1 }) g.Click("UI Root/Pad_FestivalActive/Content1_Obj" + day + "/GetBtn");
        Assert.Equal("{\"tp\":4,\"ractid\":22,\"awdid\":1,\"idx\":202}", Next("c2s_get_ract", "{\"tp\":4"));
        Assert.Single(g.Requests.FindAll(r => r.StartsWith("c2s_get_ract {\"tp\":4")));

        g.Click("UI Root/Pad_FestivalActive/LeftButton5");
        // Tab 5 asks for card list 12. The card tp 41, with btn_state 1 and funcpar 100, fills the
        // first spend row.
        Assert.Equal("{\"idx\":12}", Next("c2s_get_cards", "{\"idx\":12"));
        g.Send("s2c_cards", "{\"idx\":12,\"cards\":[{\"tp\":41,\"btn_state\":1,\"funcpar\":100,\"lasttm\":\"3600\"}]}");
        Assert.Equal("Spend ingots 100", Text("UI Root/Pad_FestivalActive/Content5_Title0"));
        // Only one card was sent, so row 1 is clicked first while it holds no card. The first card
        // claim seen is tp 41, so that click sent none.
        g.Click("UI Root/Pad_FestivalActive/Content5_Obj1/Content5_GetBtn1");
        g.Click("UI Root/Pad_FestivalActive/Content5_Obj0/Content5_GetBtn0");
        Assert.Equal("{\"tp\":41}", g.WaitFor("c2s_get_card_awd"));
    }

    [Fact]
    public void FestivalOnlineTabClaimsItsFirstRow()
    {
        g.Open(open_window_type.MainGUIPanel);
        g.Click("UI Root/MainGUIPanel/BtnFestival");
        g.Click("UI Root/Pad_FestivalActive/LeftButton1");
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":41,\"awdacts\":[{\"id\":41}]}");
        g.Click("UI Root/Pad_FestivalActive/Content2_GetButton");
        Assert.Equal("{\"tp\":4,\"ractid\":41,\"awdid\":1,\"idx\":411}", Next("c2s_get_ract", "{\"tp\":4"));
    }

    [Fact]
    public void NewServerWeekCountsDownAndMarksClaimableDays()
    {
        OpenNewServer();
        Assert.StartsWith("[00ff00] Time left: ", Text(Pad + "SevenTextureLabel"));
        // With the open date set to now, day 0's button shows a red dot because act 1 target 2 can
        // be claimed. Day 1's button shows none.
        Assert.True(EngineHost.FindPath(Pad + "LeftButtonRed0").activeSelf);
        Assert.False(EngineHost.FindPath(Pad + "LeftButtonRed1").activeSelf);
        g.Click(Pad + "RightTitleBtn");
        g.Send("s2c_get_ract_res", Info);
        // The hunt title is a link whose three numbers match the go-kill steps below: map 10 in
        // the change request, and x 40, z 60 in the position.
        Assert.Contains("[url=autokillmon_10_40_60]Swamp Lord", Text(Pad + "ContentTitle0"));

        // Go-kill: the player (in the world once the role has an iid) walks to the monster and, once the map has loaded, hunts there.
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000,\"map\":1}");
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":100,\"sklvl\":1}]}");
        // Clicking GotoPos0 on map 1 asks the server for map 10. The player is placed at the
        // link's position once the server confirms the change, and then casts its only skill, 100,
        // at the monster that entered.
        g.Click(Pad + "GotoPos0");
        Assert.Equal("{\"map\":10}", g.WaitFor("c2s_change_map"));
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"x\":4100,\"y\":6000}]}");
        g.Send("s2c_change_map", "{\"map\":10}");
        Assert.Equal(new Vector3(40, 0, 60), PlayController.Instance.transform.position);
        Assert.Equal("{\"sid\":100,\"to_iid\":801}", g.WaitFor("c2s_cast_skill"));
    }

    [Fact]
    public void RechargeBackBuysTheNextGiftBoxAndClaimsOnlyReachedRows()
    {
        g.Send("s2c_role_info", "{\"level\":40,\"camp\":1,\"gold\":5000}");
        g.Open(open_window_type.NewServerActivePanel);
        g.Click(Pad + "ChargeBack");
        Assert.Equal("Buy", Text(Pad + "ChargeBackContent1_ButtonLabel"));
        // After the first box (tid 1) is marked claimed, the label still reads Buy, now for the
        // next box. Buying it sends c2s_buy_itm for item 2202.
        g.Send("s2c_get_ract_res", "{\"tp\":12,\"ractid\":1,\"awdacts\":[{\"id\":1,\"tar\":[{\"tid\":1,\"selfgot\":true}]}]}");
        g.Click(Pad + "ChargeBack");
        Assert.Equal("Buy", Text(Pad + "ChargeBackContent1_ButtonLabel"));
        g.Click(Pad + "ChargeBackContent1_Button");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.StartsWith("{\"tpid\":2202,", g.WaitFor("c2s_buy_itm"));

        g.Click(Pad + "ChargeBackLeftButton1");
        // In list 0, card tp 11 (funcpar 300) carries a cards entry and card tp 12 (funcpar 600)
        // has none. Tab 4 then shows list 2, whose card tp 31 has btn_state 1.
        g.Send("s2c_cards", "{\"idx\":0,\"cards\":[{\"tp\":11,\"funcpar\":300,\"cards\":[\"1\"]},{\"tp\":12,\"funcpar\":600}]}");
        Assert.Equal("[C7BA9C]Recharge in one go\n[2c7400]300", Text(Pad + "ChargeBackContent2_Title0"));
        Assert.Contains("sprite=icon_revive", g.Dump(Pad + "ChargeBackContent2_Item20"));
        g.Click(Pad + "ChargeBackContent2_GetBtn1");
        g.Click(Pad + "ChargeBackContent2_GetBtn0");
        g.Click(Pad + "ChargeBackLeftButton4");
        g.Send("s2c_cards", "{\"idx\":2,\"cards\":[{\"tp\":31,\"btn_state\":1,\"funcpar\":500}]}");
        g.Click(Pad + "ChargeBackContent5_ItemObj0/ChargeBackContent5_ItemGetBtn0");
        // Row 1 was clicked before row 0, yet the first card claim is tp 11, followed by tp 31. No
        // tp 12 claim appears among all the requests.
        Assert.Equal("{\"tp\":11}", g.WaitFor("c2s_get_card_awd"));
        Assert.Equal("{\"tp\":31}", g.WaitFor("c2s_get_card_awd"));
        Assert.DoesNotContain("c2s_get_card_awd {\"tp\":12}", g.Requests);
    }

    string Dialog() { return Text("UI Root/UIToolTipManager/SystemTip/Text"); }

    // A paid action: refused without ingots, asked and confirmed once the role has them.
    void RefusedThenPaid(string button, string ask)
    {
        // The first click is refused at the role's current ingots. After role info sets 1000
        // ingots, the same click asks the given question and OK confirms it. The caller checks the
        // request that follows.
        g.Click(button);
        Assert.Equal("Not enough ingots. Go to the shop to top up?", Dialog());
        g.Send("s2c_role_info", "{\"yb\":1000}");
        g.Click(button);
        Assert.Equal(ask, Dialog());
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
    }

    [Fact]
    public void LevelInvestmentOffersTheAmountsAndClaimsReachedLevels()
    {
        // Nothing is invested yet (num 0), so the two row clicks below send no claim, as the
        // single subtp 2 request at the end confirms.
        g.Send("s2c_role_info", "{\"level\":50,\"camp\":1,\"yb\":0}");
        g.Open(open_window_type.NewServerActivePanel);
        g.Click(Pad + "ChargeBack");
        g.Click(Pad + "ChargeBackLeftButton3");
        g.Send("s2c_ply_msg", "{\"tp\":62,\"num\":0,\"noretbndyb\":[{\"level\":45},{\"level\":55}]}");
        g.Click(Pad + "ChargeBackContent4_ItemObj0/ChargeBackContent4_ItemGetBtn0");
        g.Click(Pad + "ChargeBackContent4_ItemObj5/ChargeBackContent4_ItemGetBtn5");
        g.Click(Pad + "ChargeBackContent4_GiveBtn");
        // The popup's fourth amount is 5000. The role has 0 ingots, so after confirming, the
        // top-up prompt appears instead of a request.
        Assert.Equal("5000", Text(Pad + "ChargeBackContent4_PopWindow_Label3"));
        g.Click(Pad + "ChargeBackContent4_PopWindow_Item3");
        Assert.Equal("Invest 5000 ingots?", Dialog());
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.Equal("Not enough ingots. Go to the shop to top up?", Dialog());

        // With 600 ingots the first amount goes through and sends subtp 1.
        g.Send("s2c_role_info", "{\"yb\":600}");
        g.Click(Pad + "ChargeBackContent4_GiveBtn");
        g.Click(Pad + "ChargeBackContent4_PopWindow_Item0");
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.StartsWith("{\"tp\":62,\"subtp\":1,", g.WaitFor("c2s_ply_msg"));
        // This reply records num 500 and the per-level rewards. Row 1 (level 55, above the role's
        // level 50) sends nothing, and row 0 claims level 45.
        g.Send("s2c_ply_msg", "{\"tp\":62,\"num\":500,\"noretbndyb\":[{\"level\":45,\"bndyb\":150},{\"level\":55,\"bndyb\":250}]}");
        g.Click(Pad + "ChargeBackContent4_ItemObj1/ChargeBackContent4_ItemGetBtn1");
        g.Click(Pad + "ChargeBackContent4_ItemObj0/ChargeBackContent4_ItemGetBtn0");
        Assert.Contains("\"id\":45,", g.WaitFor("c2s_ply_msg"));
        Assert.Single(g.Requests.FindAll(r => r.Contains("\"subtp\":2,")));
    }

    [Fact]
    public void WeeklyInvestmentBuysAndClaimsOnItsOwnMessage()
    {
        g.Send("s2c_role_info", "{\"level\":50,\"camp\":1,\"yb\":100}");
        g.Open(open_window_type.NewServerActivePanel);
        g.Click(Pad + "ChargeBack");
        g.Click(Pad + "ChargeBackLeftButton5");
        Assert.Equal("50", Text(Pad + "ChargeBackContent6_ItemMoney0"));
        // result false leaves the weekly investment unbought. The purchase is refused at 100
        // ingots and accepted at 1000.
        g.Send("s2c_ply_msg", "{\"tp\":64,\"result\":false}");
        RefusedThenPaid(Pad + "ChargeBackContent6_GiveBtn", "Buy the weekly investment?");
        Assert.StartsWith("{\"tp\":64,\"subtp\":1,", g.WaitFor("c2s_ply_msg"));

        // Once bought, num 2 is the current day. The card with btn_state 0 reads Claimed, and the
        // one with btn_state 1 sends a subtp 2 claim.
        g.Send("s2c_ply_msg", "{\"tp\":64,\"result\":true,\"num\":2}");
        g.Send("s2c_cards", "{\"idx\":3,\"cards\":[{\"tp\":71,\"btn_state\":0},{\"tp\":72,\"btn_state\":1}]}");
        Assert.Equal("Current day: 2/7", Text(Pad + "ChargeBackContent6_Tips"));
        Assert.Equal("Claimed", Text(Pad + "ChargeBackContent6_ItemGetBtnLabel0"));
        g.Click(Pad + "ChargeBackContent6_ItemGetBtn1");
        Assert.StartsWith("{\"tp\":64,\"subtp\":2,", g.WaitFor("c2s_ply_msg"));
    }

    [Fact]
    public void FirstRechargeSendsTheUnpaidToTheShopAndClaimsOncePaid()
    {
        g.Send("s2c_role_info", "{\"level\":50,\"camp\":2,\"carr\":1}");
        g.Open(open_window_type.FirstRechargePanel);
        // Before any recharge, the button reads Recharge and opens the shop on tab 2 instead of
        // claiming.
        Assert.Equal("Recharge", Text("UI Root/FirstRecharge/BtnText"));
        Assert.Contains("sprite=icon_book", g.Dump("UI Root/FirstRecharge/ShowItems"));
        g.Click("UI Root/FirstRecharge/BtnReceive");
        Assert.Contains("2 toggle=true", g.Dump("UI Root/ShopPanel/tabs"));

        // Card list 3 with tcyb 600 arrives, then list 0, and the pad is reopened. Assert.Single
        // over all requests shows the earlier click at the shop stage sent no claim.
        g.Send("s2c_cards", "{\"idx\":3,\"tcyb\":600}");
        g.Send("s2c_cards", "{\"idx\":0}");
        g.Open(open_window_type.FirstRechargePanel);
        g.Click("UI Root/FirstRecharge/BtnReceive");
        Assert.NotNull(g.WaitFor("c2s_get_fstcharge_awd"));
        Assert.Single(g.Requests.FindAll(r => r.StartsWith("c2s_get_fstcharge_awd")));
        // With fstcharge_got set, opening the pad gives the already-claimed quick tip.
        g.Send("s2c_cards", "{\"idx\":3,\"tcyb\":600,\"fstcharge_got\":true}");
        g.Send("s2c_cards", "{\"idx\":0}");
        g.Open(open_window_type.FirstRechargePanel);
        Assert.Equal("You have already claimed the first-charge gift.", Text("UI Root/UIToolTipManager/QuickTip"));
    }

    [Fact]
    public void DiceBoardTipHidesThePieceAndTheCooldownClearNeedsIngots()
    {
        const string Board = "UI Root/PlayCrapsPanel/";
        g.Send("s2c_role_info", "{\"yb\":0}");
        g.Open(open_window_type.PlayCrapsPanel);
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // A next roll time 5 s in the past leaves the cooldown at 00.
        g.Send("s2c_ply_msg", "{\"tp\":61,\"subtp\":1,\"cur_gate\":1,\"cur_step\":1,\"richman_leftcnt\":3,\"next_throw_tm\":" + (now - 5) + "}");
        Assert.Equal("[5bff2f]Next roll in 00", Text(Board + "CDtime"));
        // The tip for box 3 hides the role piece, and closing the tip shows the piece again.
        g.Click(Board + "BoxList/3/icon");
        Assert.Equal("Go forward 2 steps", Text("UI Root/UIToolTipManager/RichTip/Desc"));
        Assert.False(EngineHost.FindPath(Board + "RoleTrs").activeSelf);
        g.Click("UI Root/UIToolTipManager/RichTip/BtnClose");
        Assert.True(EngineHost.FindPath(Board + "RoleTrs").activeSelf);

        // A next roll 100 s ahead starts a cooldown, and clearing it costs 4 ingots. The role has
        // 0 ingots, so the first try is refused.
        g.Send("s2c_ply_msg", "{\"tp\":61,\"subtp\":3,\"next_throw_tm\":" + (now + 100) + "}");
        RefusedThenPaid(Board + "BtnClearCD", "Clear the roll cooldown for 4 ingots?");
        Assert.NotNull(Next("c2s_ply_msg", "{\"tp\":61,\"subtp\":3,"));
    }

    [Fact]
    public void StrongerButtonScansTheChecksAndLightsTheWeakOne()
    {
        // No pet (0.5 of 1) and cloak power 0 under its minimum 500 (0.3 of 1): 40%, the cloak light (sixth) red, seven lights.
        g.Open(open_window_type.MainGUIPanel);
        g.Click("UI Root/MainGUIPanel/BtnStronger");
        g.Wait(3);
        Assert.Equal("40", Text("UI Root/Pad_GetStronger/checkScore"));
        // Light indices start at 0: index 5 is the sixth light, index 6 is the seventh and last,
        // and nothing with index 7 exists.
        Assert.True(EngineHost.FindPath("UI Root/Pad_GetStronger/_redWarnImgArr5").activeSelf);
        string screen = g.Dump("UI Root/Pad_GetStronger");
        Assert.Contains("info label=\"Raise your cloak power to 1000\"", screen);
        Assert.Contains("_greenWarnImgArr6", screen);
        Assert.DoesNotMatch("(Arr|Point)7", screen);
    }

    [Fact]
    public void MainScreenShowsThePromoBannerAndPopup()
    {
        g.Open(open_window_type.MainGUIPanel);
        // The banner shows when the main screen opens and has hidden by itself within 2.5 s.
        Assert.True(EngineHost.FindPath("UI Root/MainGUIPanel/AdBanner/adObj").activeSelf);
        g.Wait(2.5f);
        Assert.False(EngineHost.FindPath("UI Root/MainGUIPanel/AdBanner/adObj").activeSelf);
        g.Click("UI Root/MainGUIPanel/Ad/BtnAd");
        Assert.True(EngineHost.FindPath("UI Root/MainGUIPanel/Ad/AdContent").activeSelf);
        g.Click("UI Root/MainGUIPanel/Ad/AdContent/BtnClose");
        Assert.False(EngineHost.FindPath("UI Root/MainGUIPanel/Ad/AdContent").activeSelf);
    }

    [Fact]
    public void AcceptedMissionStartsTheRideTrialWithItsReminders()
    {
        g.Send("s2c_role_info", "{\"level\":30,\"carr\":1,\"cid\":5,\"iid\":5}");
        g.Open(open_window_type.MainGUIPanel);
        g.Send("s2c_eqp_list", "{\"eqps\":[{\"id\":7,\"tpid\":8501}]}");
        g.Send("s2c_accepted_mis", "{\"ids\":[12]}");
        // Accepting mission 12 while mount 8501 is equipped starts the trial with a request to
        // take it off (add false) and a 50-minute ride timer.
        Assert.Equal("{\"id\":7,\"add\":false}", g.WaitFor("c2s_change_eqp"));
        Assert.Equal("Trial Tiger", Text("UI Root/UIExperienceTip/Ride1SpName"));
        Assert.Equal("00:50:00", Text("UI Root/MainGUIPanel/rideTimer"));
        long later = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 600;
        // Item 10's expire of 1 is a Unix time long past, so the client asks to delete it. Item 11
        // expires 600 s from now. Item 9 (tpid 8513) has no expiry and is the one the experience
        // button equips.
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":10,\"tpid\":8511,\"expire\":1},{\"id\":9,\"tpid\":8513},{\"id\":11,\"tpid\":44651,\"expire\":" + later + "}]}");
        Assert.Equal("{\"id\":10}", g.WaitFor("c2s_del_expire_itm"));
        g.Click("UI Root/UIExperienceTip/BtnEXperience");
        Assert.Equal("{\"id\":9,\"add\":true}", g.WaitFor("c2s_change_eqp"));

        // BottomTip2 opens the buff-over page, whose buy button asks to confirm Panda x1 for 300
        // ingots.
        g.Click("UI Root/MainGUIPanel/BottomTip2");
        g.Click("UI Root/UIExperienceTip/BuffOverPage/BtnBuy");
        Assert.Equal("Buy Panda x1 for 300 ingots?", Dialog());
    }

    [Fact]
    public void YbRankClaimLeavesTheRowClaimed()
    {
        g.Send("s2c_get_ract_res", "{\"tp\":3,\"ractid\":0,\"firstracttm\":1765584000,\"combracttm\":1765584000}");
        // The ingot ranking puts the role first, with 2000 ingots spent.
        g.Send("s2c_get_ract_res", "{\"tp\":5,\"ractid\":1,\"ybract\":{\"self_idx\":1,\"self_ybs\":2000,\"_rnkary\":[{\"name\":\"Bob\",\"val\":3000}]}}");
        OpenNewServer();
        g.Click(Pad + "LeftButton3");
        // Rank 1 makes the first row claimable. The claim goes out as tp 6 for ractid 1, and the
        // server's gotawd reply disables the button.
        Assert.True(EngineHost.FindPath(Pad + "ContentGetBtn0").GetComponent<UIButton>().isEnabled);
        g.Click(Pad + "ContentGetBtn0");
        Assert.NotNull(Next("c2s_get_ract", "{\"tp\":6,\"ractid\":1"));
        g.Send("s2c_get_ract_res", "{\"tp\":6,\"ractid\":1,\"gotawd\":true}");
        Assert.False(EngineHost.FindPath(Pad + "ContentGetBtn0").GetComponent<UIButton>().isEnabled);
    }
}
