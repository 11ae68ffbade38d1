/// <summary>
/// Runs a two-tab cross-server hall panel, with one tab for a single-player arena and one for a
/// cross-server boss event. The arena side picks an arena config in openUI and requests arena,
/// weekly and daily data. It redraws labels whenever server-driven public methods such as
/// refreshArenaUI, SetWeekArenaList, SetRMis, OnArenaMetch and OnArenaMetched are called, and
/// _metchState tracks whether a match is pending or found. The boss side caches monster ids and
/// display rows at Start, shows them three at a time on crossBoss controls, and builds damage-rank
/// and last-hit reward views for the selected boss. Most arena methods return early until openUI
/// has set _curArenaConf.
/// </summary>
public class Pad_CrossServiceHall : PadBase {
	/// <summary>
	/// Match states stored in _metchState: none, waiting for an opponent, and opponent found.
	/// </summary>
	public const int metch_NO_metch = -1;
	public const int metch_metchING = 0;
	public const int metch_metchED = 1;
	/// <summary>
	/// Starts at none. OnArenaMetch sets it to matching, OnArenaMetched sets it to matched, and
	/// cancelMetch puts it back to none.
	/// </summary>
	public int _metchState = metch_NO_metch;
	public UnityEngine.GameObject Parent;
	public UnityEngine.GameObject CrossMatch;
	public UILabel MatchTips;
	/// <summary>
	/// Index into toggles that OnEnable turns back on. OnDisable resets it to 0, so the panel
	/// reopens on the first toggle.
	/// </summary>
	public int CurrentToggles;
	public UIToggle[] toggles;
	public UnityEngine.GameObject SingleContent;
	public UnityEngine.GameObject RankAwd;
	public UnityEngine.GameObject WeekAwd;
	public UnityEngine.GameObject BossContent;
	public UnityEngine.GameObject ModelParent;
	public UnityEngine.GameObject BossRankAwd;
	public UILabel WeekScoreLab;
	public UILabel WeekRankLab;
	public UILabel LeftTimesLab;
	public UILabel MyRecordNameLab;
	public UILabel MyRecordValueLab;
	public UISprite MyRankSlider;
	public UISprite MyRankIcon;
	public UISprite MyRankTitle;
	public UILabel MyRankScoresLab;
	public UILabel OpenTimeLab;
	/// <summary>
	/// Two digit sprites for the current win streak. setArenaInfo writes only indices 0 and 1.
	/// </summary>
	public UISprite[] WinTimes;
	public UILabel RndTaskGoalLab;
	public UILabel RndTaskAwdLab;
	public UIButton RndTaskGetBtn;
	public UILabel WinTaskGoalLab;
	public UILabel WinTaskAwdLab;
	public UIButton WinTaskGetBtn;
	public UISprite LastRankLvl;
	public GuiBagItem[] CurrentRankAwds;
	public GuiBagItem[] NextRankAwds;
	public UIButton GetBtn;
	public UILabel GetBtnLab;
	public UILabel NextGetTimeLab;
	public UILabel RankAwdTips;
	public GuiBagItem[] MyWeekRankAwds;
	public UIScrollView WeekRankScrollView;
	public UILabel WeekRankTips;
	/// <summary>
	/// One row per weekly rank bracket, filled by setArenaUIInfo from the weekly rank award config
	/// entry with the same index.
	/// </summary>
	public WeekRankData[] WeekRankAwdData;
	public UIButton StartMatchBtn;
	public UILabel bossTime;
	public UILabel bossCondition;
	public UIButton EnterBossBtn;
	/// <summary>
	/// Shows the main content, hides the match overlay and turns the remembered toggle back on.
	/// CurrentToggles must be a valid index into toggles.
	/// </summary>
	protected override void OnEnable() {
		base.OnEnable ();
		Parent.SetActive (true);
		CrossMatch.SetActive (false);
		toggles[CurrentToggles].Set (true);
	}
	/// <summary>
	/// The boss ids must be cached before the boss rows, because _cacheBossData reads _monidArr and
	/// returns at once when it is empty.
	/// </summary>
	protected override void Start() {
		base.Start ();
		_cacheMonId ();
		_cacheBossData ();
		bossTime.text = SystemManager.database.GetLanguagePark("arena" , "activity_time"); 
		bossCondition.text = SystemManager.database.GetLanguagePark("arena" , "activity_lvl"); 
		MatchTips.text = SystemManager.database.GetLanguagePark ("arena", "ready_desc");
		// The weekly rank tip is two language strings joined by a newline.
		WeekRankTips.text = SystemManager.database.GetLanguagePark ("arena", "arena_jlyjff") + "\n" + SystemManager.database.GetLanguagePark ("arena", "arena_need_jf");
	}
	/// <summary>
	/// Acts only when a toggle turns on in group 390, so the off event of the previously selected
	/// toggle is ignored. The toggle's object name picks the tab.
	/// </summary>
	public void LeftOptionChanged() {
		if (UIToggle.current.value && UIToggle .current.group == 390){
			if(UIToggle.current.name == "SingleWar"){
				// openUI must run before onArenaOpen, since onArenaOpen returns early while
				// _curArenaConf is null.
				openUI();
				SingleContent.SetActive(true);
				BossContent.SetActive(false);
				onArenaOpen();
			}else if(UIToggle.current.name == "BossWar"){
				SingleContent.SetActive(false);
				BossContent.SetActive(true);
				// Sends a boss info request for each cached monster id, then redraws from the data
				// already cached, without waiting for those requests.
				_getNewBoosInfo();
				_refreshKuafuBossUI();
				GameDataManager.worldboss.send_get_wrdboss_respawntm(true);
			}
		}
	}
	#region 匹配部分
	/// <summary>
	/// Arena config chosen by openUI. It is null until then, and most arena methods check it first.
	/// </summary>
	public Cross.Variant _curArenaConf = null;
	protected Cross.Variant _curEnterData = null;
	/// <summary>
	/// Cost type from the first cost_ch entry. getLvlCntInfo resets it to 0 on every call.
	/// </summary>
	protected int _curCostTp = 0;
	/// <summary>
	/// While a match is pending, this only reopens the match view instead of checking in again.
	/// Otherwise it checks in to the arena's id; cancelMetch uses the same call with true as the
	/// third argument.
	/// </summary>
	protected void enterMetch() {
		if (_curArenaConf == null) {
			return;
		}
		if (!isCanEnterArena()) {
			return;
		}
		if (_metchState == metch_metchING) {
			matchCtrl.ShowMatch();
		} else {
			GameDataManager.levelData.check_in_arena (_curArenaConf ["id"]._uint, false, false);
		}
	}
	/// <summary>
	/// Runs three gates in order: an attribute check that shows a popup, a time window check, and
	/// the remaining daily count. The last two fail without a message. Returns true only if all
	/// three pass.
	/// </summary>
	protected bool isCanEnterArena() {
		RoleInfo this_role_info = PlayerManager.characterInfo;
		//属性要求
		string sGotoTip;
		// The attribute gate applies only when attchk exists and is non-null.
		if (_curArenaConf.ContainsKey ("attchk") && (_curArenaConf ["attchk"] != null) && !checks.is_attchk (_curArenaConf ["attchk"], this_role_info)) {
			sGotoTip = SystemManager.database.GetLanguagePark ("crosswar", "noenough_attchk");
			UIToolTipManager.Instance.ShowPopTipMessage (sGotoTip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
			return false;
		}
		//时间要求
		long firstracttmt = GameDataManager.activityData.firstracttmt;
		long combracttm = GameDataManager.activityData.combracttm;
		long cur_time = NetSocket.Connection.cur_server_tm;
		if (_curArenaConf.ContainsKey ("tmchk") && !checks.check_tm (cur_time, _curArenaConf ["tmchk"], firstracttmt, combracttm)) {
			return false;
		}
		//本日剩余次数
		Cross.Variant lvlItemInfo = getLvlCntInfo( _curArenaConf["battle_lvl"]._uint);
		// A free count of zero or less blocks entry, except exactly -100, which passes. For
		// example, free_cnt 0 gives false, -100 gives true and 2 gives true.
		if (lvlItemInfo ["free_cnt"]._int <= 0  && lvlItemInfo ["free_cnt"]._int != -100) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// A cancel is sent only while a match is pending. The state returns to none in every case.
	/// </summary>
	protected void cancelMetch() {
		if (_metchState == metch_metchING && _curArenaConf) {
			GameDataManager.levelData.check_in_arena(_curArenaConf["id"]._uint, false, true);
		}
		_metchState = metch_NO_metch;
	}
	protected void onUImetchClose() {
	}
	protected void onUImetchHide() {
	}
	#endregion
	#region 单人匹配
    //-------------------------------匹配----------------------
	protected bool _isFirstOpen = true;
    /// <summary>
    /// Scans every arena config entry and keeps the last non-null one, so [A, null, B] yields B. If
    /// every entry is null, _curArenaConf becomes null. If there is no config at all, the previous
    /// value is kept.
    /// </summary>
    public void openUI() {
        Cross.Variant arenaConf = LoadConfigManager.svrLevelConfig.GetArenaConf();
        if (arenaConf == null) {
            return;
        }
        Cross.Variant tmp = null;
        for (int i = 0; i < arenaConf._arr.Count; i++) {
            if (arenaConf._arr[i] != null) {
                tmp = arenaConf._arr[i];
            }
        }
        _curArenaConf = tmp;
    }
    /// <summary>
    /// Builds the weekly reward table once, fires four data requests, and then redraws from
    /// whatever is cached now.
    /// </summary>
    protected void onArenaOpen() {
        if (_curArenaConf == null) { 
            return;
        }
		if (_isFirstOpen) {
			_isFirstOpen = false;
			setArenaUIInfo();
		}
		GameDataManager.awardData.GetCrossWarrAward();
        GameDataManager.arenaData.get_arena_info();
		GameDataManager.arenaData.GetWeekArenaList (0, 0, 0);
		GameDataManager.arenaData.GetDailyArenaInfo (1);
		// refreshArenaUI returns early if arena info for this id is not cached yet.
		refreshArenaUI ();
    }
	/// <summary>
	/// Skipped while the panel object is inactive, so callers can run it at any time. It builds one
	/// Variant of display values and passes it to setArenaInfo.
	/// </summary>
	public void refreshArenaUI() {
		if(!gameObject.activeSelf){
			return;
		}
		if (_curArenaConf == null) {
			return;
		}
		NetSocket.Request.s2c_arena curArenaData = GameDataManager.arenaData.get_arena_info_by_id(_curArenaConf["id"]._uint);
		if (curArenaData == null) {
			return;
		}
		CheckYestAwdRed ();
		Cross.Variant showArenaData = new Cross.Variant();
		Cross.Variant lvlItemInfo = getLvlCntInfo( _curArenaConf["battle_lvl"]._uint);
		showArenaData["daycnt"] = lvlItemInfo["free_cnt"];
		showArenaData["hexp"] = PlayerManager.characterInfo.hexp;
		showArenaData["fcnt"] = curArenaData.fcnt;
		showArenaData["win"] = curArenaData.win;
		showArenaData["lose"] = curArenaData.lose;
		// Draws are fights minus wins minus losses. For example, fcnt 10, win 6 and lose 3 give 1.
		showArenaData["level"] = curArenaData.fcnt - curArenaData.win - curArenaData.lose;
		if(curArenaData.win!=0){
			// Win rate is 100*win divided by fcnt as a float, with one decimal place. For example,
			// 3 wins in 7 fights gives "42.9%". With zero wins it shows "0%", which also avoids
			// dividing by a zero fight count.
			showArenaData["rate"] = ( 100 * curArenaData.win / (float)(curArenaData.fcnt) ).ToString("f1") + "%";
		}else{
			showArenaData["rate"] = 0 + "%";
		}
		// Rank tier, with its title, icon and max points, looked up by the current points.
		Cross.Variant achieve = LoadConfigManager.clientGeneralConfig.GetCrossWarAchieve( curArenaData.pt );
		showArenaData["dw"] = SystemManager.database.GetLanguagePark( "division" , (string)achieve["lvl"]);
		showArenaData["dw_img"] = achieve["lvl"];
		showArenaData["img"] = achieve["img"];
		showArenaData["pt"] = curArenaData.pt;
		//重设滑动条
		int curpt = (curArenaData.pt-1000) <= 0 ? 0 : (curArenaData.pt-1000);
		int maxpt = (achieve["max"]._int-1000) <= 0 ? 1 : (achieve["max"]._int-1000);
		MyRankSlider.fillAmount = curpt * 1.0f  / maxpt ;
		//连胜奖励情况
		NetSocket.Request.s2c_award_res cwin = GameDataManager.awardData.Get_cwin();
		if(cwin != null){
			showArenaData["cwin"] = cwin.win;
			NetSocket.Request.s2c_ply_msg msgData = GameDataManager.missionData.GetArenaDayData();
			if(msgData!=null){
				SetCwinAwdMis (cwin,(uint)curArenaData.pt,msgData.daily_arena_win_cnt);
			}else{
				misAction = (int cnt) => {
					SetCwinAwdMis (cwin , (uint)curArenaData.pt , cnt);
				};
			}
		}else{
			showArenaData["cwin"] = 0;
		}
		// The start button uses the same checks that enterMetch applies.
		showArenaData["isCanEnter"] = isCanEnterArena();
		setArenaInfo(showArenaData);
	}
	private void setArenaInfo(Cross.Variant arenaInfo) {
		//个人记录
		MyRecordNameLab.text = SystemManager.database.GetLanguagePark ("newpanel" ,"totalsession");//总场次
		// Five lines in order: total fights, wins, losses, draws and win rate.
		MyRecordValueLab.text =  arenaInfo["fcnt"]._str  +"\n"//总场次
			+ arenaInfo["win"]._str  +"\n"//胜场
			+ arenaInfo["lose"]._str  +"\n"//败场
			+ arenaInfo["level"]._str  +"\n"//平场
			+ arenaInfo["rate"]._str;//胜率
		//我的段位
		MyRankTitle.spriteName = arenaInfo["dw_img"]._str;
		MyRankIcon.spriteName = arenaInfo["img"]._str;
		MyRankIcon.MakePixelPerfect ();
		MyRankScoresLab.text = arenaInfo["pt"]._str;
		Cross.Variant lvlItemInfo = getLvlCntInfo( _curArenaConf["battle_lvl"]._uint);
		if(lvlItemInfo != null){
			LeftTimesLab.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark ("arena" , "daycnt") , new string[]{lvlItemInfo["free_cnt"]._str});
		}
		// The streak is drawn with two digit sprites. "7" hides the first digit at alpha 0.01 and
		// shows 7, "12" shows 1 and 2, and any value of three or more characters, such as "105",
		// shows 99.
		string tmpCwin = arenaInfo["cwin"]._str;
		// Every digit sprite is reset to "0" before the new value is written.
		for (int i = 0; i < WinTimes.Length; i++) {
			WinTimes [i].spriteName = "0";
		}
		if (tmpCwin.Length > 2) {
			WinTimes [0].alpha = 1;
			WinTimes [0].spriteName = "9";
			WinTimes [1].spriteName = "9";
		} else if (tmpCwin.Length ==2){
			WinTimes [0].alpha = 1;
			WinTimes [0].spriteName = tmpCwin[0].ToString();
			WinTimes [1].spriteName = tmpCwin[1].ToString();
		}else {
			WinTimes [0].spriteName = "0";
			WinTimes [0].alpha = 0.01f;
			WinTimes [1].spriteName = tmpCwin[0].ToString ();
		}
		StartMatchBtn.isEnabled = arenaInfo["isCanEnter"]._bool;
	}
	
	/// <summary>
	/// Reads diff_lvl[1] of the level config. With cost_ch present, it builds buy_cnt and free_cnt
	/// from the shared-level record or its config. Without cost_ch, it returns the player's own
	/// count info. If cost_ch exists but the share config is missing, the result has neither key.
	/// </summary>
	protected Cross.Variant getLvlCntInfo(uint curltpid) {
		Cross.Variant levelConfigData = LoadConfigManager.svrLevelConfig.get_level_data(curltpid);
		Cross.Variant levelConfig = levelConfigData["diff_lvl"][1];
		_curCostTp = 0;
		Cross.Variant arenaCost = null;
		if(levelConfig.ContainsKey("cost_ch")) {
			arenaCost = new Cross.Variant();
			Cross.Variant temp=levelConfig["cost_ch"]._arr[0];
			_curCostTp = temp["tp"];
			// The share id comes from the first cost entry's first share type.
			uint shareid = temp["cost"]._arr[0]["share"]._arr[0]["tp"];  
			Cross.Variant sharelevelConf = LoadConfigManager.svrGeneralConfig.GetLevelShare( shareid );  
			msg_lvlshare ls = GameDataManager.levelData.GetLvlShareByTp(shareid);
			if(ls != null && sharelevelConf != null) {
				int buyCnt = (int)ls.buycnt;
				int costBuyCnt = 0;
				// The buy limit is the base buycnt plus vipbuycnt.
				int buyMaxCnt = sharelevelConf["buycnt"]._int + sharelevelConf["vipbuycnt"]._int;
				if (ls.costbuycnt > 0) {
					costBuyCnt = ls.costbuycnt;
				}
				// For VIPs, vipbuycnt is added while purchases so far stay under the limit. For
				// example, buycnt 1 and costbuycnt 0 with config 2+3 gives 1 < 5, so buy_cnt is 4.
				if(GameDataManager.vipInfoData.isVip()) {
					if( buyCnt + costBuyCnt < buyMaxCnt) {
						buyCnt += sharelevelConf["vipbuycnt"]._int;
					}
				} else {
					// For non-VIPs, when purchases exceed the base, the VIP allowance is
					// subtracted, clamped to 0. For example, buycnt 5, base 2 and vip 3 give 2,
					// while buycnt 3 gives 0.
					if(buyCnt + costBuyCnt > sharelevelConf["buycnt"]._int) {
						if( buyCnt > sharelevelConf["vipbuycnt"]._int)
							buyCnt -= sharelevelConf["vipbuycnt"]._int;
						else {
							buyCnt = 0;
						}
					}
				}
				arenaCost["buy_cnt"] = buyCnt;
				arenaCost["free_cnt"] = ls.cntleft;
			}else if(sharelevelConf != null){
				if(GameDataManager.vipInfoData.isVip()) {
					arenaCost["cnt"] = sharelevelConf["buycnt"]._int + sharelevelConf["vipbuycnt"]._int;
				} else {
					arenaCost["buy_cnt"] = sharelevelConf["buycnt"];
				}
				arenaCost["free_cnt"] = sharelevelConf["dailyrep"];
			}
		}else{
			arenaCost = GameDataManager.playerEnterData.get_lvl_cnt_str(curltpid);
		}
		return arenaCost;
	}
	/// <summary>
	/// Fills each weekly bracket row from the config entry with the same index and hides the labels
	/// of rows beyond the config. Each award slot takes gld, bndyb or itm, in that priority, and
	/// slots beyond the bracket's award count are hidden.
	/// </summary>
	protected void setArenaUIInfo(){
		Cross.Variant weekRankConf = LoadConfigManager.svrGeneralConfig.Get_w_hexp_rnk_awd();
		if (weekRankConf != null) {			
			for (int i = 0; i < WeekRankAwdData.Length; i++) {
				if(i<weekRankConf.Length){
					WeekRankAwdData[i].RankLab.gameObject.SetActive(true);
					WeekRankAwdData [i].RankLab.text = string.Format(SystemManager.database.GetLanguagePark ("newpanel" , "ranklab"), weekRankConf._arr [i] ["minidx"]._str , weekRankConf._arr [i] ["maxidx"]._str);
					int j = WeekRankAwdData [i].RankAwds.Length;
					for (int k = 0; k < j; k++) {
						if (k < weekRankConf._arr [i] ["awd"].Length) {
							WeekRankAwdData [i].RankAwds [k].SetActive (true);
							if (weekRankConf._arr [i] ["awd"] ._arr [k].ContainsKey ("gld")) {
								// gld and bndyb awards are shown with fixed item ids 453 and 1610
								// plus their amount.
								WeekRankAwdData [i].RankAwds [k].SetValue (453);
								WeekRankAwdData [i].RankAwds [k].SetItemNum (weekRankConf._arr [i] ["awd"]._arr [k]["gld"]._int);
							} else if (weekRankConf._arr [i] ["awd"] ._arr [k].ContainsKey ("bndyb")) {
								WeekRankAwdData [i].RankAwds [k].SetValue (1610);
								WeekRankAwdData [i].RankAwds [k].SetItemNum (weekRankConf._arr [i] ["awd"]._arr [k]["bndyb"]._int);
							} else if (weekRankConf._arr [i] ["awd"] ._arr [k].ContainsKey ("itm")) {
								WeekRankAwdData [i].RankAwds [k].SetValue (weekRankConf._arr [i] ["awd"]._arr [k]["itm"]._arr [0]["id"]._int);
								WeekRankAwdData [i].RankAwds [k].SetItemNum (weekRankConf._arr [i] ["awd"]._arr [k]["itm"]._arr [0]["cnt"]._int);
								WeekRankAwdData [i].RankAwds [k].SetLock (weekRankConf._arr [i] ["awd"]._arr [k]["itm"]._arr [0]["bnd"]._int == 1);
								//多奖励处理
								if (weekRankConf._arr[i]["awd"]._arr[k]["itm"]._arr.Count == 2) {
									WeekRankAwdData [i].RankAwds [k].SetValue (weekRankConf._arr [i] ["awd"]._arr [k]["itm"]._arr [1]["id"]._int);
									WeekRankAwdData [i].RankAwds [k].SetItemNum (weekRankConf._arr [i] ["awd"]._arr [k]["itm"]._arr [1]["cnt"]._int);
									WeekRankAwdData [i].RankAwds [k].SetLock (weekRankConf._arr [i] ["awd"]._arr [k]["itm"]._arr [1]["bnd"]._int == 1);
								} 
							}
						} else {
							WeekRankAwdData [i].RankAwds [k].SetActive (false);
						}
					}
				}else{
					WeekRankAwdData[i].RankLab.gameObject.SetActive(false);
				}
			}
		}
		// The argument is ignored. This draws SelfAwds if SetWeekArenaList has stored it, and
		// otherwise draws nothing.
		setSelfAwds(null);
	}
	/// <summary>
	/// Writes the weekly score and rank, chooses the player's bracket and stores its items in
	/// SelfAwds without drawing them. setSelfAwds draws them later.
	/// </summary>
	public void SetWeekArenaList(NetSocket.Request.s2c_award_res data){
		if(!gameObject.activeSelf){
			return;
		}
		WeekScoreLab.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark ("arena" , "weekpt") , new string[]{data.cw_hexpt.ToString()});
		// A negative rank index is shown as "--".
		WeekRankLab.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark ("arena" , "weekidx") , new string[]{data.self_idx>=0? data.self_idx.ToString() : "--"});
		//显示自己排名可拿到的奖励
		Cross.Variant awdInfoModel = LoadConfigManager.svrGeneralConfig.Get_w_hexp_rnk_awd();
		Cross.Variant awdInfo = null;
		// Brackets are scanned in order. The scan stops at the first bracket that contains the
		// rank and whose point need is met, or at one with no minidx whose point need is met. For
		// example, rank 3 with 500 points matches {minidx 1, maxidx 3, need 400}. If nothing
		// matches, the last bracket scanned is used.
		foreach (Cross.Variant info in awdInfoModel._dct) {
			awdInfo = info;
			if (data.self_idx >= info["minidx"]._uint && data.self_idx <= info["maxidx"]._uint && data.cw_hexpt >= info["need_w_hexpt"]._uint) {
				break;
			} else if (!info.ContainsKey ("minidx") && data.cw_hexpt >= info ["need_w_hexpt"]._uint) {
				break;
			}
		}
		Cross.Variant tmpAwd = null;
		// Takes the first award option whose attchk passes for the player. Options without attchk
		// never stop the scan, so the last option is the fallback.
		foreach (Cross.Variant single in awdInfo["awd"]._dct) {
			tmpAwd = single;
			if (single.ContainsKey ("attchk")) {
				if (checks.is_attchk (single ["attchk"], PlayerManager.characterInfo)) {
					break;
				}
			}
		}
		SelfAwds = tmpAwd["itm"];
	}
	private Cross.Variant SelfAwds = null;
	private void setSelfAwds(Cross.Variant awd){
		if (SelfAwds != null) {
			awd = SelfAwds;
		}else{
			return;
		}
		// One slot per item, with the extra slots hidden. An item is locked when bnd equals 1, and
		// items without bnd are unlocked.
		for (int i = 0; i < MyWeekRankAwds.Length; i++) {
			if (i < awd.Length) {
				MyWeekRankAwds[i].gameObject.SetActive(true);
				MyWeekRankAwds [i].SetValue (awd._arr[i]["id"]._int);
				MyWeekRankAwds [i].SetItemNum (awd._arr[i]["cnt"]._int);
				if (awd._arr [i].ContainsKey ("bnd")) {
					MyWeekRankAwds [i].SetLock ((int)awd._arr [i] ["bnd"] == 1);
				} else {
					MyWeekRankAwds [i].SetLock (false);
				}
			} else {
				MyWeekRankAwds[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// The streak milestone currently targeted, which GetLsAwd claims by its ccnt.
	/// </summary>
	protected Cross.Variant _curCwinTar = null;
	/// <summary>
	/// Sorts the streak milestones by ccnt ascending and targets the first one not already in
	/// cwin.gotawd. For example, ccnt 3, 5 and 10 with gotawd [3] target 5. If every milestone is
	/// claimed, "no task" is shown. If no hexp band contains the current points, the labels are
	/// left unchanged.
	/// </summary>
	protected void SetCwinAwdMis(NetSocket.Request.s2c_award_res cwin,uint curpt,int daily_arena_win_cnt){
		Cross.Variant awdInfoModel = LoadConfigManager.svrGeneralConfig.GetArenaCwinAwd();
		Cross.Variant tmp = null;
		var ss = awdInfoModel._arr;
		ss.Sort(delegate(Cross.Variant a, Cross.Variant b){
			return a["ccnt"]._int.CompareTo(b["ccnt"]._int);
		});
		for (int i = 0; i < ss.Count; i++) {
			if (ss [i] == null) {
				continue;
			}
			bool isGot = false;
			for (int j = 0; j < cwin.gotawd.Count; j++) {
				if (ss [i] ["ccnt"]._uint == (uint)cwin.gotawd [j]) {
					isGot = true;
					break;
				}
			}
			if (isGot) {   
				continue;
			}
			tmp = ss [i];
			break;
		}
		_curCwinTar = tmp;
		if (_curCwinTar == null) {
			SetCwinMis(null);
			return;
		}
		Cross.Variant awd = null;
		for (int i = 0; i < tmp["hexp"].Length; i++) {
			if (tmp ["hexp"] [i] ["ptmin"]._uint <= curpt && curpt <= tmp ["hexp"] [i] ["ptmax"]._uint) {
				awd = tmp ["hexp"] [i];
				break;
			}
		}
		// Counts the configured milestones, which are compared with the number already claimed.
		uint max_ccnt = 0;
		foreach(Cross.Variant obj in awdInfoModel._dct){
			++max_ccnt;
		}
		Cross.Variant info = new Cross.Variant();
		if (awd != null) {
			// The claim button is enabled once today's wins reach the milestone's ccnt.
			info["istarfin"] = daily_arena_win_cnt>=_curCwinTar["ccnt"]._int ;
			info["tar"] = DebugTrace.Printf(SystemManager.database.GetLanguagePark ("arena" , "cwin_tar") , 
				new string[]{_curCwinTar["ccnt"]._str,(cwin.max_cwin>=0?(cwin.max_cwin.ToString()+"/"+_curCwinTar["ccnt"]._str):"0")});
			info["awd"] = DebugTrace.Printf(SystemManager.database.GetLanguagePark ("arena" , "cwin_awd") , 
				new string[]{awd["val"]._str,awd["w_hexpt"]._str});
			info["mispro"] = cwin.gotawd.Count + "/" + max_ccnt;
			info["isfin"] = false;
			if (cwin.gotawd.Count >= max_ccnt) {
				info["isfin"] = true;
			}
			SetCwinMis(info);
		}
	}
	/// <summary>
	/// A null info shows "no task" with an empty reward and a disabled claim button.
	/// </summary>
	public void SetCwinMis(Cross.Variant info){
		if(info==null){
			WinTaskGoalLab.text = SystemManager.database.GetLanguagePark ("newpanel", "notask");
			WinTaskAwdLab.text = string.Empty;
			WinTaskGetBtn.isEnabled = false;
		}else{
			WinTaskGoalLab.text = info ["tar"]._str;
			WinTaskAwdLab.text = info["awd"]._str;
			WinTaskGetBtn.isEnabled = info["istarfin"]._bool;
		}
	}
	/// <summary>
	/// Mission id that GetDayAwd submits. SetRMis sets it, and it stays 0 when nothing is found.
	/// </summary>
	protected uint _curMis = 0;
	protected uint _curRmis = 0;
	/// <summary>
	/// Server time of the last automatic accept, used to space accept requests at least 30000
	/// apart.
	/// </summary>
	protected long _curAcpRmisTm = 0;
	protected int _getRmisDataCnt;
	private System.Action<int> misAction;
	/// <summary>
	/// Uses only the first repeat mission of type 5. It needs today's arena data, and if the
	/// player's record for that group is missing it requests it and draws nothing. A group that
	/// reached its daily cap shows "no task". Otherwise it picks the accepted mission or falls back
	/// to misid, and it builds the goal and reward text.
	/// </summary>
	public void SetRMis() {//只有日常任务
		Cross.Variant tmp = new Cross.Variant();
		//公共任务
		Cross.Variant comRmis = LoadConfigManager.svrMissionConfig.get_rmiss();
		foreach(System.Collections.Generic.KeyValuePair<int, Cross.Variant> pair in comRmis._uintdct) {
			if(pair.Value._udct["type"]._int == 5 && pair.Value != null)
				tmp.pushBack(pair.Value);
		}
		// Returns when no type-5 repeat mission is configured.
		if(tmp == null || tmp.Length <= 0)
			return;
		//每日跨服累积刷新任务
		NetSocket.Request.s2c_ply_msg msgData = GameDataManager.missionData.GetArenaDayData();
		if (msgData == null) {
			return;
		}
		// Runs any streak update deferred by refreshArenaUI, using today's win count.
		if (misAction != null) {
			misAction(msgData.daily_arena_win_cnt);
		}
		_curRmis = tmp[0]["id"]._uint;
		//获取玩家的任务信息
		Cross.Variant curRmis = GameDataManager.rmissionData.GetPlayerRmisInfo((int)_curRmis);
		if(curRmis == null) {
			GameDataManager.arenaData.get_rmis_info(_curRmis);
			return;
		}
		//判断哪些已接的任务
		_curMis = 0;
		for(int i = 0; i < tmp[0]["mis"].Length; i++){
			if(GameDataManager.missionData.is_accepted_mis ((uint)tmp[0]["mis"] [i]["id"])){
				_curMis = tmp[0]["mis"] [i]["id"]._uint;
				break;
			}
		}
		Cross.Variant taskInfo = new Cross.Variant ();
		taskInfo ["isfin"] = false;
		//判断是否达到上限
		if(curRmis["fincnt"]._int >= tmp[0]["dalycnt"]._int){
			taskInfo ["isfin"] = true;
			SetDailyMis (null);
			return;
		}
		taskInfo ["isfin"] = false;
		//如果没有已接的任务，就选择下一个任务，30秒再尝试接取是否有剩余的
		if(_curMis == 0) {
			_curMis =curRmis["misid"]._uint;
			if(!(taskInfo ["isfin"]._bool) && NetSocket.Connection.cur_server_tm - _curAcpRmisTm > 30000) {
				GameDataManager.rmissionData.accept_mis(curRmis["misid"]._uint);
				_curAcpRmisTm = NetSocket.Connection.cur_server_tm;
			}
		}
		RoleInfo roleInfo = PlayerManager.characterInfo;
		Cross.Variant curMisConf = LoadConfigManager.svrMissionConfig.get_mission_conf( _curMis, roleInfo.camp );
		taskInfo ["istarfin"] = false;
		// Two goal kinds are handled: arena entries and arena wins. For any other kind, the target
		// text is not set and the button stays disabled.
		if (curMisConf ["goal"].ContainsKey ("daily_enterlvl_cnt")) {
			taskInfo ["tar"] = DebugTrace.Printf (SystemManager.database.GetLanguagePark ("arena" , "daily_enterlvl_cnt") , 
				new string[] {curMisConf["goal"]["daily_enterlvl_cnt"][0]["enter_cnt"]._str, 
					(msgData.daily_enter_arena_cnt >=0?msgData.daily_enter_arena_cnt.ToString():"0") +" / "+ 
					curMisConf["goal"]["daily_enterlvl_cnt"][0]["enter_cnt"]._str});
			taskInfo ["istarfin"] = msgData.daily_enter_arena_cnt >= curMisConf["goal"]["daily_enterlvl_cnt"][0]["enter_cnt"]._int;
		} else if (curMisConf ["goal"].ContainsKey ("daily_arena_win_cnt")) {
			taskInfo ["tar"] = DebugTrace.Printf (SystemManager.database.GetLanguagePark ("arena" , "daily_arena_win_cnt") , 
				new string[] {curMisConf["goal"]["daily_arena_win_cnt"]._str, 
					(msgData.daily_arena_win_cnt >= 0 ? (msgData.daily_arena_win_cnt).ToString() : "0")  +"/"+ 
					curMisConf["goal"]["daily_arena_win_cnt"]._str});
			taskInfo ["istarfin"] = msgData.daily_arena_win_cnt >= curMisConf["goal"]["daily_arena_win_cnt"]._int;
		}
		// Reward text is set only when the first award contains hexp.
		if (curMisConf ["awards"] ["award"] [0].ContainsKey ("hexp")) {
			taskInfo ["awd"] = DebugTrace.Printf (SystemManager.database.GetLanguagePark ("arena" , "daily_arena_awd") , 
				new string[]{curMisConf ["awards"] ["award"] [0] ["hexp"]._str});
		}
		taskInfo ["mispro"] = curRmis ["fincnt"]._str+"/"+tmp[0]["dalycnt"]._str;
		SetDailyMis (taskInfo);
	}
	public void SetDailyMis(Cross.Variant info){
		if(info==null){
			RndTaskGoalLab.text = SystemManager.database.GetLanguagePark ("newpanel", "notask");
			RndTaskAwdLab.text = string.Empty;
			RndTaskGetBtn.isEnabled = false;
		}else{
			RndTaskGoalLab.text = info ["tar"]._str;
			RndTaskAwdLab.text = info["awd"]._str;
			RndTaskGetBtn.isEnabled = info["istarfin"]._bool;
		}
	}
	#endregion
	#region 按钮功能部分
	public void AddWeekRankTimes() {
		BuyCntFunction();
	}
	/// <summary>
	/// /提交日常任务
	/// </summary>
	public void GetDayAwd() {
		// Submits the current daily mission and then asks for fresh repeat mission info. Both use
		// ids from the last SetRMis call.
		GameDataManager.missionData.comit_mis(_curMis, false, false);
		GameDataManager.rmissionData.requestRmisInfo(_curRmis);
	}
	/// <summary>
	/// //达标累积任务
	/// </summary>
	public void GetLsAwd() {
		// Does nothing until SetCwinAwdMis has found an unclaimed milestone.
		if (_curCwinTar == null) return;
		GameDataManager.awardData.FetchArenaCwinAwd(_curCwinTar["ccnt"]._uint);
	}
	/// <summary>
	/// ///打开排行榜
	/// </summary>
	public void OpenRank(){
		needCallBack = true;
		GUIManager.PadRank.SetCurToggle ("CrossService");
		GUIManager.PadRank.ShowPad(true);
	}
	/// <summary>
	/// ///打开兑换荣辱商店
	/// </summary>
	public void OpenShop() {
		needCallBack = true;
		GUIManager.PadShop.SetCurrentToggle(1);
		GUIManager.PadShop.ShowPad(true);
		// Opens the shop on toggle index 1 and then on the "hexpShop" tab.
		GUIManager.PadShop.SetTog("hexpShop");
	}
	public void StartMatch() {
		enterMetch();
	}
	public void OpenWeekAwd() {
		// Rebuilds the weekly reward table on every open, not only the first time.
		WeekAwd.SetActive (true);
		setArenaUIInfo();
	}
	public void CloseWeekAwd() {
		WeekAwd.SetActive (false);
	}
	public void OpenRankAwd() {
		RankAwd.SetActive (true);
		onGradeAwdOpen();
	}
	public void CloseRankAwd() {
		RankAwd.SetActive (false);
	}
	/// <summary>
	/// ///当前等级item设置
	/// </summary>
	private void SetGradeAwds(Cross.Variant awd , bool isCurrent) {
		if (isCurrent) {
			for (int i = 0; i < CurrentRankAwds.Length; i++) {
				if (i < awd.Length) {
					CurrentRankAwds[i].gameObject.SetActive(true);
					if(awd[i].ContainsKey("skexp")){
						CurrentRankAwds [i].SetValue (480);
						CurrentRankAwds [i].SetItemNum ((int)awd [i] ["skexp"]);
					}if(awd[i].ContainsKey("w_hexpt")){
						CurrentRankAwds [i].SetValue (481);
						CurrentRankAwds [i].SetItemNum ((int)awd [i] ["w_hexpt"]);
					}if(awd[i].ContainsKey("hexp")){
						CurrentRankAwds [i].SetValue (482);
						CurrentRankAwds [i].SetItemNum ((int)awd [i] ["hexp"]);
					}
					CurrentRankAwds [i].ActionOnClick = (GuiBagItem obj) => {
					};
				} else {
					CurrentRankAwds[i].gameObject.SetActive(false);
				}
			}
		} else {
			for (int i = 0; i < NextRankAwds.Length; i++) {
				if (i < awd.Length) {
					NextRankAwds[i].gameObject.SetActive(true);
					if(awd[i].ContainsKey("skexp")){
						NextRankAwds [i].SetValue (480);
						NextRankAwds [i].SetItemNum ((int)awd [i] ["skexp"]);
					}if(awd[i].ContainsKey("w_hexpt")){
						NextRankAwds [i].SetValue (481);
						NextRankAwds [i].SetItemNum ((int)awd [i] ["w_hexpt"]);
					}if(awd[i].ContainsKey("hexp")){
						NextRankAwds [i].SetValue (482);
						NextRankAwds [i].SetItemNum ((int)awd [i] ["hexp"]);
					}
					NextRankAwds [i].ActionOnClick = (GuiBagItem obj) => {
					};
				} else {
					NextRankAwds[i].gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Finds the grade band containing yesterday's points pt_y. The next band is the entry with id
	/// + 1, or the same band at the top. If arena_yest_awd is above 0, it shows the next-time text
	/// and disables the button; otherwise it shows the claimable text and enables the button.
	/// </summary>
	public void onGradeAwdOpen() {
		if (_curArenaConf == null) {
			return;
		}
		NetSocket.Request.s2c_arena curArenaData = GameDataManager.arenaData.get_arena_info_by_id(_curArenaConf["id"]._uint);
		if (curArenaData == null) {
			return;
		}
		Cross.Variant arenagradeaward = LoadConfigManager.svrGeneralConfig.GetArenaGradeAwd();
		if (arenagradeaward == null) {
			return;
		}
		Cross.Variant curconf = null;
		foreach (Cross.Variant single in arenagradeaward._dct) {
			if (single ["ptmin"] <= curArenaData.pt_y && single ["ptmax"] >= curArenaData.pt_y) {
				curconf = single;
				break;
			}
		}
		if (curconf != null) {
			Cross.Variant nextconf = null;
			if (arenagradeaward.ContainsKey (curconf ["id"]._int + 1)) {
				nextconf = arenagradeaward [(int)curconf ["id"] + 1];
			} else {
				nextconf = curconf;
			}
			Cross.Variant tmpAwd = UIUtility.GetAwardItems (curconf);
			SetGradeAwds (tmpAwd, true);
			tmpAwd = UIUtility.GetAwardItems (nextconf);
			SetGradeAwds (tmpAwd, false);
			Cross.Variant achieve = LoadConfigManager.clientGeneralConfig.GetCrossWarAchieve (curArenaData.pt_y);
			uint tmplvl = ((uint)achieve ["grade"]-1)/5;
			uint tmpigrade = (uint)achieve ["grade"]-tmplvl*5;
			if (curArenaData.arena_yest_awd > 0) {
				fecthAwdProcess (true , curArenaData.arena_yest_awd);
			} else {
				fecthAwdProcess (false,0);
			}
			LastRankLvl.spriteName = achieve ["lvl"]._str;
			GetBtn.isEnabled = curArenaData.arena_yest_awd <= 0;
			RankAwdTips.text = SystemManager.database.GetLanguagePark ("ui_text" ,"awdrule");
			CheckYestAwdRed ();
		}
	}
	/// <summary>
	/// The red dot uses the same condition that enables GetBtn: arena_yest_awd at 0 or below. Its
	/// callers reach it only after checking _curArenaConf.
	/// </summary>
	private void CheckYestAwdRed(){
		NetSocket.Request.s2c_arena curArenaData = GameDataManager.arenaData.get_arena_info_by_id(_curArenaConf["id"]._uint);
		if (curArenaData == null) {
			return;
		}
		AwdRed.SetActive ((curArenaData.arena_yest_awd <= 0));
	}
	/// <summary>
	/// Only isRun picks the text.
	/// </summary>
	private void fecthAwdProcess(bool isRun , int lt) {
		if (isRun) {
			NextGetTimeLab.text = SystemManager.database.GetLanguagePark ("ui_text" , "nextawdtm");
		} else {
			NextGetTimeLab.text = SystemManager.database.GetLanguagePark ("olaward" , "ableToGet");
		}
	}
	/// <summary>
	/// Repeats the band search on pt_y and claims the first band that contains it.
	/// </summary>
	public void AwdGetBtnFunction() {
		NetSocket.Request.s2c_arena curArenaData = GameDataManager.arenaData.get_arena_info_by_id(_curArenaConf["id"]._uint);
		if (curArenaData != null) {
			Cross.Variant arenagradeaward = LoadConfigManager.svrGeneralConfig.GetArenaGradeAwd();
			if (arenagradeaward != null) {
				foreach (Cross.Variant single in arenagradeaward._dct) {
					if (single ["ptmin"] <= curArenaData.pt_y && single ["ptmax"] >= curArenaData.pt_y) {
						GameDataManager.awardData.GetArenaGradeAwd(single ["id"]._uint);
						break;
					}
				}
			}
		}
	}
	#endregion
	#region 匹配功能部分
	/// <summary>
	/// Reopens the match view only while a match is pending.
	/// </summary>
	public void openmetchUI() {
		if (_metchState != metch_metchING) {
			return;
		}
		matchCtrl.ShowMatch();
	}
	/// <summary>
	/// Fills the player's side of the match view. The name and the fight count are formatted with
	/// the same arena_text template, and the win rate uses the refreshArenaUI formula without the
	/// percent sign.
	/// </summary>
	protected void onMetchOpen(NetSocket.Request.s2c_check_in_lvl_res data = null) {
		if (_curArenaConf == null) return;
		NetSocket.Request.s2c_arena curArenaData = GameDataManager.arenaData.get_arena_info_by_id(_curArenaConf["id"]._uint);
		NetSocket.Request.s2c_award_res cwin = GameDataManager.awardData.Get_cwin();
		Cross.Variant selfInfo = new Cross.Variant();
		string tmpText = SystemManager.database.GetLanguagePark ("arena" , "arena_text");
		selfInfo["name"] = PlayerManager.characterInfo.name;
		selfInfo ["name"] = DebugTrace.Printf (tmpText, new string[]{ selfInfo ["name"]._str});
		Cross.Variant achieve = LoadConfigManager.clientGeneralConfig.GetCrossWarAchieve(curArenaData.pt);
		selfInfo ["dw"] = achieve["lvl"]._str;
		selfInfo ["pt"] = curArenaData.pt;
		selfInfo ["plycnt"] = DebugTrace.Printf (tmpText, new string[]{ curArenaData.fcnt.ToString ()});
		string tmpText2 = SystemManager.database.GetLanguagePark ("arena" , "metch_winrate");
		if(curArenaData.win!=0){
			selfInfo["winrate"] = DebugTrace.Printf(tmpText2 , new string[]{(100 * curArenaData.win / (float)(curArenaData.fcnt)).ToString("f1")});
		}else{
			selfInfo["winrate"] = DebugTrace.Printf(tmpText2 , new string[]{"0"});
		}
		if (cwin != null) {
			selfInfo ["cwin"] = cwin.cwin;
		}
		matchCtrl.SetSelfInfo(selfInfo);
	}
	public void BuyCntFunction() {
		if (_curArenaConf != null) {
			buy_lvl_cnt_box();
		}		
	}
	/// <summary>
	/// Uses the shared level id when sharereptpid is set. It refuses while entries remain and needs
	/// canbuy_enter_lvl_conf. The price is costyb unless a sell plan exists, in which case it is
	/// indexed by purchases so far: bc 2 with a three-step plan uses step 2, and bc 3 shows the "no
	/// buys left" tip. It returns true only when the confirm dialog is shown.
	/// </summary>
	protected bool buy_lvl_cnt_box(int diff = 1) {
		int curLvlTpId = _curArenaConf ["battle_lvl"];
		Cross.Variant curLevelConf =  LoadConfigManager.svrLevelConfig.get_level_data ((uint)curLvlTpId);
		//转生竞技场有分享，购买竞技场次数使用共享关卡的id
		if (curLevelConf.ContainsKey ("sharereptpid")) {
			curLvlTpId = curLevelConf ["sharereptpid"]._int;
		}
		int reslt = GameDataManager.levelData.get_lvl_residue_cnt((uint)curLvlTpId);
		if(reslt > 0) {//次数不为0时不显示购买窗口
			string tmpText = SystemManager.database.GetLanguagePark ("arena" , "cantbuy");
			UIToolTipManager.Instance.ShowPopTipMessage(tmpText, PopTipMsgType.SYSMSG_TYPE_MIDMSG);	
			return false;
		}
		if(!curLevelConf.ContainsKey("canbuy_enter_lvl_conf")){
			return false;
		}
		int price = curLevelConf["canbuy_enter_lvl_conf"][0]["costyb"]._int;
		int bc = 0;
		int mcnt = GameDataManager.levelData.GetCanBuyCnt((uint)curLvlTpId);
		bc = GameDataManager.levelData.BuyCnt((uint)curLvlTpId);
		//------竞技场使用特殊的售价方案--------
		if (curLevelConf ["canbuy_enter_lvl_conf"] [0].ContainsKey ("level_sell_plan_id")) {
			uint planid = curLevelConf ["canbuy_enter_lvl_conf"] [0] ["level_sell_plan_id"];
			Cross.Variant levelSellPlan = LoadConfigManager.svrGeneralConfig.Get_level_sell_plan ();
			if (levelSellPlan != null && levelSellPlan.ContainsKey (planid)) {
				if (bc < levelSellPlan [planid] ["plan"].Length) {
					price = levelSellPlan [planid] ["plan"] [bc] ["costyb"]; 
				} else{
					string tmpText = SystemManager.database.GetLanguagePark ("arena" , "cantbuy_nobuycnt");
					UIToolTipManager.Instance.ShowPopTipMessage(tmpText, PopTipMsgType.SYSMSG_TYPE_MIDMSG);	
					return false;
				}
			}
		}
		//-----------------------------------
		Cross.Variant diffInfo = curLevelConf["diff_lvl"][diff];
		string itemname = string.Empty;
		int itemCntStr = 0;
		if(diffInfo != null && diffInfo.ContainsKey("cost") && diffInfo["cost"][0].ContainsKey("expenditm")) {
			itemname = SystemManager.database.GetLanguagePark( "itemname" , diffInfo["cost"][0]["expenditm"][0]["tpid"]._str);
			itemCntStr = diffInfo["cost"][0]["expenditm"][0]["cnt"];
		}
		string msg = string.Empty;
		// With no item cost, the message shows price and buy count; otherwise it also shows the
		// item name and count.
		if(itemCntStr == 0) {
			msg = SystemManager.database.GetLanguagePark("scriptenter" , "viptolvltip");
			msg = DebugTrace.Printf(msg,new string[]{price.ToString() , mcnt.ToString()});
		} else {
			msg = SystemManager.database.GetLanguagePark("scriptenter" , "viptolvltip_itm");
			msg = DebugTrace.Printf(msg,new string[]{price.ToString() , itemname + "*" + itemCntStr , mcnt.ToString()});
		}
		UIToolTipManager.Instance.ShowDialogTip(msg, () => {
			buyLvlCnt();
		}, null, true, "确 定", "取 消");
		return true;
	}
	public void buyLvlCnt() {
		GameDataManager.levelData.buy_lvl_cnt((uint)_curArenaConf["battle_lvl"] , 1);
	}
	//-------------s2c_metch_arena---------------
	public void OnArenaMetch(NetSocket.Request.s2c_check_in_lvl_res arenaData) {		
		_metchState = metch_metchING;
		matchCtrl.ShowMatch();
		onMetchOpen(arenaData);
	}
	//------------s2c_metched---------------------
	public void OnArenaMetched(NetSocket.Request.s2c_check_in_lvl_res data) {
		_metchState = metch_metchED;
		matchCtrl.setEnemyInfo(data);
	}
	#endregion
	#region Boss活动
	public UnityEngine.GameObject AwdRed;
	//---匹配----
	public MatchScriptCtrl matchCtrl;
	public UnityEngine.GameObject BossRankPanel;
	public CrossBossCtrl[] crossBoss;
	public BossAwdCtr bossAwdCtr;

	/// <summary>
	/// 跨服信息
	/// </summary>
	public Cross.Variant _bossDataArr;

	/// <summary>
	/// 伤害奖励列表
	/// </summary>
	private Cross.Variant _hurtArr = new Cross.Variant ();

	/// <summary>
	/// 开启时间
	/// </summary>
	private Cross.Variant tm = new Cross.Variant ();

	/// <summary>
	/// Boss等级
	/// </summary>
	private bool _isLevel = false;

	/// <summary>
	/// 显示Boss的起始索引
	/// </summary>
	private int StartIndex = 0;

	/// <summary>
	/// 左右切换箭头
	/// </summary>
	public UnityEngine.GameObject LeftArrow;
	public UnityEngine.GameObject RightArrow;

	/// <summary>
	/// boss列表长度
	/// </summary>
	private int bossLenth = 5;

	/// <summary>
	/// bossLevel临时数据
	/// </summary>
	private Cross.Variant tempBossData= null;

	/// <summary>
	/// 跨服击杀boos id数组
	/// </summary>
	private Cross.Variant _monidArr = new Cross.Variant();

	/// <summary>
	/// 打开boos排行榜
	/// </summary>
	public void OpenBossRankAwd(){
		BossRankPanel.SetActive (true);
		for (int i = 0; i < crossBoss.Length; i++) {
			crossBoss [i].isShowBossModel (false);
		}
		_createKillMonAwds ();
		_createBoosHurtTmpl (GetCurrSelectBossMid());
	}

	/// <summary>
	/// 关闭boos排行榜
	/// </summary>
	public void CloseBossRankAwd(){
		BossRankPanel.SetActive (false);
		for (int i = 0; i < crossBoss.Length; i++) {
			crossBoss [i].isShowBossModel (true);
		}
	}

	/// <summary>
	/// 刷新击杀boos item
	/// </summary>
	public void RefreshKillBoos(NetSocket.Request.s2c_bsserver_msg_res data) {
		if (data == null) {
			return;
		}
		if (data.dmglist != null && data.dmglist.Count > 0 && data.klname != string.Empty) {
			for (int i = 0; i < _monidArr.Length; i ++) {
				if (data.monid == _monidArr[i]["mid"]._int) {
					//刷新boos awd
					if(data.dmglist.Count > 0) {
						_bossDataArr [i] ["hurt"] = data.dmglist [0].name;
					}
					if(data.klname != string.Empty) {
						_bossDataArr [i] ["kill"] = data.klname;
					}
				}
			}
			_refreshKuafuBossUI ();
		}
	}

	/// <summary>
	/// 活动排行item获取boos数据 
	/// </summary>
	private void _getNewBoosInfo() {
		if (_monidArr.Length <= 0) {
			return;
		}
		foreach (Cross.Variant obj in _monidArr._dct) {
			GameDataManager.levelData.GetBSBossInfo (obj ["mid"], true);
		}
	}

	/// <summary>
	/// 跨服活动 boos item 创建
	/// </summary>
	private void _createBossTmpl() {
		if (_bossDataArr.Length > 0) {
		}
	}
	/// <summary>
	/// 跨服活动 缓存
	/// </summary>
	private void _cacheBossData(){
		if (_monidArr == null || _monidArr.Length <= 0) {
			return ;
		}
		if (_bossDataArr == null) {
			_bossDataArr = new Cross.Variant ();
		}
		for (int i = 0; i < _monidArr.Length; i++) {
			string modelId = string.Empty;
			Monster monster = SystemManager.database.GetMonster(_monidArr[i]["mid"]._int);
			if(monster != null) {
				modelId = monster.modelId.ToString();
			}
		
			Cross.Variant bossconf = LoadConfigManager.clientGeneralConfig.getWorldBossConfById(_monidArr[i]["mid"]._int , PlayerManager.characterInfo);
			Cross.Variant boosServerInfo = GameDataManager.levelData.GetBSBossInfo(_monidArr[i]["mid"]._uint , false);
			Cross.Variant boosdropinfo = _getBoosDrupData(_monidArr[i]["mid"]._uint);
			Cross.Variant itm = APP.createGroup(new object[]{"itm" , boosdropinfo});
			if (bossconf == null || boosdropinfo == null) {
				return;
			}
			_bossDataArr.pushBack (APP.createGroup (new object[] { "mid", _monidArr [i] ["mid"],
				"img", modelId,"lvl","LV."+ bossconf["level"]._str, "awds",itm, "_x",_monidArr[i]["x"], "_y",_monidArr[i]["y"]}));
			// Last damage leader and killer are copied from cached server info when both keys
			// exist.
			if (boosServerInfo != null && boosServerInfo.ContainsKey ("dmglist") && boosServerInfo.ContainsKey ("klname")) {
				if (boosServerInfo ["dmglist"].Length > 0) {
					_bossDataArr [i] ["hurt"] = boosServerInfo ["dmglist"] [0] ["name"]._str;
				}
				_bossDataArr [i] ["kill"] = boosServerInfo ["klname"]._str;
			}
		}
	}
	//创建 伤害奖励部分
	private void _createBoosHurtTmpl(uint mid = 0) {
		if (_hurtArr.ContainsKey ("mid") && mid == _hurtArr ["mid"]._uint ) { //判断是否是boss击杀奖励,内存缓存优化
			return;
		}
		_hurtArr = new Cross.Variant ();
		if(mid == 0 && _monidArr.Length >0) {
			mid = _monidArr[mid]["mid"];
		}
		
		string img = string.Empty;
		Cross.Variant killmonAwd = LoadConfigManager.svrGeneralConfig.GetKillmonawd (mid);
		if (killmonAwd != null && killmonAwd.ContainsKey("awd")) {
			for (int i = 0; i < killmonAwd["awd"].Length; i++) {
				uint rewardId = killmonAwd["awd"][i]["itm"][0]["id"]._uint;
				Cross.Variant pkgInfo = LoadConfigManager.clientGeneralConfig.GetDropItmpkg (rewardId);
				if (pkgInfo == null) {
					continue;
				}
				Cross.Variant realAwd = new Cross.Variant();
				foreach (Cross.Variant single in pkgInfo["itm"]._dct) {
					if (single.ContainsKey ("attchk")) {
						if (checks.is_attchk (single ["attchk"], PlayerManager.characterInfo)) {
							realAwd.pushBack(single);
						}
					} else {
						realAwd.pushBack(single);
					}
				}
				_hurtArr.pushBack(APP.createGroup (new object[] { "awd", realAwd,
					"minidx", killmonAwd["awd"][i]["min"], 
					"maxidx",killmonAwd["awd"][i]["max"], "img", img}));
			}
		}
		// The mid is stored on the rows, both for the cache check above and for bossAwdCtr.
		_hurtArr ["mid"] = mid;
		bossAwdCtr.InitRankItems(_hurtArr);
		//获取宝箱信息
		Cross.Variant boosdropinfo = _getBoosDrupData(mid);
		if(boosdropinfo != null) {
			bossAwdCtr.InitBossDrop(boosdropinfo);
		}
	}
	//刷新跨服活动界面（排行榜item被选中时候）
	private void _refreshKuafuBossUI(uint mid = 0) {
		if (gameObject.activeSelf) {
			if (_bossDataArr != null && _bossDataArr.Length > 0) {
				SetBoosInfo (_bossDataArr);
			}
			_isLvlOpen (null);

		}
	}
	//活动开启时间和等级设置
	private void _isLvlOpen(Cross.Variant data) {
		if (tm == null || tm.Length == 0)
			return;
		uint conflvl = LoadConfigManager.clientGeneralConfig.GetCommonConf ("bslvl")._uint;
		uint curlvl = PlayerManager.characterInfo.level;
		long cur_time = NetSocket.Connection.cur_server_tm;
		Cross.Variant startAndEndTimes = ConfigUtility.get_tmchk_time (NetSocket.Connection.cur_server_tm, tm._arr [0], (int)GameDataManager.activityData.firstracttmt, (int)GameDataManager.activityData.combracttm);

		if (curlvl >= conflvl && cur_time >= startAndEndTimes ["stm"] && cur_time <= startAndEndTimes["etm"]) {
			EnterBossBtn.isEnabled = true;
		} else {
			EnterBossBtn.isEnabled = false;
		}
		if (curlvl >= conflvl && _isLevel) {
			_isLevel = false;
		}
	}
	/// <summary>
	/// 参加活动按钮功能
	/// </summary>
	public void EnterBossFunction(){
		if(showBSBoss ()) {
			uint mapid = LoadConfigManager.clientGeneralConfig.GetCommonConf ("ltpid")._uint;
			GameDataManager.levelData.check_in_bs_boss(mapid, 1);
		}
	}
	//--------------------活动时间限制-------------
	private bool showBSBoss(){
		return true;
	}
	//Boss的基本信息
	public void SetBoosInfo(Cross.Variant bossData) {
		if (bossData == null) {
			bossData = tempBossData;
			if(bossData == null)
				return;
		}
		tempBossData = bossData;
		bossLenth = bossData.Length;
		const int MaxShowNum = 3;
		for (int i = 0; i < MaxShowNum; i++) {
			crossBoss [i].SetBossInfo (bossData [i +StartIndex]);
		}
		crossBoss [0].OnClickBg ();	
		// With 5 bosses, StartIndex 0 shows only the right arrow, 2 shows only the left, and 1
		// shows both.
		if (StartIndex <= 0) {
			LeftArrow.SetActive (false);
			RightArrow.SetActive (true);
		} else if (StartIndex + MaxShowNum >= bossLenth) {
			LeftArrow.SetActive(true);
			RightArrow.SetActive (false);
		} else {
			LeftArrow.SetActive(true);
			RightArrow.SetActive (true);
		}
	}

	public void MoveLeft(){
		if (StartIndex > 0) {
			StartIndex--;
		}
		SetBoosInfo (null);
	}

	public void MoveRight(){
		// 3 is the number of visible slots, matching MaxShowNum.
		if (StartIndex + 3 < bossLenth) {
			StartIndex++;
		}
		SetBoosInfo (null);
	}

	/// <summary>
	/// Returns the mid of the first selected slot, or 0, which _createBoosHurtTmpl maps to the
	/// first cached boss.
	/// </summary>
	public uint GetCurrSelectBossMid(){
		foreach (CrossBossCtrl single in crossBoss) {
			if(single.isSelect){
				return single.mid;
			}
		}
		return 0;
	}
	//击杀奖励显示
	private void _createKillMonAwds() {
		Cross.Variant awds = _getBossDataById();
		if (awds != null) {
			bossAwdCtr.InitLastHit (awds);
		}
	}
	private void _setUIShow(string id) {
		UnityEngine.Debug.Log ("1");
	}
	private uint _getRadioIdx(string id) {
		if (id == "singleBtn") {
			return 0;
		} else if (id == "kuafBossbtn") {
			return 1;
		}
		return 0;
	}
	//注意底层对应的id和svrlevel定义的是相反的
	private string _getRadioXmlId(uint idx) {
		if (idx == 0) {
			return "singleBtn"; //默认是单服
		} else if (idx == 1 ) {
			return "kuafBossbtn";
		} 
		return string.Empty;
	}
	//------------------------------------
	/// <summary>
	/// //---itembox
	/// </summary>
	/// <returns>The boss data by identifier.</returns>
	private Cross.Variant _getBossDataById() {
		RoleInfo roleInfo = PlayerManager.characterInfo;
		Cross.Variant t = LoadConfigManager.clientGeneralConfig.GetMultiLvlConf (LoadConfigManager.clientGeneralConfig.GetCommonConf ("ltpid")._int, (int)roleInfo.camp); //非arena的boss配置
		if (t == null) {
			return null;
		}
		Cross.Variant awdConf = null;
		if (!t.ContainsKey ("diff") || !t ["diff"] [0].ContainsKey ("dropex")) {//检测是否有击杀奖励
			return null;
		}
		if (t ["diff"] [0] ["dropex"].Length == 0) {
			return null;
		}
		Cross.Variant awds = t ["diff"] [0] ["dropex"];
		if (awds.Length > 1) {
			foreach (Cross.Variant single in awds._dct) {
				if (single.ContainsKey ("attchk") && _checkAwdAtt (single ["attchk"])) {
					awdConf = single;
					break;
				}
			}
		} else {
			awdConf = awds [0];
		}
		if (awdConf == null) {
			return null;
		}
		return awdConf["itm"];
	}
	/// <summary>
	/// Fails only when the role has the named property and its value differs from lvl. Unknown
	/// property names are ignored, and an empty check passes.
	/// </summary>
	protected bool _checkAwdAtt (Cross.Variant atkChk) {
		RoleInfo roleInfo = PlayerManager.characterInfo;
		bool bRet = true;
		foreach (Cross.Variant singleck in atkChk._dct) {
			if (roleInfo.hasOwnProperty (singleck ["name"]._str) && roleInfo.get_value (singleck ["name"]._str) != singleck ["lvl"]._int) {
				bRet = false;
				break;
			}
		}
		return bRet;
	}

	/// <summary>
	/// Logs an error and returns null when no boss description exists.
	/// </summary>
	private Cross.Variant _getBoosDrupData(uint mid) {
		Cross.Variant bossdata = LoadConfigManager.clientGeneralConfig.getBossDesc2 ((int)mid , PlayerManager.characterInfo);
		if (bossdata != null) {
			return bossdata;
		}
		UnityEngine.Debug.LogError ("bossdata  is null !!  ");
		return null;
	}

	private void _setKuafuBossRule() {
		string strTmp = SystemManager.database.GetLanguagePark ("arena" , "arena_boss_rule");
	}
		
	/// <summary>
	/// 活动界面默认显示的bossid。
	/// </summary>
	private void _cacheMonId() {
		uint mapId = LoadConfigManager.clientGeneralConfig.GetCommonConf("ltpid")._uint;
		Cross.Variant levelData = LoadConfigManager.svrLevelConfig.get_level_data (mapId);
		if (levelData == null)
			return;
		if(levelData.ContainsKey("tmchk")) {
			tm = levelData["tmchk"];
		}
		if(levelData.ContainsKey("diff_lvl") && levelData["diff_lvl"][1].ContainsKey("map")) {
			Cross.Variant trigger = levelData["diff_lvl"][1]["map"][0];
			if(trigger.ContainsKey("trigger")) {
				if(trigger["trigger"][0].ContainsKey("addmon")) {
					_monidArr = trigger["trigger"][0]["addmon"][0]["m"];
				}
			}
		}
	}
	#endregion
    /// <summary>
    /// Resets the remembered tab to the first one and turns every toggle off, so the next enable
    /// starts clean.
    /// </summary>
    protected override void OnDisable ()
    {
		base.OnDisable();
		CurrentToggles = 0;
		for (int i = 0; i < toggles.Length; i++) {
			toggles [i].Set (false);
		}
    }
	public void Close(){
		ShowPad (false);
	}
}
