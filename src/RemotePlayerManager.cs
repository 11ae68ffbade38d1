/*
 * Tracks the other players on the current map from server messages, using three tables: enter
 * notices keyed by cid, full info keyed by iid, and controllers keyed by iid. An enter notice
 * whose player has no cached info, or whose rev differs, is asked for again through
 * AskRemotePlayer; AddRemotePlayer merges the reply with the stored notice and then spawns or
 * updates a controller. While SystemManager.IsChangingMap is set, enter and respawn messages are
 * held, and OnChangeMapFin replays them after the additive scene load. Player info queries are
 * cached with an expiry and a pending callback per cid, and name-to-cid lookups share one request
 * per name. Move and skill messages drive the controllers, and a followed player's moves also
 * steer the local player.
 */
using System;
using System.Collections.Generic;
using NetSocket;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// Awake sets the singleton and OnDestroy clears it, so Instance is null before Awake runs and
/// after the object is destroyed.
/// </summary>
public class RemotePlayerManager : MonoBehaviour {
	
	public GameObject remotePlayerParent;
	public Action<uint, s2c_query_ply_info_res> backAct;
	/// <summary>
	/// Spawn adds entries, and OnRemotePlayerLeave and Dispose remove them.
	/// </summary>
	public Dictionary<uint, RemotePlayerController> RemotePlayerControllers = new Dictionary<uint, RemotePlayerController>();
	/// <summary>
	/// Keyed by cid, not iid; AddRemotePlayer finds a reply's iid through the cid stored here.
	/// </summary>
	public Dictionary<uint, RemotePlayerEnter> RemotePlayerEnterInfos = new Dictionary<uint, RemotePlayerEnter>();
	/// <summary>
	/// Keyed by iid; the rev kept here decides in RemotePlayerEnter whether a player must be asked
	/// for again.
	/// </summary>
	public Dictionary<uint, RemotePlayerInfo> RemotePlayerInfos = new Dictionary<uint, RemotePlayerInfo>();
	
	/// <summary>
	/// Both waiting collections fill only while IsChangingMap is set, and OnChangeMapFin drains and
	/// clears them.
	/// </summary>
	public Dictionary<uint, RemotePlayerEnter> WaitingRemotePlayerEnterInfos = new Dictionary<uint, RemotePlayerEnter>();
	public List<PlayerRespawnInfo> WaitingPlayerRespawnInfo = new List<PlayerRespawnInfo>();

	/// <summary>
	/// Both caches are keyed by cid, and each entry's tm is its expiry. Replies with svrid &gt; 0
	/// or a non-empty svrnm go to _bsPlayerInfoCache, and all other replies go to _playInfoCache.
	/// </summary>
	public Dictionary<uint, playInfoCacheC> _playInfoCache = new Dictionary<uint, playInfoCacheC>();
	public Dictionary<uint, playInfoCacheC> _bsPlayerInfoCache = new Dictionary<uint, playInfoCacheC>();
	/// <summary>
	/// on_query_ply_info_res adds this to the timer reading to set an entry's expiry, and
	/// GetPlayerInfoByCid compares a later reading with it.
	/// </summary>
	int _Interval = 1200000;
	
	private static RemotePlayerManager _instance;

	/// <summary>
	/// Name to cid, filled by on_query_ply_info_res and by on_get_user_cid_res when cid &gt; 0;
	/// get_player_cid_by_name reads only this table.
	/// </summary>
	Dictionary<string , uint> _playercid = new Dictionary<string, uint>();
	Dictionary<string , uint> bs_playercid = new Dictionary<string, uint>();
	Dictionary<uint ,PlayerQueryInfoCBs[]> _playerQueryInfoCBs = new Dictionary<uint, PlayerQueryInfoCBs[]>();
	Dictionary<uint ,PlayerNameCBs[]> _playerNameCBs = new Dictionary<uint, PlayerNameCBs[]>();
	/// <summary>
	/// Holds one pending callback per cid, and a later request replaces it. on_query_ply_info_res
	/// calls it without removing it, so it also runs for any later reply for that cid.
	/// </summary>
	public Dictionary<uint ,Action<uint , s2c_query_ply_info_res>> backActlist = new Dictionary<uint , Action<uint,s2c_query_ply_info_res>>();
	public Dictionary<uint ,Action<uint , s2c_query_ply_info_res>> bs_backActlist = new Dictionary<uint , Action<uint,s2c_query_ply_info_res>>();
	/// <summary>
	/// While a name is a key here, a cid lookup for it is in flight, and later callers only queue
	/// their callback.
	/// </summary>
	Dictionary<string , List<Action<string , uint>>> _playerCidCBs = new Dictionary<string , List<Action<string , uint>>>();
	public static RemotePlayerManager Instance {
		get{
			return _instance;
		}
	}

