// Ranks jobs: leaderboards, the arena ladder on the activity hall, the cross-server hall and the boss damage ranking, driven by server messages and clicks.
using System;
using Xunit;

public class RanksJobTests : IDisposable
{
	readonly GameFixture g = new GameFixture();

	public void Dispose() { g.Dispose(); }

	/// <summary>
	/// Dumps the subtree under UI Root as text. The tests match labels as label="…", sprites as
	/// sprite=… and toggles as toggle=true inside it.
	/// </summary>
	string D(string path) { return g.Dump("UI Root/" + path); }
	/// <summary>
	/// For example, Ladder(2, rest) with rest "self":{"rank":4} gives {"tp":2,"self":{"rank":4}},
	/// the body sent as s2c_olarena_ladder.
	/// </summary>
	string Ladder(int tp, string rest) { return "{\"tp\":" + tp + "," + rest + "}"; }
	/// <summary>
	/// Two ladder rows: player Aria (cid 7) at rank 2 and monster 5801 at rank 3. The tests expect
	/// the monster row to read Swamp Lord and the player's card to query cid 7.
	/// </summary>
	const string Rivals = "\"infos\":[{\"rank\":2,\"id\":7,\"name\":\"Aria\",\"camp\":1,\"carr\":2,\"combpt\":5000},{\"rank\":3,\"id\":5801,\"ismon\":true,\"combpt\":3000}]";
	// A buy button: refused (the tip shows why) until the server's message allows it, then asked and confirmed.
	void RefusedThenConfirmed(string button, string tip, string refusal, string type, string json, string ask)
	{
		g.Click("UI Root/" + button);
		// The refusal is read from the named tip, PopTip or the SystemTip text, before the
		// unlocking message is sent.
		Assert.Contains(refusal, D("UIToolTipManager/" + tip));
		g.Send(type, json);
		g.Click("UI Root/" + button);
		Assert.Contains(ask, D("UIToolTipManager/SystemTip/Text"));
		// OK sends the request, which callers check with g.WaitFor afterwards.
		g.Click("UI Root/UIToolTipManager/SystemTip/OK");
	}
	/// <summary>
	/// An s2c_arena body cut off after arena_yest_awd: callers append the value and the closing
	/// brace, as in Arena + "0}". Its record is 20 fights, 12 wins and 6 losses.
	/// </summary>
	const string Arena = "{\"id\":1,\"fcnt\":20,\"win\":12,\"lose\":6,\"pt\":1200,\"pt_y\":1200,\"arena_yest_awd\":";

