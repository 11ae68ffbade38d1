// The game's skill store (GameDataManager.skillData): the skills the player has learned, with their levels.
using System.Collections.Generic;
using NetSocket.Request;

public class SkillData
{
	public List<skillsInfo> skills = new List<skillsInfo>();

	public void onSkillList(s2c_skill_list msg)
	{
		List<skillsInfo> known = skills;
		skills = msg.skills ?? new List<skillsInfo>();
		if (known.Count > 0) foreach (skillsInfo s in skills) if (!known.Exists(k => k.skid == s.skid)) NewSkill((int)s.skid);
		ToSkillBar();
	}

	// A skill learned in the world flies to its slot and offers itself in a skill-use tip; a tap on the tip casts it.
	void NewSkill(int skid)
	{
		if (PlayController.Instance == null || PlayerSkillUseController.Instance == null) return;
		PlayerSkillUseController.Instance.FlyNewSkill((uint)skid);
		UIToolTipManager.Instance.ToolSkillUseTip.AddSkillUseTip(LoadConfigManager.svrSkillConfig.GetSkillIconName(skid), SystemManager.database.GetLanguagePark("skillName", skid.ToString()),
			() => PlayController.Instance.components.skillmgr.UseSkill(skid, false));
	}

	// The learned skills take their slots on the skill bar, once the player is in the world, then the saved quickbar (s2c_get_conf_res) its own.
	public void ToSkillBar()
	{
		if (PlayController.Instance == null || PlayerSkillUseController.Instance == null) return;
		// A skill with no slot on the bar is the normal attack (button 0).
		foreach (skillsInfo s in skills)
			if (SystemManager.database.GetSkill((int)s.skid)?.skillPos == 0) PlayerSkillUseController.Instance.SetNormalSkil((int)s.skid, (int)s.sklvl);
			else PlayerSkillUseController.Instance.AddSkill((int)s.skid);
		if (PlayerManager.Instance.clientConfig != null) PlayerSkillUseController.Instance.SetQuickBarArr(PlayerManager.Instance.clientConfig);
	}

	public bool isLearnSkill(int skid) { return skills.Exists(s => s.skid == skid); }

	// The learned level of a passive ("qi") skill, 0 when not learned: each level adds one unit to what it improves.
	public int GetQiSkillBySkillid(int skid)
	{
		skillsInfo s = skills.Find(k => k.skid == skid);
		return s != null ? (int)s.sklvl : 0;
	}
}