	/// <summary>
	/// iid of the remote player the local player follows; 0 means none.
	/// </summary>
	uint followId = 0;

	private delegate void PlayerQueryInfoCBs(uint cid , s2c_query_ply_info_res data);
	private delegate void PlayerNameCBs(uint cid , string name);

	void Awake(){
		_instance = this;
	}
	
	void OnDestroy(){
		_instance = null;
	}
	
	/// <summary>
	/// The player goes to another map: the old map's players go, and players entering while the
	/// new map loads wait for OnChangeMapFin.
	/// </summary>
	public void OnChangeMap(s2c_change_map msg){
		// The flag is set before the old players are removed and the load starts, so messages that
		// arrive in between are queued instead of applied.
		SystemManager.IsChangingMap = true;
		Dispose();
		StartCoroutine(LoadMap(msg.map));
	}

	System.Collections.IEnumerator LoadMap(uint map){
		// Loads the scene named "map" plus the id, so map 3 gives "map3"; the mode is additive, so
		// the scenes already loaded stay.
		yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("map" + map, UnityEngine.SceneManagement.LoadSceneMode.Additive);
		// Cleared before OnChangeMapFin, because the AddRemotePlayer replies to the requests it
		// sends are dropped while the flag is still true.
		SystemManager.IsChangingMap = false;
		MapManager.Instance.currentId = map;
		OnChangeMapFin();
		// The loading is over: what waited for it runs once (an event's travel then kills the monsters there).
		System.Action over = SystemManager.Loading.LoadOverAct;
		// The action is cleared before it runs, so it runs once, and an action set from inside it
		// stays for the next load.
		SystemManager.Loading.LoadOverAct = null;
		if (over != null) over();
	}

	public void OnChangeMapFin(){
		
		List<uint> iidList = new List<uint>();
		
		// A queued notice replaces a stored one with the same cid, and every queued cid is asked
		// for again whatever its rev.
		foreach(KeyValuePair<uint, RemotePlayerEnter> kvp in WaitingRemotePlayerEnterInfos){
			RemotePlayerEnterInfos[kvp.Key] = kvp.Value;
			iidList.Add(kvp.Key);
		}
		
		WaitingRemotePlayerEnterInfos.Clear();
		
		if(iidList.Count>0){
			AskRemotePlayer(iidList);
		}
		
		// Respawns reach only the controllers present now, and the Clear below discards the rest.
		for(int t =0 ; t < WaitingPlayerRespawnInfo.Count ; t++){
			if(RemotePlayerControllers.ContainsKey(WaitingPlayerRespawnInfo[t].iid))
				RemotePlayerControllers[WaitingPlayerRespawnInfo[t].iid].WhenReSpawn(WaitingPlayerRespawnInfo[t]);
		}
		WaitingPlayerRespawnInfo.Clear();
	}
	
	/// <summary>
	/// Queued while the map changes; otherwise it applies only if a controller exists for pr.iid.
	/// </summary>
	public void RemotePlayerRelive(PlayerRespawnInfo pr){
		if(SystemManager.IsChangingMap == true)
		{
			WaitingPlayerRespawnInfo.Add(pr);
		}
		else
		{
			if(RemotePlayerControllers.ContainsKey(pr.iid))
				RemotePlayerControllers[pr.iid].WhenReSpawn(pr);
		}
	}
	
