// The missing dungeon-map pad: keeps the player info the server sent while it is open.
using NetSocket.Request;

public class pad_CopyMap : PadBase
{
	public s2c_query_ply_info_res plyData;
	public NineContent _NineContent;

	public void OnGetPlyData(s2c_query_ply_info_res data) { plyData = data; }

	// The level list: a row named after its level enters it through the pre-entry checks (buying an entry where the level sells them).
	public void OnClickLevel(UnityEngine.GameObject row)
	{
		uint ltpid = uint.Parse(row.name);
		GUIManager.ScriptEnter.ToEnterScript(ltpid, 0, (int)LevelManager.Difficulty.NORMAL, LoadConfigManager.svrLevelConfig.get_level_data(ltpid).ContainsKey("canbuy_enter_lvl_conf"));
	}

	// The tower floor the player chose (its level conf); none until the tower page is shown.
	public Cross.Variant towerLvlData;
	public Cross.Variant Get_towerLvlData() { return towerLvlData; }
	protected override void OnEnable() { reflushPageData(0); }

	// The tower page from the server's tower progress (s2c_get_lvlmis_res): the floors ("levelmis"), the current one selected, its entries left and bought, drops and chapter.
	public void reflushPageData(int page)
	{
		s2c_get_lvlmis_res mis = GameDataManager.levelData.get_lvlmis_data();
		if (mis == null) return;
		System.Collections.Generic.List<Cross.Variant> floors = new System.Collections.Generic.List<Cross.Variant>();
		foreach (Cross.Variant f in LoadConfigManager.svrLevelConfig.get_levelmis_list()._arr)
			floors.Add(APP.createGroup("tpid", f["tpid"], "index", f["index"], "select", f["index"]._uint == mis.idx,
				"lvlname", DebugTrace.Printf(SystemManager.database.GetLanguagePark("multiLvlInfo", "floor"), new string[] { f["index"]._str })));
		_NineContent.SetTowerTileInfo(floors);
		if (towerLvlData == null) return;
		Cross.Variant cnt = GameDataManager.playerEnterData.GetLevelCntInfo(towerLvlData["tpid"]._uint, (int)LevelManager.Difficulty.NORMAL);
		_NineContent.SetResetCnt(cnt["free_cnt"]._str);
		_NineContent.SetRestBuyCnt(cnt["buy_cnt"]._str);
		_NineContent.SetCurFloor(mis.idx.ToString(), floors[floors.Count - 1]["index"]._str);
		_NineContent.SetChapter((int)mis.chapter);
		_NineContent.SetDropAwd(GameDataManager.levelData.GetItems(towerLvlData["tpid"]._int, (int)LevelManager.Difficulty.NORMAL)._arr);
	}

	// The tower page's sweep panel; the selected floor's drops.
	public UnityEngine.GameObject nineSweepPanel;
	public void RefreshTowerDropItemPage(Cross.Variant lvl) { towerLvlData = lvl; }
}
