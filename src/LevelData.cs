// The game's level store (GameDataManager.levelData): the level the player is in, its monster kills, and leaving it.
using System;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using Mogo.RPC;

public class LevelData
{
	public s2c_enter_lvl_res _cur_level;
	public uint current_diff;
	public Dictionary<uint, int> killedMonsters = new Dictionary<uint, int>();
	Action outLevelAction;

	public void onEnterLvl(s2c_enter_lvl_res res)
	{
		_cur_level = res;
		current_diff = res.diff_lvl;
		killedMonsters.Clear();
	}

	public bool in_level { get { return _cur_level != null; } }
	public int current_lvl { get { return _cur_level == null ? 0 : (int)_cur_level.ltpid; } }

	// Asks to enter a level (a script dungeon) of this difficulty.
	public void enter_scritp(uint ltpid, uint sid, uint diff) { NetworkManager.ClientHandle.Send(new c2s_enter_lvl { ltpid = ltpid, sid = sid, diff_lvl = diff }); }

	public s2c_enter_lvl_res get_curr_lvl_info() { return _cur_level; }

	// Level instances the player has open (llid), by level; entries left and buyable come from the entry-count store.
	readonly Dictionary<uint, Torlevo.Unity.msg_lvls> openLvls = new Dictionary<uint, Torlevo.Unity.msg_lvls>();
	public void onCreateLvl(s2c_create_lvl_res res) { openLvls[res.ltpid] = new Torlevo.Unity.msg_lvls { llid = res.llid, diff_lvl = res.diff_lvl }; }
	public Torlevo.Unity.msg_lvls get_lvl_llid(uint ltpid) { Torlevo.Unity.msg_lvls l; return openLvls.TryGetValue(ltpid, out l) ? l : null; }
	public int get_lvl_residue_cnt(uint ltpid) { return GameDataManager.playerEnterData.GetLevelCntInfo(ltpid, (int)LevelManager.Difficulty.NORMAL)["free_cnt"]; }
	public int GetCanBuyCnt(uint ltpid) { return GameDataManager.playerEnterData.GetLevelCntInfo(ltpid, (int)LevelManager.Difficulty.NORMAL)["buy_cnt"]; }

	// Arena matching (cancel: stop searching), the cross-server boss level, and buying entries.
	public void check_in_arena(uint id, bool multi, bool cancel) { NetworkManager.ClientHandle.Send(new c2s_check_in_lvl { id = id, multi = multi, cancel = cancel }); }
	public void check_in_bs_boss(uint ltpid, int tp) { NetworkManager.ClientHandle.Send(new c2s_check_in_bs_boss { ltpid = ltpid, tp = tp }); }
	public void buy_lvl_cnt(uint ltpid, int cnt) { NetworkManager.ClientHandle.Send(new c2s_buy_lvl_cnt { ltpid = ltpid, cnt = cnt }); }
	public int BuyCnt(uint ltpid) { msg_lvlshare s = GetLvlShareByTp(ltpid); return s == null ? 0 : (int)s.buycnt; }

	readonly Dictionary<uint, msg_lvlshare> shares = new Dictionary<uint, msg_lvlshare>();
	public void onLvlShare(s2c_lvlshare res) { foreach (msg_lvlshare s in res.shares) shares[s.tp] = s; }
	public msg_lvlshare GetLvlShareByTp(uint tp) { msg_lvlshare s; return shares.TryGetValue(tp, out s) ? s : null; }

	// Cross-server bosses' news by monster ({"dmglist": [{"name"}], "klname"}); ask: request it from the server.
	readonly Dictionary<uint, Variant> bsBoss = new Dictionary<uint, Variant>();
	public void onBsBoss(s2c_bsserver_msg_res res)
	{
		bsBoss[res.monid] = APP.createGroup("dmglist", res.dmglist ?? new List<msg_dmg>(), "klname", res.klname);
		GUIManager.crossServiceHall.RefreshKillBoos(res);
	}
	public Variant GetBSBossInfo(uint mid, bool ask)
	{
		if (ask) NetworkManager.ClientHandle.Send(new c2s_bsboss_info { mid = mid });
		Variant v;
		return bsBoss.TryGetValue(mid, out v) ? v : null;
	}

