// Stands in for the game's server general config: {"offline_robot": {"open_level": N}}.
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
	public Variant get_game_general_data(string key) => data["game_general"]?[key] ?? new Variant();
	// Mount cultivation: {"mount_cul": {"qual_section": levels per quality line}}.
	public Variant getMountCulSConf() => data["mount_cul"];
}
