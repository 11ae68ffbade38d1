// The game's mission and map configs: {"mis": {"id": {"name", "type", "goal": {"talknpc"}, "rmis", "camp": {"camp": {...}}}},
// "rmis": {"id": {"type"}}} in svr_mission.json and {"npc_map": {"npcid": mapid}, "npc": {"npcid": {"x", "y"}}} in svr_map.json.
using Cross;

public class SvrMissionConfig
{
	readonly Variant data;
	public SvrMissionConfig(Variant conf) { data = conf; }

	// A camp's own version of the mission replaces the common one.
	public Variant get_mission_conf(uint id, uint camp) => data["mis"]?[(int)id]?["camp"]?[(int)camp] ?? data["mis"]?[(int)id] ?? new Variant();
	public string getMisName(uint id) => data["mis"]?[(int)id]?["name"]?._str ?? string.Empty;
	public Variant get_rmis_conf(int rmis) => data["rmis"]?[rmis];
	public Variant get_rmiss() => data["rmis"] ?? new Variant();
}

public class SvrMapConfig
{
	readonly Variant data;
	public SvrMapConfig(Variant conf) { data = conf; }

	public uint get_npc_map_id(uint npcid) => data["npc_map"]?[(int)npcid] ?? 0u;
	// The NPC's tile on its map, or null.
	public Variant get_npc_pos(uint npcid) => data["npc"]?[(int)npcid];
}
