// The missing team setup pad: opened again after a ready check, and creates the player's team.
public class Teampanel : PadBase
{
	public void creatTeam() { GameDataManager.teamData.create_teamToCid((int)PlayerManager.characterInfo.cid); }
}
