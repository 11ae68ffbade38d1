/*
 * Keeps client-side state for server-pushed reward activities and sends and receives the online
 * arena ladder messages. GetActivityRes sends each s2c_get_ract_res, by its type, into one of
 * three stores: award activities (_awdActInfo), rank activities (_rankActInfo) and yb rank
 * activities (_ybActInfo). Each entry's rewards are recomputed into first_mode lists of isFin and
 * isCanGet flags, checked against the server activity config. The same handler records the opening
 * and combined-server base times once each, cut back to midnight. Those times start one-time data
 * requests on newActivityData and anchor the time windows built by set_time_str. The arena methods
 * build c2s_olarena_ladder requests and pass server replies to GUI panels.
 */
using System.Collections.Generic;
using System;

using Cross;
using NetSocket.Request;

public class ActivityData
{
	/// <summary>
	/// Type keys for the config lookups; within this class only TYPE_AWDACT, TYPE_RANKACT and
	/// TYPE_YBACT are passed to GetActConfByType or GetActConfByTypeId.
	/// </summary>
	public const string TYPE_AWDACT = "awdact";
	public const string TYPE_RANKACT = "rankact";
	public const string TYPE_YBACT = "ybract";
	public const string TYPE_YBCSACT = "csract";	// 元宝消耗
	public const string TYPE_FESTACT = "festact";
	public const string TYPE_CARDDAY = "card_DAYGET";	//领卡
	public const string TYPE_CARDCUM = "card_CUMGET";	//领卡
	public const string TYPE_SHOPPING = "shoppingact";

	/// <summary>
	/// Keyed by config activity id and rebuilt whole by initAwdActData; it is null until the first
	/// award-info response, which RecKillMonData checks for.
	/// </summary>
	private Dictionary<int, re_obj_class> _awdActInfo;
    /// <summary>
    /// One-time latches that stop UpdateFirstActTm and UpdateCombActTm from repeating their
    /// newActivityData requests.
    /// </summary>
    protected bool _isHaveGetCombActTm;  //获取到合服活动时间
    protected bool _isHaveGetComFirstTm; //获取到普通开服活动时间
    protected bool _isHaveGetFirstTm;    //获取到开服活动时间
	
	/// <summary>
	/// Holds the response message itself per ractid, with finAwdState and encAwdState filled in by
	/// recRankAct.
	/// </summary>
	public Dictionary<uint, s2c_get_ract_res> _rankActInfo = new Dictionary<uint, s2c_get_ract_res> ();		// id
	public Dictionary<uint, ybract> _ybActInfo = new Dictionary<uint, ybract>();		// id

	/// <summary>
	/// Starts at -1; set_time_str multiplies these by 1000, so once set they hold midnight of the
	/// base day in seconds.
	/// </summary>
	private long _firstracttmt = -1;
    private long _combracttm = -1;

	/// <summary>
	/// Holds the log list from the most recent ManageChallengeLogs call.
	/// </summary>
	private List<msg_olarena_logs> _mangerArray = new List<msg_olarena_logs>();

	/// <summary>
	/// Sets the success panel's needshow before dispatch when the message reports a claim (selfgot,
	/// or fget equal to 1). Base-time capture and the forwarding below run for every message,
	/// including the types whose cases do nothing.
	/// </summary>
	public void GetActivityRes(s2c_get_ract_res msgData)
	{
		if(msgData.selfgot || msgData.fget == 1)
		{
			GUIManager.GetItmSuccessPanel.needshow = true;
		}
		switch((ract_type) msgData.tp)
		{
			case ract_type.ract_type_rank_get_info:
				recRankAct(msgData);
				GUIManager.GetItmSuccessPanel._setItems(GameDataManager.lguiNewKfActivityData.GetItemStr());
				break;
			
			case ract_type.ract_type_rank_get_awd:
				recRankActGetAwd(msgData);
				GUIManager.GetItmSuccessPanel._setItems(GameDataManager.lguiNewKfActivityData.GetItemStr());
				break;
			
			case ract_type.ract_type_awds_get_info:
				initAwdActData(msgData);
				GUIManager.GetItmSuccessPanel._setItems(GameDataManager.lguiNewKfActivityData.GetItemStr());
				break;
			
			case ract_type.ract_type_awds_get_awd:
				recActAwdData(msgData);
				GUIManager.GetItmSuccessPanel._setItems(GameDataManager.lguiNewKfActivityData.GetItemStr());
				break;
			
			case ract_type.ract_type_ybract_get_info:
				recYbRankInfo(msgData);
				GUIManager.GetItmSuccessPanel._setItems(GameDataManager.lguiNewKfActivityData.GetItemStr());
				break;
			case ract_type.ract_type_ybract_get_awd:
				recYbRankGetAwd(msgData);
				GUIManager.GetItmSuccessPanel._setItems(GameDataManager.lguiNewKfActivityData.GetItemStr());
				break;

			case ract_type.ract_type_yb_admire:
				break;

			case ract_type.ract_type_snp_league_bes_comb:
				break;

			case ract_type.ract_type_snp_rank:
				break;

			case ract_type.ract_type_consume_yb:
				break;

			case ract_type.ract_type_consume_yb_cs:
				break;
		}

		// The < 0 test lets only the first message with a time above -9999999 set each base time;
		// UpdateFirstActTm runs before UpdateCombActTm, and their latch checks depend on that
		// order.
		if(_firstracttmt < 0 && msgData.firstracttm > -9999999)
		{
			UpdateFirstActTm(msgData);
		}
        if (_combracttm < 0 && msgData.combracttm > -9999999)
		{
            UpdateCombActTm(msgData);
		}
		// Every response also goes to newActivityData, whatever its type.
		GameDataManager.newActivityData.GetActivityRes (msgData);
	}