	public void RemotePlayerEnter(s2c_player_enter_zone msg){

		List<uint> iidList = new List<uint>();

		// When one message holds the same cid twice, the later notice wins.
		for(int i = 0 ; i < msg.pary.Count ; i++){
			RemotePlayerEnter re = msg.pary[i];

			if(SystemManager.IsChangingMap == true)
			{
				WaitingRemotePlayerEnterInfos[re.cid] = re;
			}
			else
			{
				// Adding or replacing gives the same result as a plain indexer assignment.
				if(!RemotePlayerEnterInfos.ContainsKey(re.cid)) {
					RemotePlayerEnterInfos.Add(re.cid , re);
				} else {
					RemotePlayerEnterInfos[re.cid] = re;
				}
				
				if(RemotePlayerInfos.ContainsKey(re.iid)){
					// With rev 4 cached, a notice with rev 5 puts its cid on the ask list, while a
					// notice with rev 4 updates the controller straight from the notice with no
					// network request.
					if(re.rev != RemotePlayerInfos[re.iid].rev){
						iidList.Add(re.cid);
					}else{
						UpdateRemotePlayer(re);
					}
				}else{
					iidList.Add(re.cid);
				}
			}
		}
		// Only one request is sent per message, holding all the cids that need full info.
		if(iidList.Count>0){
			AskRemotePlayer(iidList);
		}
	}
	
	
	/// <summary>
	/// Reply to AskRemotePlayer, dropped whole while the map changes. Only players that have a
	/// stored enter notice are taken. The reply object itself is stored, so the notice fields
	/// copied over it below are also what Spawn or UpdateRemotePlayer receives.
	/// </summary>
	public void AddRemotePlayer(s2c_player_show_info msg) {
		if(SystemManager.IsChangingMap == true)
		{
			return;
		}
		//full info
		for(int i = 0 ; i < msg.pary.Count ; i++){
			bool needspawn = false;
			RemotePlayerInfo info = msg.pary[i];
			if(RemotePlayerEnterInfos.ContainsKey(info.cid)){
				RemotePlayerEnter enter = RemotePlayerEnterInfos[info.cid];
				if(!RemotePlayerInfos.ContainsKey(enter.iid)) {
					RemotePlayerInfos.Add(enter.iid , info);
					needspawn = true;
				} else {
					RemotePlayerInfos[enter.iid] = info;
				}
				
				RemotePlayerInfos[enter.iid].iid = enter.iid;
				RemotePlayerInfos[enter.iid].cid = enter.cid;
				RemotePlayerInfos[enter.iid].isdie = enter.isdie;
				// The notice's map x and y go to the world x and z.
				RemotePlayerInfos[enter.iid].pos = new Vector3(enter.x,1000,enter.y);
				RemotePlayerInfos[enter.iid]._speed = enter.speed;
				RemotePlayerInfos[enter.iid].face = enter.face;
				RemotePlayerInfos[enter.iid].invisible = enter.invisible;
				RemotePlayerInfos[enter.iid].lvlsideid = enter.lvlsideid;
				RemotePlayerInfos[enter.iid].in_pczone = enter.in_pczone;
				RemotePlayerInfos[enter.iid].ghost = enter.ghost;
				RemotePlayerInfos[enter.iid].hp = (int)enter.hp;
				RemotePlayerInfos[enter.iid].max_hp = (int)enter.max_hp;
				RemotePlayerInfos[enter.iid].max_dp = (int)enter.max_dp;
				RemotePlayerInfos[enter.iid].mlmisid = enter.mlmisid;
				RemotePlayerInfos[enter.iid].follow = enter.follow;
				RemotePlayerInfos[enter.iid].rev = enter.rev;
				RemotePlayerInfos[enter.iid].states = enter.states;
				// An iid seen for the first time gets a new controller; an iid already known
				// refreshes its existing one.
				if(needspawn){
					Spawn(info);
				}else{
					info.iid = enter.iid;
					UpdateRemotePlayer(info);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only if the caster has a controller that is valid, initialised and not hidden, has no
	/// shield, and casts a nonzero skill id found in the database. A to_iid of 0 is a cast on the
	/// ground at targetx and targety.
	/// </summary>
	public void HandleCastSkill(uint frm_iid , uint to_iid , uint skillid,int hp,msg_jump jump,msg_fly fly,msg_telep telep , uint targetx = 0, uint targety = 0){
		RemotePlayerController rpc = null;
		if (RemotePlayerControllers.TryGetValue(frm_iid, out rpc)) {
			if(rpc.IsValid() && rpc.IsInitialedAndNotHide() && !rpc.IsShield() && skillid != 0){
				SkillTemplate s = SystemManager.database.GetSkill((int)skillid);
				
				if(s == null)
					return;
					
				if(to_iid == 0){
					rpc.components.skillmgr.AttackTarget(null , s , jump , fly , telep , targetx , targety);
				}else{
					// The three target checks are separate ifs, so a to_iid found in none of the
					// tables plays nothing.
					if(RemotePlayerControllers.ContainsKey(to_iid)) {
						rpc.components.skillmgr.AttackTarget(RemotePlayerControllers[to_iid] , s , jump , fly , telep);
					}
					//attack me
					if(PlayerManager.Instance.PlayerController != null && PlayerManager.Instance.PlayerController.IID == to_iid){
						rpc.components.skillmgr.AttackTarget(PlayerManager.Instance.PlayerController , s , jump , fly , telep);
					}
					//attack monster
					MonsterController mc = null;
					if (MonsterManager.Instance.MonsterControllers.TryGetValue(to_iid, out mc)) {
						// If the caster is the player being followed and the local player isn't
						// attacking, the local player locks onto the same monster.
						if(followId > 0 && followId == frm_iid) {
							if(PlayController.Instance.ObState != ObjectState.Attack) {
								PlayController.Instance.components.skillmgr.StartLockEnemyAI(mc);
							}
						}
						rpc.components.skillmgr.AttackTarget(MonsterManager.Instance.MonsterControllers[to_iid] , s , jump , fly , telep);
					}
				}
			}
		}
	}
	
	public void SetFollowTarget(uint iid){
		followId = iid;
	}
	
	public bool isFollowIng(){
		return followId != 0;
	}
	/// <summary>
	/// Ends following once the followed player's controller is gone, for example after it leaves or
	/// the map changes, and stops the local player.
	/// </summary>
	public void DocheckFollow()
	{
		if( followId > 0 && RemotePlayerControllers.ContainsKey(followId) == false )
		{
			followId = 0;
			PlayController.Instance.components.locomotor.Stop() ;
		}
	}
	public uint GetFollowId(){
		return followId;
	}
	
	/// <summary>
	/// Joystick moves send the controller straight to the destination divided by 100; other moves
	/// pass the whole message to the locomotor. A followed player's move also walks the local
	/// player there, unless the local player is attacking.
	/// </summary>
	public void HandleRemotePlayerMove(s2c_move msg)
	{
		if(RemotePlayerControllers.ContainsKey(msg.iid))
		{
		

			if(RemotePlayerControllers[msg.iid].components != null && RemotePlayerControllers[msg.iid].components.locomotor != null)
			{
				if(msg.is_rocker)
					RemotePlayerControllers[msg.iid].components.locomotor.MoveTo(new Vector3(msg.to_x / 100.0f , 20, msg.to_y / 100.0f) , false , null , true);
				else
					RemotePlayerControllers[msg.iid].components.locomotor.onMsgMoveTo(msg);
			}
		
			if(followId > 0 && followId == msg.iid )
			{	
				if(PlayController.Instance.ObState != ObjectState.Attack)
				{	
					// For example, to_x 2550 becomes 25.5f and then 25, because the cast
					// truncates.
					uint xvalue = (uint)( (float)msg.to_x / 100.0f)  ;
					uint yvalue = (uint)( (float)msg.to_y / 100.0f)  ;
					
					// The mount is shown first if the local player owns one.
					if(PlayController.Instance.components.mount.HasMunt())
					{
						PlayController.Instance.CheckAndShowMount();
					}
	
					// The local player walks only if the cell is walkable; otherwise the follow
					// move is skipped.
					if(MapManager.Instance.IsWalkAble((int)xvalue , (int)yvalue))
					{
						PlayController.Instance.components.aiMgr.MoveToPt(xvalue , yvalue);	
					}
				}
			}
		}
	}
	
	public void HandleRemoteStopMove(s2c_stop msg)
	{
		if(RemotePlayerControllers.ContainsKey(msg.iid))
		{
			
			var rvc = RemotePlayerControllers[msg.iid].GetReadyBc();
			if (rvc == null || !rvc.IsValid()) return;
			
			// Builds a path from the current position to the stop point and passes the previous
			// path list into findPath.
			rvc.components.locomotor._curMovePath = MapManager.Instance.findPath(new Point(rvc.CacheTrans.position.x, rvc.CacheTrans.position.z), new Point(msg.x , msg.y) , rvc.components.locomotor._curMovePath);
			
			// With no path or just one point there is nothing to walk, so the remote player stops,
			// and so does a follower that isn't attacking.
			if(rvc.components.locomotor._curMovePath == null || rvc.components.locomotor._curMovePath.Count <= 1)
			{
				if(followId > 0 && followId == msg.iid)
				{
					if(PlayController.Instance.ObState != ObjectState.Attack)
					{
						PlayController.Instance.components.locomotor.Stop();
					}
				}
				rvc.components.locomotor.Stop();
				return;
			}
			
		
			long tmnow = Connection.cur_server_ms_tm;
			// Time since msg.tm, divided by 1000 with truncation. For example, now 10500 and tm
			// 7500 give 3, which moveOnPath gets as its offset.
			long tmoss = (tmnow - (long)((ulong)msg.tm))/1000;
			rvc.components.locomotor.moveOnPath(rvc.components.locomotor._curMovePath , (int)tmoss , -1 , true);
			
			if(followId > 0 && followId == msg.iid){
				if(PlayController.Instance.ObState == ObjectState.Attack){
					
					// While attacking, the follower moves only if it is more than 3 units away
					// from the followed player.
					if(Vector3.Distance(PlayController.Instance.MainObject.transform.position, rvc.transform.position) > 3f ){
						
						PlayController.Instance.components.locomotor.moveOnPath(rvc.components.locomotor._curMovePath , (int)tmoss , -1 , true);
					}
				}else{
					
					PlayController.Instance.components.locomotor.moveOnPath(rvc.components.locomotor._curMovePath , (int)tmoss , -1 , true);
				}
			}
		}
	}

	/// <summary>
	/// The list holds cids, since every caller here builds it from cids.
	/// </summary>
	public void AskRemotePlayer(List<uint> iidList)
	{
		c2s_get_player_show_info msg = new c2s_get_player_show_info();
		msg.cidary = iidList;
		NetworkManager.ClientHandle.Send(msg);
	}
	
	/// <summary>
	/// The new controller goes into this table and into PlayerManager's iid and cid tables before
	/// rpc.Spawn runs.
	/// </summary>
	public void Spawn(RemotePlayerInfo info)
	{
		GameObject go = new GameObject();
		go.name = "RemotePlayer_"+info.iid;
		go.transform.parent = remotePlayerParent.transform;
		
		RemotePlayerController rpc = go.AddComponent<RemotePlayerController>();
		
		if(RemotePlayerControllers.ContainsKey(info.iid))
			RemotePlayerControllers[info.iid] = rpc;
		else
			RemotePlayerControllers.Add(info.iid , rpc);
		
		if(PlayerManager.Instance.Recipients.ContainsKey(info.iid))
			PlayerManager.Instance.Recipients[info.iid] = rpc;
		else
			PlayerManager.Instance.Recipients.Add(info.iid , rpc);

		if(PlayerManager.Instance.Recipients_ply.ContainsKey(info.cid))
			PlayerManager.Instance.Recipients_ply[info.cid] = rpc;
		else
			PlayerManager.Instance.Recipients_ply.Add(info.cid , rpc);
		
		rpc.Spawn(info);
	}
	
	public void OnOtherEquipChange(s2c_other_eqp_change msg)
	{
		// Equipment changes for a controller whose components aren't initialised yet are dropped.
		if(RemotePlayerControllers.ContainsKey(msg.iid) && RemotePlayerControllers[msg.iid].IsCompInitialed_get) {
			if(msg.rmv != null) {
				RemotePlayerControllers[msg.iid].components.attr.RemoEqp(msg.rmv);
			}
			
			if(msg.add != null) {
				RemotePlayerControllers[msg.iid].components.attr.AddEqp(new List<EquipInfo>(){msg.add});
			}
		}
	}
	
	public void UpdateRemotePlayer(RemotePlayerInfo info)
	{
		if(RemotePlayerControllers.ContainsKey(info.iid)){
			RemotePlayerControllers[info.iid].UpdateRemotePlayer(info);
		}
	}
	
	public void UpdateRemotePlayer(RemotePlayerEnter info)
	{
		if(RemotePlayerControllers.ContainsKey(info.iid)){
			RemotePlayerControllers[info.iid].UpdateRemotePlayer(info);
		}
	}
		
	/// <summary>
	/// in_pczone is updated in the stored info even if there is no controller; hp goes through
	/// UpdateDamage, and a death sets the controller's flag.
	/// </summary>
	public void UpdateHpValues(s2c_attchange msg)
	{
		if(RemotePlayerInfos.ContainsKey(msg.iid)) {
			if(msg.in_pczone != null) {
				RemotePlayerInfos[msg.iid].in_pczone = msg.in_pczone._bool;
			}
		}

		if(RemotePlayerControllers.ContainsKey(msg.iid)){
			if(msg.hpchange != null) {
				UpdateDamage(msg);
				
				if(msg.hpchange.die) {
					RemotePlayerControllers[msg.iid].SetDeathFlag(true);
				}
			}
		}
	}
	
	public void UpdateDamage(s2c_attchange msg)
	{
		if(RemotePlayerControllers.ContainsKey(msg.iid) && msg.hpchange != null){
			if( RemotePlayerControllers[msg.iid].IsValidToSee()) {
				RemotePlayerControllers[msg.iid].components.health.OnHpChange(msg.hpchange);
				// The hit effect plays only for damage (negative hpadd) dealt by the local
				// character.
				if(msg.hpchange.hpadd < 0 && msg.hpchange.frm_iid == PlayerManager.characterInfo.iid)
				{
					RemotePlayerControllers[msg.iid].PlayHitSkillEffect((int)msg.hpchange.sid);
				}
			}
		}
	}

	/// <summary>
	/// Same steps as UpdateDamage, with the iid and hp change passed in separately.
	/// </summary>
	public void UpdateHpChange(uint iid , msg_hpchange hpchange)
	{
		if(RemotePlayerControllers.ContainsKey(iid) && hpchange != null){
			if( RemotePlayerControllers[iid].IsValidToSee()) {
				RemotePlayerControllers[iid].components.health.OnHpChange(hpchange);
				if(hpchange.hpadd < 0 && hpchange.frm_iid == PlayerManager.characterInfo.iid)
				{
					RemotePlayerControllers[iid].PlayHitSkillEffect((int)hpchange.sid);
				}
			}
		}
	}
	
	/// <summary>
	/// Linear scan over the stored infos; it returns 0 when no info has this cid.
	/// </summary>
	public uint get_iid_by_cid(uint cid)
	{
		foreach(uint key in RemotePlayerInfos.Keys){
			if(RemotePlayerInfos[key].cid == cid){
				return RemotePlayerInfos[key].iid;
			}
		}
		
		return 0;
	}
	
	public RemotePlayerInfo get_player_by_iid(uint iid)
	{
		if(RemotePlayerInfos.ContainsKey(iid))
			return RemotePlayerInfos[iid];
		
		return null;
	}
	
	public RemotePlayerEnter get_player_by_cid(uint cid)
	{
		if(RemotePlayerEnterInfos.ContainsKey(cid))
			return RemotePlayerEnterInfos[cid];
		
		return null;
	}
	
	public void HandleSkillUnderAttck(s2c_single_skill_res msg)
	{
		if(RemotePlayerControllers.ContainsKey(msg.to_iid)) {
			
			// A skill cast on oneself shows no under-attack reaction.
			if(msg.frm_iid != msg.to_iid)
			{
				RemotePlayerControllers[msg.to_iid].HandleUnderAttack();
			}
			
			if(msg.states != null) {
				RemotePlayerControllers[msg.to_iid].AddStates(new List<msg_state_par>(){msg.states});
			}
		}
	}
	
	/// <summary>
	/// Removes the player from info, controllers and Recipients; its enter notice stays.
	/// </summary>
	public void OnRemotePlayerLeave(uint iid)
	{
		if(RemotePlayerControllers.ContainsKey(iid))
		{
			RemotePlayerControllers[iid].OnLeave();
			RemotePlayerInfos.Remove(iid);
			RemotePlayerControllers.Remove(iid);
			PlayerManager.Instance.Recipients.Remove(iid);
		}
	}
	
	/// <summary>
	/// The loop removes only from Recipients, never from RemotePlayerControllers, so iterating that
	/// dictionary here is allowed.
	/// </summary>
	public void Dispose(){
		foreach(var kvp in RemotePlayerControllers){
			if ( PlayerManager.Instance.Recipients.ContainsKey(kvp.Value.IID)  ){
					PlayerManager.Instance.Recipients.Remove(kvp.Value.IID);
			}
			if ( RemotePlayerControllers.ContainsKey(kvp.Value.IID) ){
				RemotePlayerControllers[kvp.Value.IID].RemoveFromScene();
			}
		}
		
		RemotePlayerInfos.Clear();
		RemotePlayerControllers.Clear();
		RemotePlayerEnterInfos.Clear();
	}

	/// <summary>
	/// A cid of 0 sends nothing. tp is sent only if it is &gt; 0, so the default -1 sends none, and
	/// bslvl and needdb are set on the request only when true.
	/// </summary>
	public void query_ply_info(uint cid , int tp = -1 , bool bslvl = false , bool needdb = false) {
		c2s_query_ply_info query = new c2s_query_ply_info();
		if(cid == 0)
			return;
		if (_playerQueryInfoCBs.ContainsKey(cid)) {
			_playerQueryInfoCBs.Remove(cid);
		}
		_playerQueryInfoCBs.Add (cid, null);
		query.cid = cid;
		if(tp > 0)
			query.tp = (uint)tp;
		Cross.Variant bs_Vaild = new Cross.Variant();
		if(bslvl){
			bs_Vaild._bool = bslvl;
			query.bslvl = bs_Vaild;
		}

		Cross.Variant needdb_b = new Cross.Variant();
		if(needdb){
			needdb_b._bool = needdb;
			query.needdb = needdb_b;
		}
		NetworkManager.ClientHandle.Send (query);
	}

	/// <summary>
	/// Each reply starts a new cache entry that expires at the timer reading plus _Interval, runs
	/// the pending callback for its cid, and, in the regular branch, is also passed to the copy-map
	/// panel when that panel is active.
	/// </summary>
	public void on_query_ply_info_res(s2c_query_ply_info_res data) {
		int nowtime = APP.Instance.timer.getTimer() + _Interval;
		playInfoCacheC new_playInfoCacheC = new playInfoCacheC ();
		new_playInfoCacheC.tm = nowtime;
		new_playInfoCacheC.data = data;
		if (data.svrid > 0 || !data.svrnm.IsNullOrEmpty()) {
			bs_playercid[data.name] = data.cid;
			_bsPlayerInfoCache[data.cid] = new_playInfoCacheC;
			if (bs_backActlist.ContainsKey (bs_playercid [data.name])) {
				bs_backActlist [bs_playercid [data.name]].Invoke (bs_playercid [data.name], _bsPlayerInfoCache[data.cid].data);
			}
		} else {
			_playercid[data.name] = data.cid;
			_playInfoCache[data.cid] = new_playInfoCacheC;
			if(backActlist.ContainsKey(_playercid[data.name])){
				backActlist[_playercid[data.name]]	(_playercid[data.name] , _playInfoCache[data.cid].data);		
			}

			if(GUIManager.pad_CopyMap.gameObject.activeSelf == true)
			{
				GUIManager.pad_CopyMap.OnGetPlyData(data);
			}
		}
	}

	public enum PlayerInfoQueryType { EQUIP = 1 }
	/// <summary>
	/// Serves from cache when possible. tp -1 takes any cached data; tp 1 needs equip to be
	/// present. A needdb hit is used once and then removed. An expired entry is removed and then
	/// handled as a miss. Any miss stores act, replacing an earlier one for this cid, and queries
	/// the server.
	/// </summary>
	public void GetPlayerInfoByCid(uint cid , Action<uint , s2c_query_ply_info_res> act , int tp = -1 , bool bslvl = false , bool needdb = false) {
		// Read from the same timer whose value plus _Interval gives each entry's tm.
		long nowtime = APP.Instance.timer.getTimer();
		if (bslvl) {
			if(_bsPlayerInfoCache.ContainsKey(cid)) {
				if (needdb) {
					// With tp 1 and a cached entry whose equip is null, the cache isn't used and
					// the server is asked.
					if(tp == -1 || (tp == 1 && _bsPlayerInfoCache[cid].data.equip != null)) {
						act(cid , _bsPlayerInfoCache[cid].data);
						_bsPlayerInfoCache.Remove (cid);
					} else {
						if(!bs_backActlist.ContainsKey(cid)) {
							bs_backActlist.Add(cid , act);
						} else {
							bs_backActlist[cid] = act;
						}
						query_ply_info(cid , tp , bslvl , needdb);
					}
				}else{
					// Expiry is checked only when needdb is false; a needdb hit ignores tm.
					if(nowtime > _bsPlayerInfoCache[cid].tm){
						_bsPlayerInfoCache.Remove(cid);
						bs_backActlist[cid] = act;
						query_ply_info(cid , tp , bslvl , needdb);
					}else{
						if(tp == -1 || (tp == 1 && _bsPlayerInfoCache[cid].data.equip != null)) {
							act(cid , _bsPlayerInfoCache[cid].data);
						} else {
							if(!bs_backActlist.ContainsKey(cid)) {
								bs_backActlist.Add(cid , act);
							} else {
								bs_backActlist[cid] = act;
							}
							query_ply_info(cid , tp , bslvl , needdb);
						}
					}
				}
			} else {
				if(!bs_backActlist.ContainsKey(cid)) {
					bs_backActlist.Add(cid , act);
				} else {
					bs_backActlist[cid] = act;
				}
				query_ply_info(cid , tp , bslvl , needdb);
			}
		} else {
			if(_playInfoCache.ContainsKey(cid)) {
				if(needdb){
					if(tp == -1 || (tp == 1 && _playInfoCache[cid].data.equip != null) ) {
						act(cid , _playInfoCache[cid].data);
						_playInfoCache.Remove (cid);
					} else {
						if(!backActlist.ContainsKey(cid)) {
							backActlist.Add(cid , act);
						} else {
							backActlist[cid] = act;
						}
						query_ply_info(cid , tp , bslvl , needdb);
					}
				}else{
					if(nowtime > _playInfoCache[cid].tm){
						_playInfoCache.Remove(cid);
						backActlist[cid] = act;
						query_ply_info(cid , tp , bslvl , needdb);
					}else{
						if(tp == -1 || (tp == 1 && _playInfoCache[cid].data.equip != null) ) {
							act(cid , _playInfoCache[cid].data);
						} else {
							if(!backActlist.ContainsKey(cid)) {
								backActlist.Add(cid , act);
							} else {
								backActlist[cid] = act;
							}
							query_ply_info(cid , tp , bslvl , needdb);
						}
					}
				}
			} else {
				if(!backActlist.ContainsKey(cid)) {
					backActlist.Add(cid , act);
				} else {
					backActlist[cid] = act;
				}
				query_ply_info(cid , tp , bslvl , needdb);
			}
		}
	}

	/// <summary>
	/// A cached name answers at once. The first caller for an uncached name creates the list and
	/// sends the request, and later callers only add their callback and return, so each name has
	/// one request in flight.
	/// </summary>
	public void get_player_cid_by_name(string nm , bool ol , Action<string , uint> onFin) {
		if(_playercid.ContainsKey(nm)) {
			onFin(nm , _playercid[nm]);
			return;
		} else {
			if(!_playerCidCBs.ContainsKey(nm)) {
				_playerCidCBs[nm] = new List<Action<string , uint>>();
				_playerCidCBs[nm].Add(onFin);
			} else {
				_playerCidCBs[nm].Add(onFin);
				return;
			}
		}

		get_user_cid(nm , ol , 0);

	}

	/// <summary>
	/// A cid of 0 isn't cached, but the waiting callbacks still get it; the list is removed once
	/// all of them have run.
	/// </summary>
	public void on_get_user_cid_res(s2c_get_user_cid_res data) {
		if(data.cid > 0) {
			_playercid[data.name] = data.cid;
		}

		int i = 0;
		List<Action<string , uint>> arys;
		_playerCidCBs.TryGetValue(data.name, out arys);
		if(arys != null) {
			for(i = 0 ; i < arys.Count ; i++) {
				Action<string , uint> cb = arys[i];
				cb(data.name , data.cid);
			}
			_playerCidCBs.Remove(data.name);
		}
	}

	public void get_user_cid(string name , bool ol , uint func) {
		c2s_get_user_cid cmd = new c2s_get_user_cid();
		cmd.func = func;
		cmd.name = name;
		cmd.ol = ol;
		NetworkManager.ClientHandle.Send(cmd);
	}
	
	/// <summary>
	/// Always asks with ol false.
	/// </summary>
	public void GetCidBack(string name , Action<string , uint> onFin)
	{
		get_player_cid_by_name(name , false , onFin);
	}
	
	/// <summary>
	/// Reapplies the alliance type for each stored info that has a controller.
	/// </summary>
	public void UpdateAllPlayerAllianceType()
	{
		foreach(var kvp in RemotePlayerInfos) 
		{
			uint iid = kvp.Key;
			if(RemotePlayerControllers.ContainsKey(iid))
			{
				RemotePlayerControllers[iid].UpdateAllianceType(RemotePlayerInfos[iid]);
			}

		}
	}
}

/// <summary>
/// One cached query reply; tm is the timer value past which GetPlayerInfoByCid treats the entry as
/// expired.
/// </summary>
public class playInfoCacheC
{
	public int tm = 0;
	public s2c_query_ply_info_res data = new s2c_query_ply_info_res ();
}
