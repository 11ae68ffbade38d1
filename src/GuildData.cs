// The experience-guide table row (ex_guide.json): at a level range's mission, which trial the experience tip shows (MissionType 1 ride, 2 panda, 3 cloak, 5 titan).
public class GuildData
{
	public int minLevel;
	public int maxLevel;
	public int missionId;
	public int MissionType;
}