	// - 初始化Awd活动数据
	protected void initAwdActData(s2c_get_ract_res data)
	{
		// A fresh dictionary drops activities that are gone from config. Every configured award
		// activity gets an entry even when the server sent nothing for it, and then its actinfo
		// and tarinfo are null.
		_awdActInfo = new Dictionary<int, re_obj_class>();
		Variant awdconf = LoadConfigManager.svrGeneralConfig.GetActConfByType(ActivityData.TYPE_AWDACT);
		foreach(Variant ractconf in awdconf._intDct)
		{
			// awdacts carries claim state (leftcnt, selfgot) read by formatAwdActData; target_acts
			// carries progress (cnt) read by isTarFIn.
			awdacts awdTinfo = getTarsInfoBuyId(ractconf["id"]._uint, data.awdacts);
			awdacts tarinfo = getTarsInfoBuyId(ractconf["id"]._uint, data.target_acts);
			_awdActInfo[ractconf["id"]._int] = formatAwdActData(ractconf, awdTinfo, tarinfo);
		}
	}

	public void RecKillMonData(s2c_ply_msg msg)
	{
		// Maps monid to cnt; if a monid repeats, the later count wins.
		Dictionary<uint, uint> udata = new Dictionary<uint, uint>();
		for(int i = 0; i < msg.awdact_killmon.Count; ++i)
		{
			km dd = msg.awdact_killmon[i];
			udata[dd.monid] = dd.cnt;
		}
		if(null != _awdActInfo)
		{
			// Overwrites cnt on matching tarinfo targets in place; tarFinStates is not recomputed
			// here, because those flags come only from formatAwdActData through initAwdActData.
			foreach(re_obj_class redata in _awdActInfo.Values)
			{
				if(null != redata.tarinfo)
				{
					for(int i = 0; i < redata.tarinfo.tar.Count; ++i)
					{
						if (udata.ContainsKey(redata.tarinfo.tar[i].monid))
						{
							redata.tarinfo.tar[i].cnt = udata[redata.tarinfo.tar[i].monid];
						}
					}
				}
			}
		}
	}

	protected void recActAwdData(s2c_get_ract_res msgData)
	{
		// Applies one claim result to the target with the message's tid; unknown activity ids are
		// ignored.
		re_obj_class actfor = GetAwdActInfo((int)msgData.ractid);
		if(null == actfor)
		{
			return;
		}
		if(null != actfor && null == actfor.actinfo)
		{
			actfor.actinfo = new awdacts();
		}
		if(null != actfor.actinfo.tar)
		{
			for(int i = 0; i < actfor.actinfo.tar.Count; ++i)
			{
				tar cctar = actfor.actinfo.tar[i];
				if(cctar.tid == msgData.tid)
				{
					// leftcnt is overwritten only while still positive, so a count already at or
					// below zero keeps its value; a tid missing from an existing list changes
					// nothing.
					if(cctar.leftcnt > 0)
					{
						cctar.leftcnt = msgData.leftcnt; 
					}
					cctar.selfgot = msgData.selfgot;
					break;
				}
			}
		}
		else
		{
			// With no target list yet, a one-element list is built from the message.
			List<tar> tars = new List<tar>();
			tar ctar = new tar();
			ctar.tid = msgData.tid;
			ctar.leftcnt = msgData.leftcnt;
			ctar.selfgot = msgData.selfgot;
			tars.Add(ctar);
			actfor.actinfo.tar = tars;
		}
	}

