// The level entry-count store (GameDataManager.playerEnterData): the free and bought entries left per level and difficulty.
using System.Collections.Generic;
using Cross;
using NetSocket.Request;

public class PlayerEnterData
{
	readonly Dictionary<string, msg_lvl_cnt> cnts = new Dictionary<string, msg_lvl_cnt>();

	public void onLvlCnt(s2c_lvl_cnt_info data)
	{
		foreach (msg_lvl_cnt c in data.cnts) cnts[c.ltpid + "_" + c.diff] = c;
	}

	public Variant get_lvl_cnt_str(uint ltpid) { return GetLevelCntInfo(ltpid, (int)LevelManager.Difficulty.NORMAL); }

	// {"free_cnt", "buy_cnt"}: the server's counts, else the level's daily entries ("dailyrep") with none bought.
	public Variant GetLevelCntInfo(uint ltpid, int diff)
	{
		msg_lvl_cnt c;
		if (cnts.TryGetValue(ltpid + "_" + diff, out c)) return APP.createGroup("free_cnt", c.free_cnt, "buy_cnt", c.buy_cnt);
		Variant conf = LoadConfigManager.svrLevelConfig.get_level_data(ltpid);
		return APP.createGroup("free_cnt", conf == null ? 0 : (int)conf["dailyrep"], "buy_cnt", 0);
	}
}
