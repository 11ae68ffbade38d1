// The game's config loader: each config reads one JSON file of src/Data into a Variant tree.
global using LoadConfigManager = Welrovo.Game.LoadConfigManager;
using System.IO;
using System.Collections.Generic;
using Cross;

namespace Welrovo.Game
{
    public class LoadConfigManager
    {
        public static SvrItemsConfig svrItemConfig;
        public static SvrItemsConfig clientItemsConf;
        public static SvrSkillConfig svrSkillConfig;
        public static ClientGeneralConfig clientGeneralConfig;
        public static SvrGeneralConfig svrGeneralConfig;
        public static SvrMarketConfig svrMarketConfig;
        public static SvrMonsterConfig svrMonsterConfig;
        public static SvrLevelConfig svrLevelConfig;
        public static SvrMissionConfig svrMissionConfig;
        public static SvrMapConfig svrMapConfig;

        public static void Load(string dataDir)
        {
            svrItemConfig = new SvrItemsConfig(Read(dataDir, "svr_item.json"));
            clientItemsConf = new SvrItemsConfig(Read(dataDir, "client_item.json"));
            svrSkillConfig = new SvrSkillConfig(Read(dataDir, "svr_skill.json"));
            clientGeneralConfig = new ClientGeneralConfig(Read(dataDir, "client_general.json"));
            svrGeneralConfig = new SvrGeneralConfig(Read(dataDir, "svr_general.json"));
            svrMarketConfig = new SvrMarketConfig(Read(dataDir, "svr_market.json"));
            svrMonsterConfig = new SvrMonsterConfig(Read(dataDir, "svr_monster.json"));
            svrLevelConfig = new SvrLevelConfig(Read(dataDir, "svr_level.json"));
            svrMissionConfig = new SvrMissionConfig(Read(dataDir, "svr_mission.json"));
            svrMapConfig = new SvrMapConfig(Read(dataDir, "svr_map.json"));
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
    // Merge recipes: {"compose": {"recipe": {"gold", "rate" (per mille), "rate_yb": [{"id", "rate", "cost_yb"}], "cost_itm": [{"itmid", "cnt"}], "cost_eqp": [...]}}}.
    public Variant getComposeItemData(uint recipe) => items["compose"]?[recipe.ToString()];

    // The equipment slot (EQP.POS) of an item: its conf's "pos".
    public int getEqpPosByTpid(uint tpid) => items[(int)tpid]?["conf"]?["pos"] ?? 0;
    // The model (avatar) id an equipment item shows: its conf's "avatar"; -1 when it has none.
    public int getEqpAvatarByTpid(uint tpid) => items[(int)tpid]?["conf"]?["avatar"] ?? -1;

    // Forge tables by group: {"forge": {"grp": {"forge_lvl": {"1": {"gold", "rate", "frgitm": [{"itm", "cost_cnt"}]}}}}}.
    public Variant GetForgeLvlByGrp(Variant grp) => items["forge"]?[grp._str];
    // Attribute added per forge level: {"forge_att_add": {"att": [level 0, level 1, ...]}}.
    public int GetForgeAttAdd(string att, int lvl) => items["forge_att_add"]?[att]?[lvl] ?? 0;
    // Attached attributes: {"addition_att_grp": {"grp": {"group": [{"name"}]}}, "addition_att_lvl": {"name": {"att_lvl": [...]}}}.
    public Variant get_eqp_addition_att_grp(Variant grp) => items["addition_att_grp"]?[grp._str];
    public Variant get_addition_att_lvl(Variant name) => items["addition_att_lvl"]?[name._str];
    public Variant GetTransferAttGrpById(int id) => items["transfer_att_grp"]?[id];
    // Soul: {"fh_soul": {"grp": {"fh_lvl": {...}}}, "fh_att": {"pos": {"flvl": [...]}}, "fh_recycle": {"lvl": fhpt}}.
    public Variant GetfhSoulLvlByGrp(int grp) => items["fh_soul"]?[grp];
    public List<Variant> GetfhSoulAttInfo(int pos, int flvl) => items["fh_att"]?[pos]?[flvl]?._arr ?? new List<Variant>();
    public int GetfhSoulRecyleFhptByLv(int lvl) => items["fh_recycle"]?[lvl] ?? 0;

    // Chain tiers, each {"id", "min" (total level needed), "att": [{attr: value}]}, in "eqp_flvl_total_lvl" etc.
    public Variant get_eqp_flvl_total_lvl_conf(int lvl) => ChainTier("eqp_flvl_total_lvl", lvl);
    public Variant get_eqp_stone_total_lvl_conf(int lvl) => ChainTier("eqp_stone_total_lvl", lvl);
    public Variant get_eqp_fh_total_lvl_conf(int lvl) => ChainTier("eqp_fh_total_lvl", lvl);
    public Variant get_next_eqp_flvl_total_lvl_conf(int id) => ChainTierById("eqp_flvl_total_lvl", id);
    public Variant get_next_eqp_stone_total_lvl_conf(int id) => ChainTierById("eqp_stone_total_lvl", id);
    public Variant get_next_eqp_fh_total_lvl_conf(int id) => ChainTierById("eqp_fh_total_lvl", id);

    // The highest tier whose "min" the total level reaches, or null.
    Variant ChainTier(string chain, int lvl)
    {
        Variant best = null;
        foreach (Variant t in items[chain]?._arr ?? new List<Variant>())
            if (t["min"]._int <= lvl && (best == null || t["min"]._int > best["min"]._int)) best = t;
        return best;
    }

    Variant ChainTierById(string chain, int id)
    {
        foreach (Variant t in items[chain]?._arr ?? new List<Variant>())
            if (t["id"]._int == id) return t;
        return null;
    }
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
    // A skill's entry ({"skill_type", ...}) and a skill book's levels: {"books": {"bkid": {"bk_lvl": [{"bk_skill": [{"idx", "sklvl"}]}]}}}.
    public Variant get_skill_conf(int id) => skills[id];
    public Variant get_book_conf(int bkid) => skills["books"]?[bkid];
}

// {"common": {key: value}, "messenger": [{"id", "carr" (0 = every class), "title", "frmnm", "msg", "msg1"}]}.
public class ClientGeneralConfig
{
    readonly Variant data;
    public ClientGeneralConfig(Variant conf) { data = conf; }