	public void enter_scritp(uint ltpid, int npcid, int diff, bool isOffline, int costtp, uint buy_enter_lvl, int rank, uint mapid)
	{
		NetworkManager.ClientHandle.Send(new c2s_enter_lvl { ltpid = ltpid, npcid = (uint)npcid, diff_lvl = (uint)diff, cost_tp = (uint)costtp, buy_enter_lvl = buy_enter_lvl, rank = rank, goto_map = mapid });
	}

	s2c_get_lvlmis_res lvlmis;
	// The story chapter and tower floor reached; an open cloak shop or copy map rereads it. Until the server has sent it, the first reader asks the server.
	bool lvlmisAsked;
	public void onLvlmis(s2c_get_lvlmis_res res) { lvlmis = res; CloakConvert cloak = PlayerManager.OpenPad<CloakConvert>(); if (cloak != null) cloak.RefreshPanel(); if (GUIManager.pad_CopyMap.IsShow()) GUIManager.pad_CopyMap.reflushPageData(0); }
	public s2c_get_lvlmis_res get_lvlmis_data()
	{
		if (lvlmis == null && !lvlmisAsked) { lvlmisAsked = true; NetworkManager.ClientHandle.Send(new c2s_get_lvlmis()); }
		return lvlmis;
	}

	public Variant get_curr_lvl_conf() { return _cur_level == null ? null : LoadConfigManager.svrLevelConfig.get_level_data(_cur_level.ltpid); }

	// A level whose config has "travel" runs the travel story.
	public bool in_travel_script() { Variant conf = get_curr_lvl_conf(); return conf != null && conf.ContainsKey("travel"); }

	public void LevelKillMonster(uint mid)
	{
		int n;
		killedMonsters.TryGetValue(mid, out n);
		killedMonsters[mid] = n + 1;
		if (!in_level) return;
		GUIManager.CopyGuidePanel.Point.GetComponent<PointGuide>().SetKillCnt(get_level_kilmon_count((uint)current_lvl).ToString());
		GUIManager.CopyGuidePanel.Practice.GetComponent<PracticeGuide>().levelKill();
	}

	// The in-level guides' server data: the faction battle's score board, the clan war's defending side, each level's collected count.
	public List<msg_pvipinfo_board> pvpBoard = new List<msg_pvipinfo_board>();
	public Variant citywarInfo = APP.createGroup("defside", 0);
	public Dictionary<uint, int> collectCnt = new Dictionary<uint, int>();

	public Variant GetCitywarInfo() { return citywarInfo; }

	public void onCollect(s2c_collect_itm_res res)
	{
		collectCnt[res.ltpid] = res.collect_cnt;
		GUIManager.CopyGuidePanel.Treasure.GetComponent<TreasureGuide>().OnCollectInlvl(APP.createGroup("ltpid", res.ltpid, "collect_cnt", res.collect_cnt));
	}

	public int get_level_kilmon_count(uint ltpid)
	{
		int n = 0;
		if (_cur_level != null && _cur_level.ltpid == ltpid) foreach (int c in killedMonsters.Values) n += c;
		return n;
	}

	// A level's rewards by difficulty: its config's {"items": {"diff": [{"tpid"}]}}.
	public Variant GetItems(int ltpid, int diff) { return LoadConfigManager.svrLevelConfig.get_level_data((uint)ltpid)?["items"]?[diff] ?? Variant.Parse("[]"); }

	public Variant GetLvlCollectCnt(uint ltpid)
	{
		int n;
		collectCnt.TryGetValue(ltpid, out n);
		return APP.createGroup("collect_cnt", n);
	}

	public void get_lvl_pvpinfo_pt() { NetworkManager.ClientHandle.Send(new c2s_lvl_pvpinfo_board()); }

	// The local player's 1-based place on the score board, or -1.
	public int Get_self_campPt_rankIdx()
	{
		int i = pvpBoard.FindIndex(r => r.cid == PlayerManager.characterInfo.cid);
		return i < 0 ? -1 : i + 1;
	}

