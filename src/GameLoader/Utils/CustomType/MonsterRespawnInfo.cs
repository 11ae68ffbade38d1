// The game's monster respawn record: where and with how much hp and speed a monster comes back.
namespace GameLoader.Utils.CustomType
{
	public class MonsterRespawnInfo
	{
		public uint iid;
		public uint hp;
		public uint max_hp;
		public uint speed;
		public int x;
		public int y;
	}
}