	[Fact]
	public void LeaderboardShowsClassesOwnRankLadderAndWeeklyList()
	{
		g.Open(open_window_type.RankPanel);
		// Opening the pad asks twice for the same first page of rnk_tp 30: rows 0 to 10, carr 0.
		for (int i = 0; i < 2; i++) Assert.Equal("{\"rnk_tp\":30,\"begin_idx\":0,\"end_idx\":10,\"carr\":0}", g.WaitFor("c2s_get_rank_info"));
		g.Send("s2c_get_rank_info_res", "{\"rnk_tp\":30,\"self_idx\":3,\"infos\":[{\"cid\":7,\"name\":\"Aria\",\"camp\":2,\"carr\":1,\"rnkv\":9000},{\"cid\":8,\"name\":\"Bran\",\"camp\":1,\"carr\":3,\"rnkv\":8000}]}");
		// carr 1 is drawn as Blade and carr 3 as Gun; self_idx 3 appears as [y3] in the rank
		// value.
		Assert.Contains("label=\"Blade\"", D("pad_rank/rankChild0"));
		Assert.Contains("label=\"Gun\"", D("pad_rank/rankChild1"));
		Assert.Contains("[y3]", D("pad_rank/RankValue"));

		// The class filter sets carr 1, and the Level tab changes rnk_tp to 10 while keeping that
		// carr.
		g.Click("UI Root/pad_rank/carr/Knife");
		Assert.Equal("{\"rnk_tp\":30,\"begin_idx\":0,\"end_idx\":10,\"carr\":1}", g.WaitFor("c2s_get_rank_info"));
		g.Click("UI Root/pad_rank/tabs/Level");
		Assert.Equal("{\"rnk_tp\":10,\"begin_idx\":0,\"end_idx\":10,\"carr\":1}", g.WaitFor("c2s_get_rank_info"));
		g.Send("s2c_get_rank_info_res", "{\"rnk_tp\":10,\"infos\":[{\"cid\":9,\"name\":\"Dora\",\"camp\":1,\"carr\":1,\"rnkv\":50}]}");
		// A late answer for the earlier rnk_tp 30 is not drawn: row 0 stays Dora and own rank
		// shows "--".
		g.Send("s2c_get_rank_info_res", "{\"rnk_tp\":30,\"self_idx\":3,\"infos\":[{\"cid\":7,\"name\":\"Old\",\"rnkv\":9000}]}");
		Assert.Contains("Dora", D("pad_rank/rankChild0"));
		Assert.Contains("My rank : --", D("pad_rank/MyRank"));
		// Ten rows fill the first page. A drag of 340 on the list then asks for rows 10 to 20,
		// with the same tab and class.
		g.Send("s2c_get_rank_info_res", "{\"rnk_tp\":10,\"infos\":[" + string.Join(",", Array.ConvertAll(new int[10], i => "{\"name\":\"Dora\"}")) + "]}");
		g.Drag("UI Root/pad_rank/ContentScrollTrs", 0, 340);
		Assert.Equal("{\"rnk_tp\":10,\"begin_idx\":10,\"end_idx\":20,\"carr\":1}", g.WaitFor("c2s_get_rank_info"));

		g.Click("UI Root/pad_rank/Pvp");
		// The Pvp tab asks for its own place first (tp 2, empty range), then for the first ten
		// ladder rows (tp 1).
		Assert.Equal("{\"tp\":2,\"begin_idx\":0,\"end_idx\":0,\"count\":0}", g.WaitFor("c2s_olarena_ladder"));
		Assert.Equal("{\"tp\":1,\"begin_idx\":0,\"end_idx\":10,\"count\":0}", g.WaitFor("c2s_olarena_ladder"));
		g.Send("s2c_olarena_ladder", Ladder(1, Rivals));
		g.Send("s2c_olarena_ladder", Ladder(2, "\"self\":{\"rank\":4}"));
		Assert.Contains("Aria", D("pad_rank/rankChild0"));
		Assert.Contains("Swamp Lord", D("pad_rank/rankChild1"));
		// Ladder ranks are shown one higher: self rank 4 gives [y5].
		Assert.Contains("[y5]", D("pad_rank/RankValue"));

		g.Click("UI Root/pad_rank/CrossService");
		Assert.Contains("c2s_week_arena_list {\"tp\":0,\"begin_idx\":0,\"end_idx\":10}", g.Requests);
		g.Send("s2c_week_arena_list", "{\"self_idx\":2,\"infos\":[{\"cid\":7,\"name\":\"Fay\",\"camp\":1,\"carr\":4,\"rnkv\":900}]}");
		// carr 4 is drawn as Doctor, and the fourth column header becomes Weekly Points.
		Assert.Contains("Doctor", D("pad_rank/rankChild0"));
		Assert.Contains("Weekly Points", D("pad_rank/contentLabel4"));
	}

