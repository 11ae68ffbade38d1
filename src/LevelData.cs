// Stands in for the game's level store (GameDataManager.levelData): the level the player is in, its monster kills, and leaving it.
using System;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;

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

	// Asks to enter a level (a script dungeon) of this difficulty.
	public void enter_scritp(uint ltpid, uint sid, uint diff) { NetworkManager.ClientHandle.Send(new c2s_enter_lvl { ltpid = ltpid, sid = sid, diff_lvl = diff }); }

	public s2c_enter_lvl_res get_curr_lvl_info() { return _cur_level; }

	s2c_get_lvlmis_res lvlmis;
	public void onLvlmis(s2c_get_lvlmis_res res) { lvlmis = res; }
	public s2c_get_lvlmis_res get_lvlmis_data() { return lvlmis; }

	public Variant get_curr_lvl_conf() { return _cur_level == null ? null : LoadConfigManager.svrLevelConfig.get_level_data(_cur_level.ltpid); }

	// A level whose config has "travel" runs the travel story.
	public bool in_travel_script() { Variant conf = get_curr_lvl_conf(); return conf != null && conf.ContainsKey("travel"); }

	public void LevelKillMonster(uint mid)
	{
		int n;
		killedMonsters.TryGetValue(mid, out n);
		killedMonsters[mid] = n + 1;
	}

	public void SetOutLevelAction(Action act) { outLevelAction = act; }

	// Leaves the level: asks the server, forgets the level and runs the action set for leaving it.
	public void OutLevel()
	{
		NetworkManager.ClientHandle.Send(new c2s_leave_lvl());
		_cur_level = null;
		Action act = outLevelAction;
		outLevelAction = null;
		if (act != null) act();
	}
}