	public re_obj_class GetAwdActInfo(int actid)
	{
		// Returns null for ids not in the config-built dictionary.
		if(_awdActInfo.ContainsKey(actid))
		{
			return _awdActInfo[actid];
		}
		return null;
	}

	// - 判断进度是否完成
	protected bool isTarFIn(Variant tarconf, tar tarinfo)
	{
		Variant extchk = null;
		if(tarconf.ContainsKey("attchk") && tarconf["attchk"].isArr)
		{
			extchk = tarconf["attchk"];
		}
		// The attribute check gives the starting result; extchk stays null when attchk is absent
		// or not an array. Each later check can only clear the result.
		bool isFin = checks.is_attchk(extchk, PlayerManager.characterInfo);

		// Kill-monster targets finish only when a progress entry exists and its cnt is not above
		// zero.
		if(tarconf.ContainsKey("killmon"))
		{
			if(null == tarinfo || tarinfo.cnt > 0)
			{
				isFin = false;
			}
		}

		if(tarconf.ContainsKey("slvl_chk"))
		{
			bool slvlChk = false;
			s2c_get_lvlmis_res data = GameDataManager.levelData.get_lvlmis_data();
			if (data != null)
			{
				var chapter = data.chapter;
				var idx = data.idx;

				// Chapter 0 is treated as chapter 1, and idx is advanced when is_enter is set.
				// With config chapter 2 idx 3, a player at chapter 2 idx 2 with is_enter passes
				// (idx becomes 3), chapter 3 passes at any idx, and missing level data fails.
				if (chapter == 0)
				{
					chapter = 1;	
				}
				if (data.is_enter == true)
				{
					idx++;
				}
				
				if (chapter > tarconf["slvl_chk"][0]["chapter"]._int)
				{
					slvlChk = true;
				}
				else if (chapter == tarconf["slvl_chk"][0]["chapter"]._int && idx >= tarconf["slvl_chk"][0]["idx"]._int)
				{
					slvlChk = true;
				}
			}

			if (slvlChk == false)
			{
				isFin = false;
			}
		}

        // These two checks return at once on failure; nothing after them sets the result true, so
        // the early return gives the same answer as falling through.
        if (tarconf.ContainsKey("noblv_chk"))
        {
            if (PlayerManager.characterInfo.noblv < tarconf["noblv_chk"][0]["lvl"]._uint)
            {
                isFin = false;
                return isFin;
            }
        }

		if (tarconf.ContainsKey("pet_breeder_chk"))
		{
			if (PlayerManager.characterInfo.pet_breeder_lvl < tarconf["pet_breeder_chk"][0]["lvl"]._uint)
			{
				isFin = false;
				return isFin;
			}
		}

		return isFin;
	}

	// - 根据tid获取进度信息
	protected tar getTarInfoBuyTid(uint tid, awdacts tids)
	{
		// Returns the first target with a matching tid, or null when the container or its list is
		// null.
		if(null == tids || null == tids.tar)
		{
			return null;
		}

		for (int i = 0; i < tids.tar.Count; i++)
		{
			tar curTarInfo = tids.tar[i];
			if(curTarInfo.tid == tid)
			{
				return curTarInfo;
			}
		}
		return null;
	}

	//排行 更新
	protected void recRankAct(s2c_get_ract_res msgData)
	{
		if(_rankActInfo.ContainsKey(msgData.ractid))
		{
			// The stored message is then updated in place; finAwdState must be computed first
			// because getEncourageAwdState reads it.
			_rankActInfo[msgData.ractid] = msgData;
		}
		else
		{
			_rankActInfo.Add(msgData.ractid, msgData);
		}
		_rankActInfo[msgData.ractid].finAwdState = getFinAwdState(msgData.ractid, msgData.self_idx, msgData.fget);
		_rankActInfo[msgData.ractid].encAwdState = getEncourageAwdState(msgData.ractid, _rankActInfo[msgData.ractid].finAwdState, msgData.rnkv, msgData.fget);
	}

	//排行 领取奖励
	protected void recRankActGetAwd(s2c_get_ract_res msg)
	{
		// Replies for a ractid with no stored info are ignored; otherwise fget is copied onto the
		// stored message and every flag is recomputed through recRankAct.
		if(_rankActInfo.ContainsKey(msg.ractid))
		{
			_rankActInfo[msg.ractid].fget = msg.fget;
			recRankAct(_rankActInfo[msg.ractid]);
		}
	}

