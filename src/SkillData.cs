// The game's skill store (GameDataManager.skillData): the skills the player has learned, with their levels.
using System.Collections.Generic;
using NetSocket.Request;

public class SkillData
{
	public List<skillsInfo> skills = new List<skillsInfo>();

	// A skill learned since the last list flies to its slot on the bar, which then saves the quickbar.
	public void onSkillList(s2c_skill_list msg)
	{
		List<skillsInfo> old = skills;
		skills = msg.skills ?? new List<skillsInfo>();
		if (old.Count > 0 && PlayerSkillUseController.Instance != null)
			foreach (skillsInfo s in skills) if (!old.Exists(o => o.skid == s.skid)) PlayerSkillUseController.Instance.FlyNewSkill(s.skid);
		ToSkillBar();
	}

	// The learned skills take their slots on the skill bar, once the player is in the world.
	public void ToSkillBar()
	{
		if (PlayController.Instance == null || PlayerSkillUseController.Instance == null) return;
		foreach (skillsInfo s in skills) PlayerSkillUseController.Instance.AddSkill((int)s.skid);
	}

	public bool isLearnSkill(int skid) { return skills.Exists(s => s.skid == skid); }

	// The learned level of a passive ("qi") skill, 0 when not learned: each level adds one unit to what it improves.
	public int GetQiSkillBySkillid(int skid)
	{
		skillsInfo s = skills.Find(k => k.skid == skid);
		return s != null ? (int)s.sklvl : 0;
	}
}
