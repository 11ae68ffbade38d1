// Stands in for the game's database behind SystemManager.database: language texts and data tables from src/Data.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public class GameDatabase
{
    readonly Dictionary<string, Dictionary<string, string>> language;
    readonly Dictionary<int, SkillTemplate> skills;
    public Dictionary<int, Monster> monsterIndexs;

    public GameDatabase(string dataDir)
    {
        language = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(dataDir, "language.json")));
        skills = JsonSerializer.Deserialize<Dictionary<int, SkillTemplate>>(File.ReadAllText(Path.Combine(dataDir, "skill.json")), new JsonSerializerOptions { IncludeFields = true });
        string monsters = Path.Combine(dataDir, "monster.json");
        monsterIndexs = File.Exists(monsters) ? JsonSerializer.Deserialize<Dictionary<int, Monster>>(File.ReadAllText(monsters), new JsonSerializerOptions { IncludeFields = true }) : new Dictionary<int, Monster>();
    }

    // The text of key in part; a missing text shows the key itself.
    public string GetLanguagePark(string part, string key)
    {
        if (part != null && key != null && language.TryGetValue(part, out Dictionary<string, string> texts) && texts.TryGetValue(key, out string text)) return text;
        return key;
    }

    public SkillTemplate GetSkill(int id) { return skills.TryGetValue(id, out SkillTemplate s) ? s : null; }

    public Monster GetMonster(int mid) { return monsterIndexs.TryGetValue(mid, out Monster m) ? m : null; }

    // Skill effects (particles and sounds) are art: there are none in this host.
    public Skill GetSkillEff(int id) { return null; }

    public string GetSystemErrorMsg(int code) { return GetLanguagePark("ServerErrorCode", code.ToString()); }
}