	protected List<first_mode> getFinAwdState(uint ractid, uint self_idx, int fget = -9999999)
	{
		// Returning null for ractid 0 is safe only because getEncourageAwdState also returns on
		// ractid 0 before it walks awdFinState.
		if(ractid == 0)
		{
			return null;
		}
		
		List<first_mode> finAwdState = new List<first_mode>();
		Variant cActConf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(ActivityData.TYPE_RANKACT, (int)ractid);
		bool isOver = GameDataManager.newActivityData.IsActOver(cActConf);
		first_mode cfMode = null;
		if(cActConf.ContainsKey("finawds"))
		{
			for(int i = 0; i < cActConf["finawds"]._arr.Count; ++i)
			{
				Variant awdConf = cActConf["finawds"]._arr[i];
				cfMode = new first_mode();
				cfMode.rnk = awdConf["rnk"]._uint;
				// The rank range is inclusive: rnk_begin 1, rnk_end 3 and self_idx 2 give isFin
				// true. Entries without rnk_begin never finish.
				cfMode.isFin = awdConf.ContainsKey("rnk_begin") && self_idx >= awdConf["rnk_begin"]._uint && self_idx <= awdConf["rnk_end"]._uint;
				cfMode.isCanGet = cfMode.isFin;

				if (fget > -9999999 && fget == 1)
				{
					cfMode.isCanGet = false;
				}

				// Both flags stay false while IsActOver reports false, so rank rewards show as
				// done only once the activity is over.
				if (isOver == false)
				{
					cfMode.isCanGet = false;
					cfMode.isFin = false;
				}
				finAwdState.Add(cfMode);
			}
		}
		return finAwdState;
	}

	protected List<first_mode> getEncourageAwdState(uint ractid, List<first_mode> awdFinState, uint rnkv = 0, int fget = -9999999)
	{
		if(ractid == 0)
		{
			return null;
		}

		Variant cActConf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(ActivityData.TYPE_RANKACT, (int)ractid);
		bool isOver = GameDataManager.newActivityData.IsActOver(cActConf);
		// Any finished rank reward turns off every encouragement reward.
		bool existFin = false;
		for(int i = 0; i < awdFinState.Count; ++i)
		{
			first_mode ctmode = awdFinState[i];
			if(ctmode.isFin)
			{
				existFin = true;
			}
		}
		List<first_mode> encAwdState = new List<first_mode>();
		first_mode cfMode = null;
		if(cActConf.ContainsKey("encourage_awd"))
		{
			for(int i = 0; i < cActConf["encourage_awd"]._arr.Count; ++i)
			{
				Variant awdConf = cActConf["encourage_awd"]._arr[i];
				cfMode = new first_mode();
				cfMode.isFin = true;
				cfMode.isCanGet = true;
				cfMode.rnk = awdConf["rnkv"]._uint;
				// Parsed as (attchk present and failing) or rnkv below the entry's threshold; the
				// threshold is also stored as rnk.
				if(awdConf.ContainsKey("attchk") && !PlayerManager.chks.attchk(PlayerManager.characterInfo, awdConf["attchk"][0]) 
				||rnkv < awdConf["rnkv"]._uint)
				{
					cfMode.isFin = false;
				}
				if(existFin)
				{
					cfMode.isFin = false;
				}

				cfMode.isCanGet = cfMode.isFin;
				if (fget == 1)
				{
					cfMode.isCanGet = false;
				}

				if (isOver == false)
				{
					cfMode.isCanGet = false;
					cfMode.isFin = false;
				}

				encAwdState.Add(cfMode);
			}
			// Sorted by rnk, highest first. Once a claimable entry is seen, entries with a smaller
			// rnk are cleared, so only the highest tier reached stays claimable. Example:
			// thresholds 100, 50, 10 with rnkv 60 leave 100 unfinished, 50 claimable and 10
			// cleared; equal rnk values are not cleared.
			encAwdState.Sort(delegate(first_mode a, first_mode b){ return - a.rnk.CompareTo(b.rnk); });
			int rnkv1 = -1;
			for(int i = 0; i < encAwdState.Count; ++i)
			{
				if(encAwdState[i].rnk < rnkv1)
				{
					encAwdState[i].isFin = false;
					encAwdState[i].isCanGet = false;
				}
				if(encAwdState[i].isCanGet)
				{
					rnkv1 = (int)encAwdState[i].rnk;
				}
			}
		}

		return encAwdState;
	}




