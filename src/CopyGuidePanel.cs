// The game's in-level guide pad (GUIManager.CopyGuidePanel): the level the player entered, its config and mode, and the guide section that mode shows.
using Cross;
using NetSocket.Request;
using UnityEngine;

public class CopyGuidePanel : PadBase
{
	public long _endTm;
	public s2c_enter_lvl_res _curLvlData;
	// The level's config (svr_level.json): "guide" names the section, "mode" the ModeName, "map", "drop", "boss".
	public Variant _curClientConf;
	public int _curMode;

	public GameObject Simple, Tower, Point, Battle, Treasure, Practice, Pvp, Fight, ClanWar, Marry;
	public BossHurtRank bossHurtRank;
	// The treasure map's and the cross-server boss map's guides sit beside the sections and show themselves.
	public GetTreasureGuide getTreasureGuide { get { return transform.Find("GetTreasure").GetComponent<GetTreasureGuide>(); } }
	public CrossBossGuide crossBossGuide { get { return transform.Find("CrossBoss").GetComponent<CrossBossGuide>(); } }

	public BattleGuide _battleGuide { get { return Battle.GetComponent<BattleGuide>(); } }
	public ClanWarGuide _clanWarGuide { get { return ClanWar.GetComponent<ClanWarGuide>(); } }

	// A guide's event when the level is lost or left: "onNextLvl" enters the tower's next floor (its "levelmis" "next") once the level is left.
	public void loseCallback(string evt, Variant data)
	{
		Variant next = evt == "onNextLvl" ? LoadConfigManager.svrLevelConfig.get_levelmis_data(GUIManager.pad_CopyMap.Get_towerLvlData()["tpid"]._uint)?["next"] : null;
		if (next != null) GameDataManager.levelData.SetOutLevelAction(() => GameDataManager.levelData.enter_scritp(next._uint, 0, (uint)LevelManager.Difficulty.NORMAL));
	}

	public uint _getCurMap() { return _curClientConf == null ? 0 : (uint)_curClientConf["map"]; }

	public Variant _getDropItem() { return _curClientConf == null ? null : _curClientConf["drop"]; }

	// Walks the player to tile (x, y) of the map; there the player locks the nearest monster and attacks it with the normal attack.
	public void autokillmon(uint mapid, uint x, uint y)
	{
		PlayController pc = PlayController.Instance;
		if (pc == null) return;
		pc.components.aiMgr.MoveToPt(x, y);
		MonsterController nearest = null;
		foreach (MonsterController mc in MonsterManager.Instance.MonsterControllers.Values)
			if (nearest == null || Vector3.Distance(mc.transform.position, pc.transform.position) < Vector3.Distance(nearest.transform.position, pc.transform.position)) nearest = mc;
		if (nearest == null) return;
		pc.components.skillmgr.StartLockEnemyAI(nearest);
		pc.components.skillmgr.UseSkill(PlayerSkillUseController.Instance.GetSkillBtnSkidByIndex(0), true);
	}

	// A level was entered: keeps its data and shows the guide section its config names.
	public void OnEnterLevel(s2c_enter_lvl_res res)
	{
		_curLvlData = res;
		_curClientConf = LoadConfigManager.svrLevelConfig.get_level_data(res.ltpid);
		if (_curClientConf == null) return;
		_curMode = _curClientConf["mode"];
		_endTm = res.end_tm;
		foreach (GameObject section in new[] { Simple, Tower, Point, Battle, Treasure, Practice, Pvp, Fight, ClanWar, Marry, transform.Find("GetTreasure").gameObject, transform.Find("CrossBoss").gameObject })
			section.SetActive(false);
		ShowPad(true);
		switch ((string)_curClientConf["guide"])
		{
			case "Battle": _battleGuide._setModeB(); break;
			case "Tower": Tower.SetActive(true); Tower.GetComponent<TowerGuide>()._scriptTowerOpen(res, _curClientConf["tower"]); break;
			case "Treasure": Treasure.GetComponent<TreasureGuide>()._setModeC(); break;
			case "Practice": Practice.GetComponent<PracticeGuide>()._setModeF(); break;
			case "Point": Point.GetComponent<PointGuide>()._setModeD(); break;
			case "Marry": Marry.GetComponent<MarryGuide>()._setModeD(); break;
			case "GetTreasure": getTreasureGuide._setModeD(); break;
			case "CrossBoss": crossBossGuide._setModeD(); break;
			case "Fight": Fight.GetComponent<FightGuide>().OnOpenCampWarInfo(); Fight.GetComponent<FightGuide>().OpenCampPt(); break;
			case "Pvp": Pvp.SetActive(true); break;
		}
		if (_curClientConf.ContainsKey("cutscene")) GameManager.Cutscenemgr.Play(_curClientConf["cutscene"]);
		// The damage ranking shows only in a level with a boss, set a frame on, after its Start (which collapses it) has run.
		if (_curClientConf.ContainsKey("boss_awd"))
			DelayAction(1, () => bossHurtRank.InitBossHurtRank(_curClientConf["boss_awd"], (uint)_curClientConf["boss"], true));
		else bossHurtRank.CloseBossHurtRank();
	}
}
