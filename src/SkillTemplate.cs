// The game's skill config entry (SystemManager.database.GetSkill).
public class SkillTemplate
{
	public int skillID;
	public int resourceId;
	public int cdgroup;
	public int skillPos;
}
