// The game's server general config: {"offline_robot": {"open_level": N}}.
using System.Collections.Generic;
using Cross;

public class SvrGeneralConfig
{
	readonly Variant data;
	public SvrGeneralConfig(Variant conf) { data = conf; }
	// Education lines by id: {"education": {"id": {"edu_line": {"1": {"line_lvl": [{"cost_item": [{"tpid"}]}]}}}}}.
	public Variant GetEducationConfById(uint id) => data["education"]?[id.ToString()];

	// Marriage: proposal rings and cooldown, interactions, bond levels (row i is level i + 1), sweetness levels, rings' stats, flowers.
	public Variant GetMarryseek() => data["marryseek"];
	public Variant GetMarrydlg() => data["marrydlg"] ?? new Variant();
	public List<Variant> GetMarrylvl() => data["marrylvl"]?._arr ?? new List<Variant>();
	public Variant GetSweetlvl() => data["sweetlvl"] ?? new Variant();
	public Variant GetSweetTotallvl() => data["sweet_total_lvl"];
	public Variant GetFlowerAct() => data["floweract"];
	public Variant GetRingDataWithTpid(int tpid) => data["marryring"]?[tpid.ToString()];
	// The dice board: stages ("level" with their "step" tiles) and roll prices.
	public Variant Get_richman() => data["richman"];

	public int GetOffLineOpenLevel() => data["offline_robot"]?["open_level"]?._int ?? 0;

	// Stone slot opening costs by slot: {"active_hole": [{"cost_yb"}]}.
	public Variant getActiveHole(int idx) => data["active_hole"]?[idx] ?? new Variant();

	// Timed events by type and id: {"ract": {"awdact": {"1": {"id", "tmchk", "target": [{"tid"}]}}, "shoppingact": {...}}}.
	public Variant GetActConfByType(string type) => data["ract"]?[type] ?? new Variant();
	public Variant GetActConfByTypeId(string type, int id) => data["ract"]?[type]?[id];
	public Variant GetShoppingActConf(uint actid) => GetActConfByTypeId("shoppingact", (int)actid);
	// The new-server tabs' list: [{"type", "id", "tmchk": [{"optm", "cltm"}], "sort"}].
	// The treasure map's pages: {"treasure_map": {"page": {"mons": [{"mid", "x", "y"}], "drop": [{"id"}]}}}.
	public Variant GetTreasureMap(uint page) => data["treasure_map"]?[(int)page];
	// A map's extras: {"mapex": {"mapid": {"colarea": [{"id", "mid", "x", "y", "width", "height"}]}}}.
	public Variant getMapex(uint mapid) => data["mapex"]?[(int)mapid];
	public Variant GetOpenKFActCliConf() => data["kfact_cli"] ?? Variant.Parse("[]");
	// A card group row's reward by tp: {"card_awd": {"tp": {"itm": [{"id", "cnt"}]}}}.
	public Variant GetCardAwdConf(uint tp) => data["card_awd"]?[(int)tp];
	// The weekly investment's daily returns in ingots: {"weekinvest": [n, ...]}.
	public List<int> Get_weekinvest() => (data["weekinvest"]?._arr ?? new List<Variant>()).ConvertAll(v => v._int);

	// Nobility (titan) skills: {"nobility": {"noblv": {"rage": {"carr": skid}, "panel": {"carr": {"panel": [skid]}}}}}; general values: {"game_general": {key: value}}.
	public uint GetNobilityRageByPinfo(uint noblv, uint carr) => data["nobility"]?[(int)noblv]?["rage"]?[(int)carr] ?? 0u;
	public Variant GetNobilitySkillListByPanel(uint noblv, uint carr, int panel) => data["nobility"]?[(int)noblv]?["panel"]?[(int)carr]?[panel];
	// The get-stronger scan's tables: vip levels [{"att": [{}]}], pet breeding and nobility levels by id {"id": {"att": [{}]}}, level investment {"maxcostyb"}.
	public Variant GetVipData() => data["vip"] ?? new Variant();
	public Variant GetPet_breeder(int lvl) => data["pet_breeder"]?[lvl];
	public Variant GetNobByid(int id) => data["nobility"]?[id];
	public Variant GetUplvlInvest() => data["uplvl_invest"] ?? new Variant();
	public Variant get_game_general_data(string key) => data["game_general"]?[key] ?? new Variant();
	// The ingots the cnt-th bought entry of a level costs: {"level_sell_plan": {"planid": {"plan": [{"costyb"}]}}}, the plan named by the level's canbuy_enter_lvl_conf.
	public int get_plan_buy_cnt(uint tpid, uint cnt, int start, int step)
	{
		Variant buy = LoadConfigManager.svrLevelConfig.get_level_data(tpid)?["canbuy_enter_lvl_conf"]?[0];
		Variant plan = buy == null ? null : data["level_sell_plan"]?[buy["level_sell_plan_id"]._str]?["plan"];
		return plan == null || plan.Count == 0 ? buy?["costyb"] ?? 0 : plan[System.Math.Min((int)cnt, plan.Count - 1)]["costyb"];
	}
	// The cross-server arena: weekly rank awards [{"minidx", "maxidx", "need_w_hexpt", "awd"}], win-streak awards [{"ccnt", "hexp"}],
	// grade awards {"id": {"ptmin", "ptmax", ...}}, level sell plans, shared entry pools by tp, and boss damage awards by monster.
	public Variant Get_w_hexp_rnk_awd() => data["w_hexp_rnk_awd"];
	public Variant GetArenaCwinAwd() => data["arena_cwin_awd"] ?? new Variant();
	public Variant GetArenaGradeAwd() => data["arena_grade_awd"];
	public Variant Get_level_sell_plan() => data["level_sell_plan"];
	public Variant GetLevelShare(uint tp) => data["lvlshare"]?[(int)tp];
	public Variant GetKillmonawd(uint mid) => data["killmonawd"]?[(int)mid];
	// Mount cultivation: {"mount_cul": {"qual_section": levels per quality line}}.
	public Variant getMountCulSConf() => data["mount_cul"];
}
