// Stands in for the game's database behind SystemManager.database: language texts and data tables from src/Data.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public class GameDatabase
{
    readonly Dictionary<string, Dictionary<string, string>> language;
    readonly Dictionary<int, SkillTemplate> skills;

    public GameDatabase(string dataDir)
    {
        language = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(dataDir, "language.json")));
        skills = JsonSerializer.Deserialize<Dictionary<int, SkillTemplate>>(File.ReadAllText(Path.Combine(dataDir, "skill.json")), new JsonSerializerOptions { IncludeFields = true });
    }

    // The text of key in part; a missing text shows the key itself.
    public string GetLanguagePark(string part, string key)
    {
        if (part != null && key != null && language.TryGetValue(part, out Dictionary<string, string> texts) && texts.TryGetValue(key, out string text)) return text;
        return key;
    }

    public SkillTemplate GetSkill(int id) { return skills.TryGetValue(id, out SkillTemplate s) ? s : null; }
}