	//元宝 更新 
	protected void recYbRankInfo(s2c_get_ract_res msg)
	{
		// The ybract is stored, then stamped with the response's ractid, which the config lookups
		// below read.
		_ybActInfo[msg.ractid] = msg.ybract;
		_ybActInfo[msg.ractid].ractid = msg.ractid;
		// gotawd goes through the yb variant here, as it does on the claim path below.
		_ybActInfo[msg.ractid].finAwdState = getYbFinAwdState(_ybActInfo[msg.ractid].ractid, _ybActInfo[msg.ractid].self_idx, _ybActInfo[msg.ractid].gotawd);
		_ybActInfo[msg.ractid].encAwdState = getYbEncourageAwdState(_ybActInfo[msg.ractid], _ybActInfo[msg.ractid].finAwdState);
	}

	//元宝 领取奖励
	protected void recYbRankGetAwd(s2c_get_ract_res msg)
	{
		// Claim replies for activities with no stored info are ignored; gotawd is updated and both
		// lists are rebuilt.
		if(_ybActInfo.ContainsKey(msg.ractid))
		{
			_ybActInfo[msg.ractid].gotawd = msg.gotawd;
			_ybActInfo[msg.ractid].finAwdState = getYbFinAwdState(_ybActInfo[msg.ractid].ractid, _ybActInfo[msg.ractid].self_idx, _ybActInfo[msg.ractid].gotawd);
			_ybActInfo[msg.ractid].encAwdState = getYbEncourageAwdState(_ybActInfo[msg.ractid], _ybActInfo[msg.ractid].finAwdState);
		}
	}

	protected List<first_mode> getYbFinAwdState(uint ractid, uint self_idx, bool gotawd)
	{
		if(ractid == 0)
		{
			return null;
		}
		
		List<first_mode> finAwdState = new List<first_mode>();
		Variant cActConf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(ActivityData.TYPE_YBACT, (int)ractid);
		bool isOver = GameDataManager.newActivityData.IsActOver(cActConf);
		if(cActConf.ContainsKey("finawds"))
		{
			for(int i = 0; i < cActConf["finawds"]._arr.Count; ++i)
			{
				Variant awdConf = cActConf["finawds"]._arr[i];
				first_mode cfMode = new first_mode();
				cfMode.rnk = awdConf["rnk"]._uint;
				cfMode.isFin = awdConf.ContainsKey("rnk_begin") && self_idx >= awdConf["rnk_begin"]._uint && self_idx <= awdConf["rnk_end"]._uint;
				cfMode.isCanGet = cfMode.isFin;
				// Here the claim flag is the bool gotawd instead of fget; the inclusive range and
				// IsActOver rules match getFinAwdState.
				if(gotawd)
				{
					cfMode.isCanGet = false;
				}

				if (isOver == false)
				{
					cfMode.isCanGet = false;
					cfMode.isFin = false;
				}
				finAwdState.Add(cfMode);
			}
		}
		return finAwdState;
	}

	protected List<first_mode> getYbEncourageAwdState(ybract data, List<first_mode> awdFinState, uint rnk = 0)
	{
		if(data == null)
		{
			return null;
		}
		
		Variant cActConf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(ActivityData.TYPE_YBACT, (int)data.ractid);
		bool isOver = GameDataManager.newActivityData.IsActOver(cActConf);
		
		// self_ybs keeps -9999999 unless the data holds a larger value, and is compared as a long
		// against each entry's rnkv threshold. Example: self_ybs 500 against rnkv 1000 leaves the
		// entry unfinished.
		int self_ybs = -9999999;
		if(data.self_ybs > -9999999)
		{
			self_ybs = data.self_ybs;
		}

		bool existFin = false;
		for(int i = 0; i < awdFinState.Count; ++i)
		{
			first_mode ctmode = awdFinState[i];
			if(ctmode.isFin)
			{
				existFin = true;
			}
		}
		List<first_mode> encAwdState = new List<first_mode>();
		if(cActConf.ContainsKey("encourage_awd"))
		{
			for(int i = 0; i < cActConf["encourage_awd"]._arr.Count; ++i)
			{
				Variant awdConf = cActConf["encourage_awd"]._arr[i];
				first_mode cfMode = new first_mode();
				cfMode.isFin = true;
				cfMode.isCanGet = true;
				// rnk comes from the parameter, not config; callers here pass none, so every entry
				// has rnk 0 and the pruning loop below clears nothing.
				cfMode.rnk = rnk;
				bool extchk = awdConf.ContainsKey("attchk");
				bool chkRes = true;
				if(extchk)
				{
					chkRes = !PlayerManager.chks.attchk(PlayerManager.characterInfo, awdConf["attchk"][0]);
				}
				if(extchk && chkRes == true || self_ybs < (long)awdConf["rnkv"]._uint)
				{
					cfMode.isFin = false;
				}
				if(existFin)
				{
					cfMode.isFin = false;
				}

				// No claim flag is applied to these entries; only existFin and IsActOver affect
				// isCanGet.
				cfMode.isCanGet = cfMode.isFin;

				if (isOver == false)
				{
					cfMode.isCanGet = false;
					cfMode.isFin = false;
				}
				encAwdState.Add(cfMode);
			}
			encAwdState.Sort(delegate(first_mode a, first_mode b){ return a.rnk.CompareTo(b.rnk); });
			int rnkv1 = -1;
			for(int i = 0; i < encAwdState.Count; ++i)
			{
				if(encAwdState[i].rnk < rnkv1)
				{
					encAwdState[i].isFin = false;
					encAwdState[i].isCanGet = false;
				}
				if(encAwdState[i].isCanGet)
				{
					rnkv1 = (int)encAwdState[i].rnk;
				}
			}
		}

		return encAwdState;
	}

