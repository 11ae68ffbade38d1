// The game's nobility (titan) pad (GUIManager.WuxunPanel): the icon of the player's current titan form.
public class WuxunPanel : PadBase
{
	public string GetCurTaitanIcon()
	{
		RoleInfo info = PlayerManager.characterInfo;
		return LoadConfigManager.svrSkillConfig.GetSkillIconName((int)LoadConfigManager.svrGeneralConfig.GetNobilityRageByPinfo(info.noblv, (uint)info.carr));
	}
}
