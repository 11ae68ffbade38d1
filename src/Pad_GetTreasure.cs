// The game's treasure map pad (GUIManager.GetTreasure): the bosses and drops of the map page picked, and the bosses' respawns.
using System.Collections.Generic;
using Cross;

public class Pad_GetTreasure : PadBase
{
	public uint _pageIdx = 1;

	Variant Page { get { return LoadConfigManager.svrGeneralConfig.GetTreasureMap(_pageIdx); } }

	public List<Variant> monsterArr { get { return Page?["mons"]?._arr ?? new List<Variant>(); } }

	public Variant NeutralMapDownData { get { return Page?["drop"] ?? Variant.Parse("[]"); } }

	public boss_spawn GetBossReviveTime(uint mid) { return GameDataManager.worldboss.GetCurMapBoss(mid); }
}
