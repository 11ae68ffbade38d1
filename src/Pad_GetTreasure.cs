// The game's treasure map pad (GUIManager.GetTreasure): the bosses of the level the player is in, the drops of the map page picked, and the bosses' respawns.
using System.Collections.Generic;
using Cross;

public class Pad_GetTreasure : PadBase
{
	public uint _pageIdx = 1;

	Variant Page { get { return LoadConfigManager.svrGeneralConfig.GetTreasureMap(_pageIdx); } }

	// The bosses of the level the player is in (its config's monsters, where the cross-server hall reads them), else the map page's.
	public List<Variant> monsterArr { get { return GUIManager.CopyGuidePanel._curClientConf?["diff_lvl"]?[1]?["map"]?[0]?["trigger"]?[0]?["addmon"]?[0]?["m"]?._arr ?? Page?["mons"]?._arr ?? new List<Variant>(); } }

	public Variant NeutralMapDownData { get { return Page?["drop"] ?? Variant.Parse("[]"); } }

	public boss_spawn GetBossReviveTime(uint mid) { return GameDataManager.worldboss.GetCurMapBoss(mid); }
}
