// The game's database behind SystemManager.database: language texts and data tables from src/Data.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public class GameDatabase
{
    readonly Dictionary<string, Dictionary<string, string>> language;
    readonly Dictionary<int, SkillTemplate> skills;
    public Dictionary<int, Monster> monsterIndexs;
    public Dictionary<int, NpcData> npcIndexs;
    readonly Cross.Variant openSystemPages;

    public GameDatabase(string dataDir)
    {
        language = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(dataDir, "language.json")));
        skills = JsonSerializer.Deserialize<Dictionary<int, SkillTemplate>>(File.ReadAllText(Path.Combine(dataDir, "skill.json")), new JsonSerializerOptions { IncludeFields = true });
        string monsters = Path.Combine(dataDir, "monster.json");
        monsterIndexs = File.Exists(monsters) ? JsonSerializer.Deserialize<Dictionary<int, Monster>>(File.ReadAllText(monsters), new JsonSerializerOptions { IncludeFields = true }) : new Dictionary<int, Monster>();
        openSystemPages = LoadConfigManager.Read(dataDir, "open_system_page.json");
        string npcs = Path.Combine(dataDir, "npc.json");
        npcIndexs = File.Exists(npcs) ? JsonSerializer.Deserialize<Dictionary<int, NpcData>>(File.ReadAllText(npcs), new JsonSerializerOptions { IncludeFields = true }) : new Dictionary<int, NpcData>();
    }

    // The text of key in part; a missing text shows the key itself.
    public string GetLanguagePark(string part, string key)
    {
        if (part != null && key != null && language.TryGetValue(part, out Dictionary<string, string> texts) && texts.TryGetValue(key, out string text)) return text;
        return key;
    }

    // A system's page by system id and page: {"sys": {"page": {"OpenLevel"}}}; a page not listed is open from the start.
    public OpenSystemPageData getOpenSystemPageDataById(int sys, int page)
    {
        return new OpenSystemPageData { OpenLevel = openSystemPages[sys]?[page]?["OpenLevel"] ?? 0 };
    }

    // Activity table rows of one type, in file order: new_server_active.json / festival_active.json hold arrays of rows.
    public NewServerActiveData[] getNewServerActiveDatasbyType(int type) { return Rows<NewServerActiveData>("new_server_active.json").FindAll(r => r.type == type).ToArray(); }
    public FestivalAcitveData[] getFestivalActiveDatasbyType(int type) { return Rows<FestivalAcitveData>("festival_active.json").FindAll(r => r.type == type).ToArray(); }
    readonly Dictionary<string, object> tables = new Dictionary<string, object>();
    List<T> Rows<T>(string file)
    {
        if (!tables.TryGetValue(file, out object rows))
            tables[file] = rows = JsonSerializer.Deserialize<List<T>>(File.ReadAllText(Path.Combine(SystemManager.dataDir, file)), new JsonSerializerOptions { IncludeFields = true });
        return (List<T>)rows;
    }

    // Days since the server opened (its opening date from the server: s2c_get_ract_res firstracttm, Unix seconds), the opening day being day 1.
    public int GetServerDays() { long open = GameDataManager.activityData.firstracttmt; return (int)((NetSocket.Connection.cur_server_tm / 1000 - open) / 86400) + 1; }

    // The experience guide of a mission at the player's level (ex_guide.json rows).
    public GuildData GetEXGuildDataByID(int level, int missionID) { return Rows<GuildData>("ex_guide.json").Find(r => r.missionId == missionID && level >= r.minLevel && level <= r.maxLevel); }

    public SkillTemplate GetSkill(int id) { return skills.TryGetValue(id, out SkillTemplate s) ? s : null; }

    public Monster GetMonster(int mid) { return monsterIndexs.TryGetValue(mid, out Monster m) ? m : null; }

    // Skill effects (particles and sounds) are art: a blank one, as for missing art.
    public Skill GetSkillEff(int id) { return new Skill(); }
    // A state's particles (rank auras): state_config.json {"effectId_soundId": {"ParticleInfos": [{"effectName", "effectParentName"}]}}.
    public StateConfig GetStateConfig(int effectId, int soundId)
    {
        if (!tables.TryGetValue("state_config.json", out object t))
            tables["state_config.json"] = t = JsonSerializer.Deserialize<Dictionary<string, StateConfig>>(File.ReadAllText(Path.Combine(SystemManager.dataDir, "state_config.json")), new JsonSerializerOptions { IncludeFields = true });
        return ((Dictionary<string, StateConfig>)t).TryGetValue(effectId + "_" + soundId, out StateConfig s) ? s : null;
    }

    // Character and equipment models: player_model.json rows {"id", "bundlelName", "relatedEquip", "bindPoint"}.
    public PlayerAndEquipModel GetPlayerModel(int id) { return Rows<PlayerAndEquipModel>("player_model.json").Find(r => r.id == id); }
    public PlayerAndEquipModel GetModle(int id) { return GetPlayerModel(id); }
    // Textures and materials of art are art: none in this host.
    public ArtRes GetArtRes(string name) { return null; }

    public string GetSystemErrorMsg(int code) { return GetLanguagePark("ServerErrorCode", code.ToString()); }
}