    public Variant GetCommonConf(string key) => data["common"]?[key];
    // A treasure level's mission types, "tp1,tp2": {"treasure_mission": {"ltpid": "..."}}; null when it has none.
    public string GetTreasureMisssion(int ltpid) => data["treasure_mission"]?[ltpid]?._str;

    // The rank pad: class names and colours {"carr": {"carr": {"carrlvl": {"color"}}}}, tower floors {"tower_lvlmis": {"id": {"id"}}}.
    public Variant getPlayerCarrStruct(uint carr, uint carrlvl) => data["carr"]?[(int)carr]?[(int)carrlvl];
    public Variant GetTowerLvlMis(int id) => data["tower_lvlmis"]?[id];
    // A multiplayer level's settings {"multi_lvl": {"ltpid": {"lock", "pkstate", "camp": [{"diff": [{"mapid", "lock", "pkstate"}]}]}}}.
    public Variant GetMultiLvlConf(int ltpid, int camp) => data["multi_lvl"]?[ltpid];
    // The arena ladder's level: {"challenge_lvl": {"ltpid"}}.
    public Variant GetChallengelvl() => data["challenge_lvl"];
    // Cross-server arena tiers [{"min", "max", "lvl", "img", "grade"}]: the tier holding pt (else the last); world bosses and
    // drop packages by id: {"worldboss": {"mid": {"level", "drop"}}}, {"dropitmpkg": {"id": {"itm"}}}.
    public Variant GetCrossWarAchieve(int pt)
    {
        Variant last = null;
        foreach (Variant t in data["crosswar_achieve"]?._arr ?? new List<Variant>()) { last = t; if (pt <= t["max"]._int) break; }
        return last;
    }
    public Variant getWorldBossConfById(int mid, RoleInfo role) => data["worldboss"]?[mid];
    public Variant getBossDesc2(int mid, RoleInfo role) => data["worldboss"]?[mid]?["drop"];
    public Variant GetDropItmpkg(uint id) => data["dropitmpkg"]?[(int)id];