	public long firstracttmt
	{
		get
		{
            return this._firstracttmt;
		}
	}

	public long combracttm
	{
		get
		{
			return this._combracttm;
		}
	}

	public void UpdateFirstActTm(s2c_get_ract_res data)
	{
		// The raw time is cut back to midnight of its day by the app timer before it is stored.
		_firstracttmt = data.firstracttm;
		DateTime cur = APP.Instance.timer.ConvertIntDateTime(_firstracttmt);
		int settm = APP.Instance.timer.createByYMDHMS(cur.Year, cur.Month, cur.Day, 0, 0, 0);
        _firstracttmt = settm;
		// Runs only once the combined time has been recorded with _isHaveGetCombActTm set and
		// _combracttm not positive; on the first message this is not yet the case, since
		// UpdateCombActTm runs after this method.
		if(false == _isHaveGetFirstTm && 
               _isHaveGetCombActTm == true &&
               _combracttm <= 0
		   )
		{
			GameDataManager.newActivityData.GetKfactData();	
            GameDataManager.newActivityData.GetShopingActData();
			_isHaveGetFirstTm = true;
		}
		// Runs on the first call whatever the combined-server state.
		if(false == _isHaveGetComFirstTm)
		{
			GameDataManager.newActivityData.GetAct1Data(); 
            GameDataManager.newActivityData.GetShopingActData();
            _isHaveGetComFirstTm = true;
		}
	}
	public void UpdateCombActTm(s2c_get_ract_res data)
	{
		// Midnight cut as in UpdateFirstActTm; the tests below read the cut value, not the raw
		// one.
		_combracttm = data.combracttm;
		DateTime cur = APP.Instance.timer.ConvertIntDateTime(_combracttm);
		int settm = APP.Instance.timer.createByYMDHMS(cur.Year, cur.Month, cur.Day, 0, 0, 0);
		_combracttm = settm;
		// A positive combined time requests both data sets once; otherwise the branch below
		// requests only GetKfactData.
		if(false == _isHaveGetCombActTm && _combracttm > 0)
		{
			GameDataManager.newActivityData.GetKfactData();	
			GameDataManager.newActivityData.GetHfactData();	
            _isHaveGetCombActTm = true;
		}
		// This sets _isHaveGetFirstTm, so this branch runs only once.
		if(false == _isHaveGetFirstTm && _combracttm <= 0)
		{
			GameDataManager.newActivityData.GetKfactData();	
			_isHaveGetFirstTm = true;
		}
	}

