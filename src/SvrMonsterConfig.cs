// The game's server-side monster and level configs: monsters by id ({"mid": {"collect_tar", ...}}) and levels by template id ({"tpid": {"tpid", "tm", "diff_lvl", ...}}, tower floors under "levelmis").
using Cross;

public class SvrMonsterConfig
{
	readonly Variant monsters;
	public SvrMonsterConfig(Variant data) { monsters = data; }

	public Variant get_monster_data(uint mid) => monsters[(int)mid];
}

public class SvrLevelConfig
{
	readonly Variant levels;
	public SvrLevelConfig(Variant data) { levels = data; }

	public Variant get_level_data(uint tpid) => levels[(int)tpid];
	// The arena levels: {"arena": [{"id", "battle_lvl", "attchk", "tmchk"}]}.
	public Variant GetArenaConf() => levels["arena"];
	// The level a challenge (ladder) entry enters: its "tpid".
	public Variant GetChallengelvl(uint ltpid) => levels[(int)ltpid]?["tpid"];
	public Variant get_levelmis_data(uint tpid) => levels["levelmis"]?[(int)tpid];
	public Variant get_levelmis_list() => levels["levelmis"];
}
