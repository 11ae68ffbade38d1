// The game's timed-event store behind GameDataManager.newActivityData: asks the server for event info and claims, and turns ActivityData's state into the pads' rows.
using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using Welrovo.Game;

public class NewActivityData
{
	public string TYPE_RANKACT = ActivityData.TYPE_RANKACT;
	public string TYPE_YBACT = ActivityData.TYPE_YBACT;
	public string TYPE_SHOPPING = ActivityData.TYPE_SHOPPING;

	/// <summary>
	/// Answers are stored by their awdacts id: shopping answers go to shopActs and all others to
	/// awdActs. A later answer for the same id replaces the earlier one, and nothing is ever
	/// removed.
	/// </summary>
	readonly Dictionary<uint, awdacts> awdActs = new Dictionary<uint, awdacts>(), shopActs = new Dictionary<uint, awdacts>();

	static void Send(ract_type tp, uint ractid, uint awdid = 0, uint idx = 0)
	{
		// awdid and idx default to 0, so the info requests below carry only the request type and
		// the event id.
		NetworkManager.ClientHandle.Send(new c2s_get_ract { tp = (int)tp, ractid = ractid, awdid = awdid, idx = idx });
	}

	public void flush_normal_act(uint actid) { Send(ract_type.ract_type_awds_get_info, actid); }
	/// <summary>
	/// Claims for the event that is selected on the pad, with awdid and idx left at 0.
	/// </summary>
	public void get_normal_act_awds() { Send(ract_type.ract_type_awds_get_awd, (uint)GameDataManager.lguiNewKfActivityData._curSelectActId); }
	public void get_normal_act_awds(uint actid, uint awdid, uint index) { Send(ract_type.ract_type_awds_get_awd, actid, awdid, index); }
	public void _getRankAwd(first_mode m) { Send(ract_type.ract_type_rank_get_awd, m.actid, m.awdid); }
	public void _getRankAwdyb(first_mode m) { Send(ract_type.ract_type_ybract_get_awd, m.actid, m.awdid); }
	/// <summary>
	/// These info requests pass a fixed event id: 0 here and in the next two, and 1 for shopping.
	/// </summary>
	public void GetAct1Data() { Send(ract_type.ract_type_awds_get_info, 0); }
	public void GetKfactData() { Send(ract_type.ract_type_rank_get_info, 0); }
	public void GetHfactData() { Send(ract_type.ract_type_ybract_get_info, 0); }
	public void GetShopingActData() { Send(ract_type.ract_type_shopping_get_info, 1); }

	// After ActivityData has taken the answer: keep the claim info and refresh the selected tab.
	public void GetActivityRes(s2c_get_ract_res msg)
	{
		ract_type tp = (ract_type)msg.tp;
		// The stored entry is picked by the answer's type, so a shopping answer never overwrites a
		// claim entry.
		foreach (awdacts a in msg.awdacts) (tp == ract_type.ract_type_shopping_get_info ? shopActs : awdActs)[a.id] = a;
		// A shopping answer refreshes the pad only while selected mode 9 is shown.
		if (tp == ract_type.ract_type_shopping_get_info && GameDataManager.lguiNewKfActivityData._curSelectActMode == 9) GameDataManager.lguiNewKfActivityData.RefreshActivityInfo();
		if (tp == ract_type.ract_type_awds_get_info || tp == ract_type.ract_type_awds_get_awd)
			GameDataManager.lguiNewKfActivityData.OnGetAwdInfo();
		else if (tp == ract_type.ract_type_rank_get_info || tp == ract_type.ract_type_rank_get_awd || tp == ract_type.ract_type_ybract_get_info || tp == ract_type.ract_type_ybract_get_awd)
			GameDataManager.lguiNewKfActivityData.RefreshActivityInfo();
		// The red dots are recounted after every answer, whatever its type.
		SetDayTips();
	}