    // The skill pad: a book's skills {"book_skill": {"bkid": [{"skid", "idx"}]}} (idx -1: all), the titan skills by class and
    // nobility {"nobility_skill": {"carr": {"noblv": [skid]}}} and each class's rage skill {"angry_skill": {"carr": skid}}.
    public Variant GetBookSkillForIndex(int bkid, int idx) => idx < 0 ? data["book_skill"]?[bkid] : data["book_skill"]?[bkid]?[idx];
    public int[] GetNobilitySkillID(uint noblv, uint carr) => (data["nobility_skill"]?[(int)carr]?[(int)noblv]?._arr ?? new List<Variant>()).ConvertAll(v => v._int).ToArray();
    public int GetCurCarrAngerySkill(int carr) => data["angry_skill"]?[carr] ?? 0;
    // Compose tabs: {"compose": [{"tp", "attchk", "items": [{"id", "name", "attchk", "info": [{"recipe", "itemid", "name", "type", "multi", "desc"}]}]}]}; a group whose attchk
    // has {"name": "camp"|"carr"|"sex", "equal"} for another value is left out. "compose_material": {"tpid": {"fun", "isBuy", "fastget"}}.
    public Variant get_compose_conf_atts(uint camp, uint carr, int sex)
    {
        Variant conf = data["compose"]?.clone();
        long[] role = { camp, carr, sex };
        foreach (Variant tab in conf?._arr ?? new List<Variant>())
            tab["items"]._arr.RemoveAll(g => (g["attchk"]?._arr ?? new List<Variant>()).Exists(c => c.ContainsKey("equal") && System.Array.IndexOf(new[] { "camp", "carr", "sex" }, c["name"]._str) is int i && i >= 0 && c["equal"]._int64 != role[i]));
        return conf;
    }
    public Variant GetComposeMaterialConf() => data["compose_material"] ?? new Variant();
    // Cloak shop rows: [{"id", "page" (1 classic, 2 suit, 3 hidden), "itemid", "recipe", "chater", "lvlmis", "sex", "carr"}].
    public List<Variant> GetCloakConvertInfo() => data["cloak_convert"]?._arr ?? new List<Variant>();

    // The forge pad's shortcut items: {"smithy_ui_itms": {"tp": {"cvt": [{"fun"}|{"itm"}]}}}; cvt -1 is the type's whole list.
    public Variant GetSmithyUIItms(int tp, int cvt) => cvt < 0 ? data["smithy_ui_itms"]?[tp]?["-1"] : data["smithy_ui_itms"]?[tp]?[cvt];
    public Variant getShowStnByItemId(uint tpid) => data["show_stn"]?[(int)tpid];
    public Variant Getfh_buyitem() => data["fh_buyitem"] ?? new Variant();
    // First-charge gift items for a camp/class/sex: {"first_charge": [{"camp", "carr", "sex", "itms": [{"tpid", "cnt"}]}]}; an entry without camp, carr or sex fits all.
    public List<Variant> GetFirstChargeAwdItems(uint camp, int carr, uint sex)
    {
        foreach (Variant e in data["first_charge"]?._arr ?? new List<Variant>())
            if ((!e.ContainsKey("camp") || e["camp"]._uint == camp) && (!e.ContainsKey("carr") || e["carr"]._int == carr) && (!e.ContainsKey("sex") || e["sex"]._uint == sex)) return e["itms"]._arr;
        return new List<Variant>();
    }
    // A drop package's items ({"drop_pkg": {"dpid": [{"tpid", "cnt"}]}}) that the role can get.
    public Variant GetGetDropItms(int dpid, RoleInfo role) => data["drop_pkg"]?[dpid] ?? Variant.Parse("[]");
    // Attached attribute kinds: {"fushu_attr": {"grpName": kind}, "fushu_attr_tex": {kind: tex}, "fushu_attr_eff": {kind: sprite}}.
    public int GetKindOfFushuAttr(string grpName) => data["fushu_attr"]?[grpName] ?? 0;
    public string GetKindOfFushuAttrString(int kind) => data["fushu_attr_tex"]?[kind]?._str ?? string.Empty;
    public string GetKindOfFushuAttrStringEff(int kind) => data["fushu_attr_eff"]?[kind]?._str ?? string.Empty;

    // The item that does a game feature ("features": {"live": tpid} is the respawn item).
    public uint get_itemId_byFeatures(string feature) => data["features"]?[feature]?._uint ?? 0;

    // Models by id: {"model": {"id": {"die_fadetm" (ms), "die_eff" (skill effect id)}}}.
    public float GetModelDieFadetm(int modelId) => data["model"]?[modelId]?["die_fadetm"] ?? 0;
    public int GetModelDieffect(int modelId) => data["model"]?[modelId]?["die_eff"] ?? 0;

