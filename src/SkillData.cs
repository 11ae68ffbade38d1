// The game's skill store (GameDataManager.skillData): the skills the player has learned, with their levels.
using System.Collections.Generic;
using NetSocket.Request;

public class SkillData
{
	public List<skillsInfo> skills = new List<skillsInfo>();

	public void onSkillList(s2c_skill_list msg) { skills = msg.skills ?? new List<skillsInfo>(); }

	public bool isLearnSkill(int skid) { return skills.Exists(s => s.skid == skid); }

	// The learned level of a passive ("qi") skill, 0 when not learned: each level adds one unit to what it improves.
	public int GetQiSkillBySkillid(int skid)
	{
		skillsInfo s = skills.Find(k => k.skid == skid);
		return s != null ? (int)s.sklvl : 0;
	}
}
