// Stands in for the game's config loader: each config reads one JSON file of src/Data into a Variant tree.
global using LoadConfigManager = Welrovo.Game.LoadConfigManager;
using System.IO;
using System.Collections.Generic;
using Cross;

namespace Welrovo.Game
{
    public class LoadConfigManager
    {
        public static SvrItemsConfig svrItemConfig;
        public static SvrSkillConfig svrSkillConfig;
        public static ClientGeneralConfig clientGeneralConfig;
        public static SvrGeneralConfig svrGeneralConfig;
        public static SvrMarketConfig svrMarketConfig;
        public static SvrMonsterConfig svrMonsterConfig;
        public static SvrLevelConfig svrLevelConfig;

        public static void Load(string dataDir)
        {
            svrItemConfig = new SvrItemsConfig(Read(dataDir, "svr_item.json"));
            svrSkillConfig = new SvrSkillConfig(Read(dataDir, "svr_skill.json"));
            clientGeneralConfig = new ClientGeneralConfig(Read(dataDir, "client_general.json"));
            svrGeneralConfig = new SvrGeneralConfig(Read(dataDir, "svr_general.json"));
            svrMarketConfig = new SvrMarketConfig(Read(dataDir, "svr_market.json"));
            svrMonsterConfig = new SvrMonsterConfig(Read(dataDir, "svr_monster.json"));
            svrLevelConfig = new SvrLevelConfig(Read(dataDir, "svr_level.json"));
        }

        // A config whose file is absent loads empty.
        public static Variant Read(string dataDir, string file)
        {
            string path = Path.Combine(dataDir, file);
            return File.Exists(path) ? Variant.Parse(File.ReadAllText(path)) : new Variant();
        }
    }
}

// Items by template id: {"tpid": {"id", "tp", "conf": {"itemname", "spritename", "qual", ...}}}.
public class SvrItemsConfig
{
    readonly Variant items;
    public SvrItemsConfig(Variant data) { items = data; }

    public Variant get_item_conf(Variant tpid) => tpid is null ? null : items[tpid._str];

    // The equipment slot (EQP.POS) of an item: its conf's "pos".
    public int getEqpPosByTpid(uint tpid) => items[(int)tpid]?["conf"]?["pos"] ?? 0;
}

// Skills by id: {"id": {"icon": ...}}.
public class SvrSkillConfig
{
    readonly Variant skills;
    public SvrSkillConfig(Variant data) { skills = data; }

    public string GetSkillIconName(int id) => skills[id]?["icon"]?._str;

    // States and blessings by id: {"states": {"id": {"mark", "mvaction", "die_keep"}}, "bless": {...}}.
    public Variant get_state_desc(int id) => skills["states"]?[id];
    public Variant get_bless_data(int id) => skills["bless"]?[id];
}

// {"common": {key: value}, "messenger": [{"id", "carr" (0 = every class), "title", "frmnm", "msg", "msg1"}]}.
public class ClientGeneralConfig
{
    readonly Variant data;
    public ClientGeneralConfig(Variant conf) { data = conf; }

    public Variant GetCommonConf(string key) => data["common"]?[key];

    // The item that does a game feature ("features": {"live": tpid} is the respawn item).
    public uint get_itemId_byFeatures(string feature) => data["features"]?[feature]?._uint ?? 0;

    // Models by id: {"model": {"id": {"die_fadetm" (ms), "die_eff" (skill effect id)}}}.
    public float GetModelDieFadetm(int modelId) => data["model"]?[modelId]?["die_fadetm"] ?? 0;
    public int GetModelDieffect(int modelId) => data["model"]?[modelId]?["die_eff"] ?? 0;

    // A mount item's ride: {"ride": {"tpid": {"obj": model id}}}.
    public Variant GetRideObj(int tpid) => data["ride"]?[tpid];

    // An education look by id and line: {"edu": {"id": {"line": {"ava": [{"id", "pos"}], "followid", "cha": [...]}}}}.
    public Variant GetEduConfByIdAndLine(uint id, uint line) => data["edu"]?[(int)id]?[(int)line];

    // A monster's fixed facing: {"mon_ori": {"mid": {"octOri": eighths of a turn}}}.
    public Variant GetMonOriConf(uint mid) => data["mon_ori"]?[(int)mid];

    // Levels that hide the whole UI at their end: {"hide_all_ui": {"tpid": true}}.
    public bool GetHidAllUI(int tpid) => (bool)data["hide_all_ui"]?[tpid];

    public Variant GetMessengerConf(int id, uint carr)
    {
        foreach (Variant m in data["messenger"]?._arr ?? new List<Variant>())
            if (m["id"]._int == id && (!m.ContainsKey("carr") || m["carr"]._uint == 0 || m["carr"]._uint == carr)) return m;
        return null;
    }
}