	[Fact]
	public void ActivityHallAsksForTheLadderAndShowsPlaceLogsAndAward()
	{
		g.Open(open_window_type.ActivityHallPanel);
		// Opening the hall asks the ladder for tp 1, 2 and 5, in that order.
		foreach (int tp in new[] { 1, 2, 5 }) Assert.StartsWith("{\"tp\":" + tp + ",", g.WaitFor("c2s_olarena_ladder"));
		g.Send("s2c_olarena_ladder", Ladder(2, "\"self\":{\"rank\":40}"));
		g.Send("s2c_olarena_ladder", Ladder(5, "\"logs\":[{\"enemy_name\":\"Aria\",\"is_attack\":true,\"is_win\":true,\"rank_new\":3,\"tm\":" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 7300) + "}]"));
		// Own rank 40 shows as 41, and log rank_new 3 as rank 4: the same one-up shift as on the
		// rank pad.
		Assert.Contains("\"41\"", D("ActivityHallPanel/selfRank"));
		Assert.Contains("You defeated Aria and rose to rank 4.", D("ActivityHallPanel/logRows0"));
		g.Click("UI Root/ActivityHallPanel/getAwardsBtn");
		Assert.StartsWith("{\"tp\":6,", g.WaitFor("c2s_olarena_ladder"));
		g.Send("s2c_olarena_ladder", Ladder(6, "\"can_awd\":false"));
		// An answer with can_awd false removes the award button.
		Assert.DoesNotContain("getAwardsBtn", D("ActivityHallPanel"));
		// With no ingots the extra challenge is refused. After yb 20, the price, OK sends tp 3
		// with count 1.
		RefusedThenConfirmed("ActivityHallPanel/buyTimesBtn", "SystemTip/Text", "Not enough ingots.", "s2c_role_info", "{\"yb\":20}", "Buy one more challenge for 20 ingots?");
		Assert.Equal("{\"tp\":3,\"begin_idx\":0,\"end_idx\":0,\"count\":1}", g.WaitFor("c2s_olarena_ladder"));
	}

	[Fact]
	public void ActivityRowSelectionShowsItsDescription()
	{
		g.Open(open_window_type.ActivityHallPanel);
		Assert.Contains("Battlefield", D("ActivityHallPanel/acts/1"));
		g.Click("UI Root/ActivityHallPanel/acts/0/act");
		Assert.Contains("Guilds fight for the city gates", D("ActivityHallPanel/actDesc"));
		Assert.Contains("JoinIn", D("ActivityHallPanel"));
	}

	[Fact]
	public void OpponentCardQueriesThePlayerAndChallengeEntersTheLadderLevel()
	{
		g.Open(open_window_type.ActivityHallPanel);
		// No attack button exists until ladder rows arrive.
		Assert.DoesNotContain("btnAtk", D("ActivityHallPanel"));
		g.Send("s2c_olarena_ladder", Ladder(1, Rivals));
		// The ladder answer queries the player rival, cid 7, not monster 5801.
		Assert.StartsWith("{\"cid\":7,\"tp\":1,", g.WaitFor("c2s_query_ply_info"));
		g.Send("s2c_query_ply_info_res", "{\"cid\":7,\"name\":\"Aria\",\"carr\":2,\"combpt\":5000}");
		// Aria's ladder rank 2 shows as 3 on her card, with her combat points, 5000.
		Assert.Contains("lableRank label=\"3\"", D("ActivityHallPanel/modes0"));
		Assert.Contains("5000", D("ActivityHallPanel/modes0"));
		Assert.Contains("Swamp Lord", D("ActivityHallPanel/modes1"));
		g.Click("UI Root/ActivityHallPanel/modes0/btnAtk");
		Assert.Contains("\"ltpid\":9003,", g.WaitFor("c2s_enter_lvl"));
		// A second attack right after the first is blocked by the cooldown. After clearCdBtn and a
		// tp 4 answer with count 0, the third click goes out, which makes two c2s_enter_lvl
		// requests in all.
		g.Click("UI Root/ActivityHallPanel/modes0/btnAtk");
		Assert.Contains("still cooling down", D("UIToolTipManager/PopTip"));
		g.Click("UI Root/ActivityHallPanel/clearCdBtn");
		g.Send("s2c_olarena_ladder", Ladder(4, "\"count\":0"));
		g.Click("UI Root/ActivityHallPanel/modes0/btnAtk");
		Assert.Equal(2, g.Requests.FindAll(r => r.StartsWith("c2s_enter_lvl")).Count);
	}

	[Fact]
	public void OpponentCardWhoseEquipsAreAllExcludedShowsWithoutAnAura()
	{
		g.Open(open_window_type.ActivityHallPanel);
		g.Send("s2c_olarena_ladder", Ladder(1, Rivals));
		Assert.StartsWith("{\"cid\":7,\"tp\":1,", g.WaitFor("c2s_query_ply_info"));
		// 15 equips, all the excluded id 44651: no equip is left to pick the aura level from.
		g.Send("s2c_query_ply_info_res", "{\"cid\":7,\"name\":\"Aria\",\"carr\":2,\"combpt\":5000,\"equip\":[{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9},{\"tpid\":44651,\"flvl\":9}]}");
		Assert.Contains("Aria", D("ActivityHallPanel/modes0"));
		// The card still draws, and no backActlist entry is kept for cid 7.
		Assert.False(RemotePlayerManager.Instance.backActlist.ContainsKey(7u));
	}

	[Fact]
	public void BattleLogRowsNameTheOpponentAndTime()
	{
		g.Open(open_window_type.ActivityHallPanel);
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// Aria: is_attack without is_win reads as a lost challenge, and 7300 s is 2.03 h, shown as
		// "2 h ago". Bran: no is_attack means he attacked, rank_new 9 shows as 10, and 200000 s is
		// 2.31 days, shown as "2 days ago".
		g.Send("s2c_olarena_ladder", Ladder(5, "\"logs\":[{\"enemy_name\":\"Aria\",\"is_attack\":true,\"tm\":" + (now - 7300) + "},{\"enemy_name\":\"Bran\",\"rank_new\":9,\"tm\":" + (now - 200000) + "}]"));
		Assert.Contains("You challenged Aria and lost.", D("ActivityHallPanel/logRows0"));
		Assert.Contains("2 h ago", D("ActivityHallPanel/logRows0"));
		Assert.Contains("Bran defeated you; you fell to rank 10.", D("ActivityHallPanel/logRows1"));
		Assert.Contains("2 days ago", D("ActivityHallPanel/logRows1"));
	}

	/// <summary>
	/// Opens the cross hall and feeds it the left free entries of level 9001, the arena record with
	/// arena_yest_awd set to yestAwd, and a weekly list with own index 2.
	/// </summary>
	void OpenCrossHall(int left, int yestAwd)
	{
		g.Open(open_window_type.CrossServiceHall);
		g.Send("s2c_lvl_cnt_info", "{\"cnts\":[{\"ltpid\":9001,\"diff\":1,\"free_cnt\":" + left + "}]}");
		g.Send("s2c_arena", Arena + yestAwd + "}");
		g.Send("s2c_week_arena_list", "{\"self_idx\":2,\"infos\":[{\"cid\":7,\"name\":\"Fay\",\"rnkv\":900}]}");
	}

	[Fact]
	public void CrossHallShowsTheRecordAndMatchesOnlyWithAttemptsLeft()
	{
		g.Send("s2c_role_info", "{\"name\":\"Cole\"}");
		g.Open(open_window_type.ActivityHallPanel);
		g.Click("UI Root/ActivityHallPanel/crossBtn");
		// With free_cnt 0 the match button sends no c2s_check_in_lvl.
		g.Send("s2c_lvl_cnt_info", "{\"cnts\":[{\"ltpid\":9001,\"diff\":1,\"free_cnt\":0}]}");
		g.Send("s2c_arena", Arena + "0}");
		g.Click("UI Root/Pad_CrossServiceHall/StartMatchBtn");
		Assert.DoesNotContain(g.Requests, r => r.StartsWith("c2s_check_in_lvl"));
		OpenCrossHall(3, 0);
		g.Send("s2c_award_res", "{\"tp\":1,\"win\":7}");
		// 12 wins out of 20 fights gives the 60.0% rate.
		Assert.Contains("20\\n12\\n6\\n2\\n60.0%", D("Pad_CrossServiceHall/MyRecordValueLab"));
		Assert.Contains("silver", D("Pad_CrossServiceHall/MyRankIcon"));
		Assert.Contains("Fights left today: 3", D("Pad_CrossServiceHall/LeftTimesLab"));
		// win 7 from s2c_award_res is drawn as sprite 7.
		Assert.Contains("sprite=7", D("Pad_CrossServiceHall/WinTimes1"));
		g.Click("UI Root/Pad_CrossServiceHall/StartMatchBtn");
		// With 3 entries left the match request goes out. After the matched answer, the names
		// shown are Cole from the role info and Rival from the answer.
		Assert.Equal("{\"id\":1,\"multi\":false,\"cancel\":false}", g.WaitFor("c2s_check_in_lvl"));
		g.Send("s2c_check_in_lvl_res", "{\"matched\":false}");
		g.Send("s2c_check_in_lvl_res", "{\"matched\":true,\"name\":\"Rival\"}");
		Assert.Contains("SelfName label=\"Cole\"", D("Pad_CrossServiceHall/matchCtrl"));
		Assert.Contains("EnemyName label=\"Rival\"", D("Pad_CrossServiceHall/matchCtrl"));
	}

	[Fact]
	public void BuyingAttemptsRefusesWhileSomeAreLeftThenConfirms()
	{
		OpenCrossHall(3, 0);
		// With 3 entries left the buy is refused in PopTip. Once free_cnt drops to 0 it asks, and
		// OK buys one entry of level 9001.
		RefusedThenConfirmed("Pad_CrossServiceHall/AddWeekRankTimes", "PopTip", "You still have fights left today.", "s2c_lvl_cnt_info", "{\"cnts\":[{\"ltpid\":9001,\"diff\":1,\"free_cnt\":0}]}", "Buy one more entry for 20 ingots?");
		Assert.Equal("{\"ltpid\":9001,\"cnt\":1}", g.WaitFor("c2s_buy_lvl_cnt"));
	}

	[Fact]
	public void DailyAndStreakTasksShowGoalsAndClaim()
	{
		OpenCrossHall(3, 0);
		g.Send("s2c_award_res", "{\"tp\":1,\"cw_hexpt\":300,\"self_idx\":4,\"win\":7,\"cwin\":7,\"max_cwin\":7}");
		g.Send("s2c_ply_msg", "{\"tp\":30,\"daily_arena_win_cnt\":3,\"daily_enter_arena_cnt\":2}");
		// The hall asks for rmis 50. Its answer names mission 501, which the daily claim later
		// commits.
		Assert.Equal("{\"rmis\":50}", g.WaitFor("c2s_get_arena_rmis"));
		g.Send("s2c_rmis_info", "{\"rmis\":50,\"fincnt\":0,\"misid\":501}");
		// The streak goal shows cwin 7 against a goal of 3, and the daily goal shows an enter
		// count of 2 of 2; the streak claim sends tp 2 with id 3.
		Assert.Contains("Win 3 fights in a row (7/3)", D("Pad_CrossServiceHall/WinTaskGoalLab"));
		Assert.Contains("Fight 2 times today (2 / 2)", D("Pad_CrossServiceHall/RndTaskGoalLab"));
		g.Click("UI Root/Pad_CrossServiceHall/WinTaskGetBtn");
		Assert.Contains("c2s_award {\"tp\":2,\"id\":3}", g.Requests);
		g.Click("UI Root/Pad_CrossServiceHall/RndTaskGetBtn");
		Assert.Equal("{\"id\":501}", g.WaitFor("c2s_commit_mis"));
	}

	[Fact]
	public void GradeAwardClaimsOnceAndWeeklyTiersShow()
	{
		// yestAwd 1 allows one grade award claim. After s2c_arena resets it to 0, the second
		// GetBtn click sends nothing, leaving a single tp 3 request.
		OpenCrossHall(3, 1);
		g.Send("s2c_award_res", "{\"tp\":1,\"cw_hexpt\":300,\"self_idx\":4}");
		g.Click("UI Root/Pad_CrossServiceHall/OpenRankAwd");
		g.Click("UI Root/Pad_CrossServiceHall/GetBtn");
		g.Send("s2c_arena", Arena + "0}");
		g.Click("UI Root/Pad_CrossServiceHall/OpenRankAwd");
		g.Click("UI Root/Pad_CrossServiceHall/GetBtn");
		Assert.Single(g.Requests.FindAll(r => r.StartsWith("c2s_award {\"tp\":3")));
		Assert.Contains("LabelCount label=\"200\"", D("Pad_CrossServiceHall/CurrentRankAwds0"));
		Assert.Contains("LabelCount label=\"200\"", D("Pad_CrossServiceHall/NextRankAwds0"));
		g.Click("UI Root/Pad_CrossServiceHall/OpenWeekAwd");
		Assert.Contains("Rank 1-3", D("Pad_CrossServiceHall/WeekRankAwdData0"));
		Assert.Contains("LabelCount label=\"2\"", D("Pad_CrossServiceHall/MyWeekRankAwds0"));
	}

	[Fact]
	public void HallLinksToTheWeeklyRankListAndBack()
	{
		g.Open(open_window_type.ActivityHallPanel);
		g.Click("UI Root/ActivityHallPanel/crossBtn");
		g.Click("UI Root/Pad_CrossServiceHall/OpenRank");
		// OpenRank switches the rank pad to its CrossService tab and asks for the weekly list.
		// Closing the pad brings the hall back, and OpenShop opens the shop.
		Assert.Contains("CrossService toggle=true", D("pad_rank"));
		Assert.Contains("c2s_week_arena_list {\"tp\":0,\"begin_idx\":0,\"end_idx\":10}", g.Requests);
		g.Click("UI Root/pad_rank/BtnClose");
		Assert.True(GUIManager.crossServiceHall.isShow);
		g.Click("UI Root/Pad_CrossServiceHall/OpenShop");
		Assert.True(GUIManager.PadShop.isShow);
	}

	[Fact]
	public void CrossBossCardsAndRewardViewFill()
	{
		g.Send("s2c_role_info", "{\"level\":60}");
		g.Open(open_window_type.CrossServiceHall);
		g.Click("UI Root/Pad_CrossServiceHall/BossWar");
		// BossWar asks for monster 5801. The answer's damage list and killer name Aria fill the
		// first boss card.
		Assert.Equal("{\"mid\":5801}", g.WaitFor("c2s_bsboss_info"));
		g.Send("s2c_bsserver_msg_res", "{\"monid\":5801,\"dmglist\":[{\"name\":\"Aria\",\"dmg\":5000},{\"name\":\"Bran\",\"dmg\":3000}],\"klname\":\"Aria\"}");
		Assert.Contains("LV.60", D("Pad_CrossServiceHall/crossBoss0"));
		Assert.Contains("HurtLab label=\"Aria\"", D("Pad_CrossServiceHall/crossBoss0"));
		g.Click("UI Root/Pad_CrossServiceHall/OpenBossRankAwd");
		// The reward view shows the 4-10 tier, a rank reward count of 5 and a last-hit count of
		// 10. Entering sends level 9002 with tp 1.
		Assert.Contains("RankLabs1 label=\"4-10\"", D("Pad_CrossServiceHall/bossAwdCtr"));
		Assert.Contains("LabelCount label=\"5\"", D("Pad_CrossServiceHall/bossAwdCtr/RankItems0"));
		Assert.Contains("LabelCount label=\"10\"", D("Pad_CrossServiceHall/bossAwdCtr/LastHitItems0"));
		g.Click("UI Root/Pad_CrossServiceHall/EnterBossBtn");
		Assert.Equal("{\"ltpid\":9002,\"tp\":1}", g.WaitFor("c2s_check_in_bs_boss"));
	}

	[Fact]
	public void BossDamageRankingExpandsRefreshesAndFindsTheOwnRank()
	{
		g.Send("s2c_role_info", "{\"name\":\"Cole\"}");
		g.Send("s2c_enter_lvl_res", "{\"ltpid\":106}");
		// Entering level 106 sends a c2s_ply_msg naming monster 5801.
		Assert.Contains("\"id\":5801", g.WaitFor("c2s_ply_msg"));
		g.Click("UI Root/CopyGuidePanel/bossHurtRank/Show");
		g.Wait(7);
		// Show expands the ranking, which keeps asking while open: 4 tp 45 subtp 1 requests are
		// counted after 7 seconds.
		Assert.Equal(4, g.Requests.FindAll(r => r.StartsWith("c2s_ply_msg {\"tp\":45,\"subtp\":1")).Count);
		// Rows are sorted by damage: Aria at 123456 comes first in yellow, then Bran, Cole and
		// Dora. Amounts are whole ten-thousands: 123456 shows as 12w, 30000 as 3w, 5000 and 100 as
		// 0w. Cole, in third place, gets own rank 3. The later result false answer leaves this
		// list drawn.
		g.Send("s2c_ply_msg", "{\"tp\":45,\"result\":true,\"ply_fun_list\":[{\"name\":\"Bran\",\"dmg\":30000},{\"name\":\"Aria\",\"dmg\":123456},{\"name\":\"Cole\",\"dmg\":5000},{\"name\":\"Dora\",\"dmg\":100}]}");
		g.Send("s2c_ply_msg", "{\"tp\":45,\"result\":false}");
		string rank = D("CopyGuidePanel/bossHurtRank");
		Assert.Contains("Hide", rank);
		Assert.Contains("Names label=\"[fff004]Aria[-]", rank);
		Assert.Contains("Damages label=\"12w \\n3w \\n0w \\n0w \\n\"", rank);
		Assert.Contains("CurrentRankValue label=\"3\"", rank);
		// Reward rows stop at items2, which holds count 2.
		Assert.Contains("LabelCount label=\"2\"", D("CopyGuidePanel/bossHurtRank/items2"));
		Assert.DoesNotContain("items3", rank);
		// Entering level 101 leaves no Hide control in the ranking.
		g.Send("s2c_enter_lvl_res", "{\"ltpid\":101}");
		Assert.DoesNotContain("Hide", D("CopyGuidePanel/bossHurtRank"));
	}

	[Fact]
	public void SlipsTabHeadersAndEarlyAnswers()
	{
		// These answers arrive before any pad is open. The win count is still drawn when the hall
		// opens later, while the streak claim, with no streak data received, sends nothing.
		g.Send("s2c_check_in_lvl_res", "{\"matched\":true,\"name\":\"Rival\"}");
		g.Send("s2c_award_res", "{\"tp\":1,\"win\":7}");
		g.Send("s2c_award_res", "{\"tp\":3}");
		g.Open(open_window_type.RankPanel);
		// The AdCover tab sets the fourth column header to Shield Points.
		g.Click("UI Root/pad_rank/tabs/AdCover");
		Assert.Contains("Shield Points", D("pad_rank/contentLabel4"));
		OpenCrossHall(3, 0);
		Assert.Contains("sprite=7", D("Pad_CrossServiceHall/WinTimes1"));
		g.Click("UI Root/Pad_CrossServiceHall/WinTaskGetBtn");
		Assert.DoesNotContain(g.Requests, r => r.StartsWith("c2s_award {\"tp\":2"));
	}
}