	// Kill counts reach the Monster Hunt rows when they are on screen.
	public void RecKillMon(s2c_ply_msg msg)
	{
		LGUINewKfActivityData kf = GameDataManager.lguiNewKfActivityData;
		// Refreshes only when the message has kill entries, selected mode 1 is shown and the pad
		// is active. The act argument is passed as null.
		if (msg.awdact_killmon.Count > 0 && kf._curSelectActMode == 1 && GUIManager.NewServerActive.gameObject.activeInHierarchy) _refershFirMode(null, kf._curSelectActType, kf._curSelectActId);
	}

	// The day tabs' red dots: claimable rows of each new-server event, in the tabs' order.
	void SetDayTips()
	{
		List<kf_info> tabs = GameDataManager.lguiNewKfActivityData.activityConfArr;
		for (int i = 0; tabs != null && i < tabs.Count; i++)
		{
			// Rank and yb tabs take finAwdState from their stored info, and other tabs take Rows.
			// With no info yet, the null-conditional gives null.
			List<first_mode> rows = tabs[i].type == TYPE_RANKACT ? GetRankInfo(tabs[i].id)?.finAwdState : tabs[i].type == TYPE_YBACT ? GetYbRankInfo(tabs[i].id)?.finAwdState : Rows(tabs[i].type, tabs[i].id);
			// A dot counts rows that are claimable and not yet claimed. For example, three rows
			// with two claimable, one of them claimed, give 1; null rows give 0.
			GUIManager.NewServerActive.SetSevenDayTips(i, rows == null ? 0 : rows.FindAll(m => m.isCanGet && !m.selfgot).Count);
		}
		GUIManager.NewServerActive.SetRedTips();
	}

	public awdacts GetAwdActInfo(uint actid)
	{
		awdacts a;
		return awdActs.TryGetValue(actid, out a) ? a : null;
	}

	// One row per configured target of the event, from ActivityData's states; null before the server sent the event.
	List<first_mode> Rows(string type, int id)
	{
		Variant conf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(type, id);
		// Rows waits for this class's own server answer for the id, even though the states are
		// read from ActivityData.
		if (conf == null || !awdActs.ContainsKey((uint)id)) return null;
		re_obj_class re = GameDataManager.activityData.GetAwdActInfo(id);
		List<first_mode> rows = new List<first_mode>();
		foreach (Variant t in conf["target"]._arr)
		{
			// A target with no state in tarFinStates becomes a new row that has only its tid set.
			first_mode m = re != null && re.tarFinStates.ContainsKey(t["tid"]._uint) ? re.tarFinStates[t["tid"]._uint] : new first_mode { tid = t["tid"]._uint };
			m.actid = (uint)id;
			m.type = type;
			m.canGet = m.isCanGet;
			// selfgot stays false when any link from re down to a tar entry with a matching tid is
			// missing.
			tar got = re == null || re.actinfo == null || re.actinfo.tar == null ? null : re.actinfo.tar.Find(x => x.tid == m.tid);
			m.selfgot = got != null && got.selfgot;
			if (got != null) m.left_cnt_str = got.leftcnt.ToString();
			// Kill targets: killed of needed, from the kills left the server tracks (tarinfo cnt).
			tar kill = t.ContainsKey("killmon") && re != null && re.tarinfo != null ? re.tarinfo.tar.Find(x => x.tid == m.tid) : null;
			// Only the first killmon entry is used. For example, a needed cnt of 50 with 20 kills
			// left gives "30/50".
			if (kill != null) m.mon_cnt_str = (t["killmon"][0]["cnt"]._int - (int)kill.cnt) + "/" + t["killmon"][0]["cnt"]._int;
			rows.Add(m);
		}
		return rows;
	}

	public void _refershFirMode(awdacts act, string type, int id)
	{
		List<first_mode> rows = Rows(type, id);
		// Does nothing when Rows is null, so the pad keeps its old rows.
		if (rows != null) GameDataManager.lguiNewKfActivityData.refreshFirModeInfo(rows);
	}