	public Variant set_time_str(Variant data)
	{
		if(data == null)
		{
			return null;
		}

		Variant ii = null;
		// Returns null when tmchk is absent; if tmchk has none of optm, cb_optm or tb, an empty
		// Variant is returned.
		if(data != null && data.ContainsKey("tmchk")){
			ii = new Variant();
			Variant t1 = new Variant();
			if(data["tmchk"].isArr)
			{
				t1 = data["tmchk"][0];
			}else{
				t1 = data["tmchk"];
			}

			if(t1.ContainsKey("optm")){
				//开服
				long sttm = this._firstracttmt * 1000;
				if(sttm < 0)
				{
					return null;
				}
				ii = APP.createGroup
				(
					new object[] {
						"act_over",(sttm + 86400000L * (t1["cltm"]._int + 1)).ToString(),
						"act_start",(sttm + 86400000L * t1["optm"]._int).ToString()
					}
				);
			}else if(t1.ContainsKey("cb_optm")){
				//合服
				long sttm = this._combracttm * 1000;
				if(sttm < 0)
				{
					return null;
				}
				ii = APP.createGroup
					(
						new object[] {
						"act_over",(sttm + 86400000L * (t1["cb_cltm"]._int + 1)).ToString(),
						"act_start",(sttm + 86400000L * t1["cb_optm"]._int).ToString()
					}
				);
			}else if(t1.ContainsKey("tb")){
				// - 新 活动时间转换方式
				long curTm = NetSocket.Connection.cur_server_tm;
				// tb windows are computed from the current server time; stm and etm come back in
				// ms and are divided by 1000 only to format the readable time string.
				Variant timeInfo = ConfigUtility.get_tmchk_time(curTm, t1, 0, 0);
				ii = APP.createGroup(
							new object[]{
						"act_over", timeInfo["etm"], 
						"act_start", timeInfo["stm"]
							}
					);
				string fomStr = SystemManager.database.GetLanguagePark("kfact_actname", "time_format");
				long stimeint = timeInfo["stm"]._int64 / 1000;
				long etimeint = timeInfo["etm"]._int64 / 1000;
				DateTime sdateTime = APP.Instance.timer.ConvertIntDateTime(stimeint);
				string sTimeStr = UIUtility.strGetFormatTime(sdateTime);
				DateTime eTime = APP.Instance.timer.ConvertIntDateTime(etimeint);
				string eTimeStr = UIUtility.strGetFormatTime(eTime);
				ii["time"] = new Variant();
				ii["time"] = DebugTrace.Printf(fomStr, new string[] { sTimeStr, eTimeStr });
			}
		}
		return ii;
	}


	protected awdacts getTarsInfoBuyId(uint actid, List<awdacts> tarinfos)
	{
		// Linear search; returns the first entry with the id, or null.
		for(int i = 0; i < tarinfos.Count; ++i)
		{
			awdacts tarinfo = tarinfos[i];
			if(tarinfo.id == actid)
			{
				return tarinfo;
			}
		}

		return null;
	}

	protected re_obj_class formatAwdActData(Variant act, awdacts actinfo, awdacts tarinfo)
	{
		re_obj_class redata = new re_obj_class();
		redata.actid = act["id"]._uint;
		redata.actinfo = actinfo;
		redata.tarinfo = tarinfo;
		// Keyed by tid, so duplicate tids in config keep the last target's state.
		redata.tarFinStates = new Dictionary<uint, first_mode>();

		bool isOver = GameDataManager.newActivityData.IsActOver(act);
		bool isStart = GameDataManager.newActivityData.IsActStart(act);
		for(int i = 0; i < act["target"]._arr.Count; ++i)
		{
			Variant tarConf = act["target"]._arr[i];
			tar chkTar = getTarInfoBuyTid(tarConf["tid"]._uint, actinfo);
			tar chkTar2 = getTarInfoBuyTid(tarConf["tid"]._uint, tarinfo);
			first_mode mode = new first_mode();
			mode.tid = tarConf["tid"]._uint;
			mode.isFin = isTarFIn(tarConf, chkTar2);
			mode.isCanGet = mode.isFin;
			// A claim entry with leftcnt at or below zero, or with selfgot set, blocks claiming
			// even when the target is finished.
			if(null != chkTar && chkTar.leftcnt <= 0)
			{
				mode.isCanGet = false;
			}
			if(null != chkTar && chkTar.selfgot)
			{
				mode.isCanGet = false;
			}
			// - 是否结束后领取
			if((act.ContainsKey("fin_get_awd") && act["fin_get_awd"]._bool && !isOver) || ((!act.ContainsKey("fin_get_awd") || !act["fin_get_awd"]._bool) && isOver))
			{
				mode.isCanGet = false;
			}
			redata.tarFinStates[mode.tid] = mode;
		}
		return redata;
	}

	public void GetChallengePlayerInfo()
	{
		sendGetchallengePlayerMsg((int)olarenasub_op.olarenasub_op_get_ladder_info);
	}