    // A mount item's ride: {"ride": {"tpid": {"obj": model id}}}.
    public Variant GetRideObj(int tpid) => data["ride"]?[tpid];
    // The experience tip: permanent items by type {"permanent_items": {"ride": {"itm": [{"carr", "camp", "tpid": "a,b"}]}}}, a cloak's
    // reminder {"notify_wing": {"tpid": {"openid"}}}, reminder icons {"notify_img": {type: path}} and titan models [{"carr", "moid"}].
    // The get-stronger scan: {"combat_conf": [{"type", "qual": [...], "fun", "carr" (0: all), "lvl"}]}, its light groups
    // {"combat_types": [{"type", "arr": [types]}]}, next gear tiers {"next_item": {"pos": {"tpid": next}}} ("0": the first),
    // gems {"stone_lvl": {"tpid": lvl}, "stone_tp": {"stntp": {"lvl": tpid}}, "default_stone": {"pos": {"lvl": tpid}}} and
    // default extra attributes {"default_addatt": {"pos": attid}}.
    public List<Variant> getcombatConfByInfo(RoleInfo info) => (data["combat_conf"]?._arr ?? new List<Variant>()).FindAll(c => ((int)c["carr"] == 0 || (int)c["carr"] == info.carr) && (uint)c["lvl"] <= info.level);
    public List<Variant> getTypeArr() => data["combat_types"]?._arr ?? new List<Variant>();
    public int getNextItemtpid(int pos, int tpid) => data["next_item"]?[pos]?[tpid] ?? 0;
    public int getdeEqpStonelvlBytpid(int tpid) => data["stone_lvl"]?[tpid] ?? 0;
    public int getdeEqpStoneTpidByStntpLvl(int stntp, int lvl) => data["stone_tp"]?[stntp]?[lvl] ?? 0;
    public int getdefalultEqpStoneTpid(int pos, int lvl) => data["default_stone"]?[pos]?[lvl] ?? 0;
    public int getdefalultAddattIdbyPos(int pos) => data["default_addatt"]?[pos] ?? 0;
    public Variant get_permanentItems_by_type(string type) => data["permanent_items"]?[type];
    public Variant GetNotifyWingInfoByTpid(int tpid) => data["notify_wing"]?[tpid];
    public string getNotificationImgPath(string type) => data["notify_img"]?[type]?._str ?? string.Empty;
    public List<Variant> GetTaitanModels() => data["taitan_models"]?._arr ?? new List<Variant>();

    // An education look by id and line: {"edu": {"id": {"line": {"ava": [{"id", "pos"}], "followid", "cha": [...]}}}}.
    public Variant GetEduConfByIdAndLine(uint id, uint line) => data["edu"]?[(int)id]?[(int)line];

    // A monster's fixed facing: {"mon_ori": {"mid": {"octOri": eighths of a turn}}}.
    public Variant GetMonOriConf(uint mid) => data["mon_ori"]?[(int)mid];

    // Levels that hide the whole UI at their end: {"hide_all_ui": {"tpid": true}}.
    public bool GetHidAllUI(int tpid) => (bool)data["hide_all_ui"]?[tpid];

    // Marriage: the couple dungeons by bond level, their rewards, and the model of an education item.
    public List<Variant> GetMarryLevelInfos() => data["marrylevel"]?._arr ?? new List<Variant>();
    public Variant GetCurlvlconf(int lvl)
    {
        Variant cur = null;
        foreach (Variant l in GetMarryLevelInfos()) if (cur == null || l["lvl"]._int <= lvl) cur = l;
        return cur;
    }
    public Variant GetScriptItem(Variant ltpid, Variant diff) => data["scriptitem"]?[ltpid._str + "_" + diff._str];
    public uint GetEduTpid(uint id, uint line) => GetEduConfByIdAndLine(id, line)?["tpid"]?._uint ?? 0;
    // Rate attributes are kept in thousandths and shown in hundredths.
    public float ChangeThousandToHundred(string key, Variant val) => key.Contains("rate") ? val._float / 10f : val._float;
    // "#n" in a language text starts a new line.
    public string TransToSuperText(string text) => text.Replace("#n", "\n");
    // The dice board's tiles ("info": potx/poty per step) and a step's arrow direction ("nori").
    public List<Variant> getGeneralrichman() => data["richman"]?._arr ?? new List<Variant>();
    public Variant GetRichmanStepInfo(int step)
    {
        foreach (Variant s in getGeneralrichman().Count > 0 ? getGeneralrichman()[0]["info"]._arr : new List<Variant>())
            if (s["id"]._int == step) return s;
        return null;
    }

    public Variant GetMessengerConf(int id, uint carr)
    {
        foreach (Variant m in data["messenger"]?._arr ?? new List<Variant>())
            if (m["id"]._int == id && (!m.ContainsKey("carr") || m["carr"]._uint == 0 || m["carr"]._uint == carr)) return m;
        return null;
    }
}