	// Single-claim events: the first claimable row (state 1), else the last claimed one (state 2).
	public void _refreshSecMode(awdacts act, string type, int id)
	{
		List<first_mode> rows = Rows(type, id);
		if (rows == null) return;
		// Row is 1-based and stays 0 when no row matches. For rows [claimed, claimed, claimable],
		// the loop sets state 2 row 1, then state 2 row 2, then state 1 row 3 and stops.
		int state = 0, row = 0;
		for (int i = 0; i < rows.Count; i++)
		{
			if (rows[i].selfgot) { state = 2; row = i + 1; }
			else if (rows[i].canGet) { state = 1; row = i + 1; break; }
		}
		GameDataManager.lguiNewKfActivityData.SetGetBtnEnable(state, row);
	}

	// Consecutive events id, id+1, ... (one per day or step): 0 not reached, 1 claimable, 2 claimed.
	public List<int> GetContinueLoginData(int id)
	{
		// Only the starting id must have an answer. A later id with no answer gets state 0 from
		// its null Rows.
		if (!awdActs.ContainsKey((uint)id)) return null;
		List<int> states = new List<int>();
		// Walks ids upward until the config lookup returns null. For example, with configs for 10,
		// 11 and 12 and a start of 10, there are three states.
		for (int i = id; LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(ActivityData.TYPE_AWDACT, i) != null; i++)
		{
			List<first_mode> rows = Rows(ActivityData.TYPE_AWDACT, i);
			first_mode m = rows == null || rows.Count == 0 ? null : rows[0];
			states.Add(m == null ? 0 : m.selfgot ? 2 : m.canGet ? 1 : 0);
		}
		return states;
	}

	public third_mode GetRankInfo(int id)
	{
		s2c_get_ract_res r;
		if (!GameDataManager.activityData._rankActInfo.TryGetValue((uint)id, out r)) return null;
		// A missing top becomes an empty list. act_over is computed from the event's rank config.
		return new third_mode { tp = (uint)r.tp, ractid = r.ractid, rnkv = r.rnkv, self_idx = r.self_idx, fget = r.fget, finAwdState = r.finAwdState, encAwdState = r.encAwdState, top = r.top ?? new List<top>(), act_over = IsActOver(LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(TYPE_RANKACT, id)) };
	}

	public ybract GetYbRankInfo(int id)
	{
		ybract y;
		return GameDataManager.activityData._ybActInfo.TryGetValue((uint)id, out y) ? y : null;
	}

	public bool IsActOver(Variant conf)
	{
		Variant tm = GameDataManager.activityData.set_time_str(conf);
		// Counts as over only when the time info has act_over and the server time has reached it.
		return tm != null && tm.ContainsKey("act_over") && NetSocket.Connection.cur_server_tm >= long.Parse(tm["act_over"]._str);
	}

	public bool IsActStart(Variant conf)
	{
		Variant tm = GameDataManager.activityData.set_time_str(conf);
		// Unlike IsActOver, this defaults to true when there is no time info or no act_start.
		return tm == null || !tm.ContainsKey("act_start") || NetSocket.Connection.cur_server_tm >= long.Parse(tm["act_start"]._str);
	}

	public Variant getOpenKFActCliConf() { return LoadConfigManager.svrGeneralConfig.GetOpenKFActCliConf(); }

	// A gift box of a shopping event (box idx + 1 in the server's list): 1 to buy (also before the shopping info), 0 bought.
	public int getBuyBtnState(uint idx, uint actid)
	{
		awdacts a;
		// With no shopping answer for actid yet, the box shows as buyable.
		if (!shopActs.TryGetValue(actid, out a)) return 1;
		// Box idx maps to tid idx + 1, so idx 0 matches tid 1.
		tar box = a.tar == null ? null : a.tar.Find(t => t.tid == idx + 1);
		return box != null && box.selfgot ? 0 : 1;
	}

	public int getCurBuyTpid(int idx, uint actid)
	{
		Variant conf = LoadConfigManager.svrGeneralConfig.GetShoppingActConf(actid);
		if (conf == null) return 0;
		List<int> keys = conf["item"].IntKeys;
		keys.Sort();
		// The keys are sorted ascending and idx picks among them. For example, keys 5, 2 and 8
		// sort to 2, 5, 8, so idx 1 reads item 5's tpid; an idx out of range gives 0.
		return idx < keys.Count ? conf["item"][keys[idx]]["tpid"]._int : 0;
	}
}