	public int GetSelfPt()
	{
		msg_pvipinfo_board r = pvpBoard.Find(b => b.cid == PlayerManager.characterInfo.cid);
		return r == null ? 0 : (int)r.pt;
	}

	public void onShowGuide(s2c_enter_lvl_res res) { GUIManager.CopyGuidePanel.OnEnterLevel(res); }

	public void onLvlPvpinfoBoard(s2c_lvl_pvpinfo_board_res res)
	{
		pvpBoard = res.infos;
		GUIManager.CopyGuidePanel.Fight.GetComponent<FightGuide>().UpdateWarPtRank(res);
		GUIManager.CopyGuidePanel.Fight.GetComponent<FightGuide>().UpdateCampPt();
	}

	// A level refresh: its stages start the battle (or clan war) guide; its monsters update the clan war's bosses or the chests' respawns.
	public void onPlyMsg(s2c_ply_msg msg)
	{
		if (msg.tp != (int)C2S_PLY_MSG.REFRESH || _cur_level == null) return;
		CopyGuidePanel pad = GUIManager.CopyGuidePanel;
		if (msg.tmtrigs != null) pad._battleGuide.OnAddTrigger(msg.tmtrigs);
		if (msg.ply_cnt > 0) pad._battleGuide.personNum.text = msg.ply_cnt.ToString();
		if (msg.mons == null) return;
		if (msg.subtp == (uint)C2S_PLY_MSG_SUBVAL_REFRESH.CLTWAR_DATA) pad._clanWarGuide.UpdateLvlMonHp(msg.mons, false);
		else pad.Treasure.GetComponent<TreasureGuide>().UpdateMonsRespawnTm(msg.mons);
	}

	// A monster entered: a boss of the couple dungeon's sequence spawned, and the boss guides refresh their boss's state.
	public void onMonsterEnterZone(s2c_monster_enter_zone msg)
	{
		CopyGuidePanel pad = GUIManager.CopyGuidePanel;
		foreach (MonsterInfo m in msg.monsters) pad.Marry.GetComponent<MarryGuide>().flushBossSpawn(m.mid);
		pad.Point.GetComponent<PointGuide>()._onAddMon(msg);
		pad.Marry.GetComponent<MarryGuide>()._onAddMon(msg);
	}

	// The level ended: the result pad shows the win or loss with the level's rewards.
	public void onLvlFin(s2c_lvl_fin msg)
	{
		Variant conf = get_curr_lvl_conf();
		if (conf == null) return;
		GUIManager.CopyEndPanel.SetLeveTpid(current_lvl);
		GUIManager.CopyEndPanel.OnLevelFinish(conf, msg);
	}

	// Exp the role gains in a level (s2c_role_info "exp") reaches the guides that count it (boss point, practice, couple dungeon) and the result pad's experience-level total.
	long roleExp = -1;
	public void onRoleExp(s2c_role_info msg)
	{
		long exp = PlayerManager.characterInfo.exp;
		if (in_level && roleExp >= 0 && exp > roleExp)
		{
			int got = (int)(exp - roleExp);
			GUIManager.CopyGuidePanel.Point.GetComponent<PointGuide>()._updateGetEXP(got);
			GUIManager.CopyGuidePanel.Practice.GetComponent<PracticeGuide>()._updateGetEXP(got);
			GUIManager.CopyGuidePanel.Marry.GetComponent<MarryGuide>()._updateGetEXP(got);
			GUIManager.CopyEndPanel._updateGetEXP(got);
		}
		roleExp = exp;
	}

	public void SetOutLevelAction(Action act) { outLevelAction = act; }

	// Leaves the level: asks the server, forgets the level, closes its guide and result pads and runs the action set for leaving it.
	public void OutLevel()
	{
		NetworkManager.ClientHandle.Send(new c2s_leave_lvl());
		_cur_level = null;
		GUIManager.CopyGuidePanel.ShowPad(false);
		GUIManager.CopyEndPanel.ShowPad(false);
		GameManager.Cutscenemgr.Stop();
		GUIManager.TutorialPanel.EndClock();
		GUIManager.TutorialPanel.ResetCutScenePad();
		Action act = outLevelAction;
		outLevelAction = null;
		if (act != null) act();
	}
}