	public void sendGetchallengePlayerMsg(int tp, uint begin_idx = 0, uint cnt = 0)
	{
		c2s_olarena_ladder msg = new c2s_olarena_ladder();
		// Ladder-info requests send only tp; other types send a range where end_idx is cnt - 1.
		// For example, begin_idx 0 and cnt 10 give end_idx 9, and a cnt of 0 wraps to
		// uint.MaxValue because it is unsigned.
		if (tp == (int)olarenasub_op.olarenasub_op_get_ladder_info)		//open
		{
			msg.tp = (int)olarenasub_op.olarenasub_op_get_ladder_info;
		}
		else		//chang rank
		{
			cnt--;
			msg.tp = tp;
			msg.begin_idx = begin_idx;
			msg.end_idx = cnt;
		}

		NetworkManager.ClientHandle.Send(msg);
	}

	public void refreshChallengePlayerInfo(s2c_olarena_ladder data)
	{
		// Null replies are dropped before they reach the panel.
		if (data != null)
		{
			GUIManager.ActivityHallPanel.FreshData(data);
		}
	}

	public void GetSelfChallengeInfoMsg()
	{
		// Sent through sendGetchallengePlayerMsg, so it takes the range branch with the default
		// begin_idx and cnt.
		sendGetchallengePlayerMsg((int)olarenasub_op.olarenasub_op_get_self_info);
	}
	public void sendSelfChallengeInfoMsg(int tp)
	{
		c2s_olarena_ladder msg = new c2s_olarena_ladder();
		msg.tp = tp;
		NetworkManager.ClientHandle.Send(msg);
	}

	public void refreshSelfInfo(s2c_olarena_ladder data)
	{
		if (data != null)
		{
			GUIManager.ActivityHallPanel.SetSelfInfo(data);
		}
	}

	public void SendChargeTimes(uint count)
	{
		// Sent as a charge-count request that carries count.
		sendGetAwardsMsg((int)olarenasub_op.olarenasub_op_charge_pvp_cnt, count);
	}
	public void sendGetAwardsMsg(int tp, uint count)
	{
		c2s_olarena_ladder msg = new c2s_olarena_ladder();
		msg.tp = tp;
		msg.count = count;
		NetworkManager.ClientHandle.Send(msg);
	}


	public void refreshMaxChallengeTimesMsg(s2c_olarena_ladder data)
	{
		if (data != null)
		{
			UIToolTipManager.Instance.ToolPvpBuyCountTip.refreshMaxChallengeTimes(data);
		}
	}

	public void sendClearCdTimeMsg()
	{
		c2s_olarena_ladder msg = new c2s_olarena_ladder();
		msg.tp = (int)olarenasub_op.olarenasub_op_clear_dano_cd;
		NetworkManager.ClientHandle.Send(msg);
	}

	//领取记录
	public void sendGetChallengeLogMsg()
	{
		c2s_olarena_ladder msg = new c2s_olarena_ladder();
		msg.tp = (int)olarenasub_op.olarenasub_op_self_log;
		NetworkManager.ClientHandle.Send(msg);
	}

	public void ManageChallengeLogs(s2c_olarena_ladder data)
	{
		// Copies the logs into a new list, which is empty when data.logs is null.
		List<msg_olarena_logs> logsarr = new List<msg_olarena_logs>();
		if(data.logs != null)
		{
			for(int i = 0; i < data.logs.Count; i++)
			{
				logsarr.Add(data.logs[i]);
			}
		}
		if(logsarr == null)
			return;

		// After this, _mangerArray and logsarr are the same list. With more than 10 entries, only
		// the first one is removed before display, so 12 logs show as 11.
		refreshArray(logsarr);
	
	
		if(_mangerArray.Count > 10)
		{
			_mangerArray.RemoveAt(0);
			GUIManager.ActivityHallPanel.setlogInfo(_mangerArray);
		}
		else
		{
			GUIManager.ActivityHallPanel.setlogInfo(logsarr);
		}
	}

	protected void refreshArray(List<msg_olarena_logs> logs1)
	{
		_mangerArray = logs1;
	}

	public void SendGetAwards()
	{
		c2s_olarena_ladder msg = new c2s_olarena_ladder();
		msg.tp = (int)olarenasub_op.olarenasub_op_get_award;
		NetworkManager.ClientHandle.Send(msg);
	}

	public void IsGetAwards(s2c_olarena_ladder data)
	{
		GUIManager.ActivityHallPanel.SetGetAwardsButton(data);
	}

}

/// <summary>
/// Per-award-activity record: actinfo holds claim state, tarinfo holds progress, and tarFinStates
/// maps each target tid to its first_mode flags.
/// </summary>
public class re_obj_class
{
	public uint actid;
	public awdacts actinfo;
	public awdacts tarinfo;
	public Dictionary<uint, first_mode> tarFinStates;
}
