// The in-level guides' protocol messages: monsters entering and leaving the zone, the score board, collecting.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class s2c_monster_enter_zone
	{
		public List<MonsterInfo> monsters = new List<MonsterInfo>();
	}

	public class s2c_monster_leave_zone
	{
		public List<uint> iids = new List<uint>();
	}

	public class s2c_monster_respawn : GameLoader.Utils.CustomType.MonsterRespawnInfo { }

	public class c2s_lvl_pvpinfo_board
	{
	}

	public class s2c_lvl_pvpinfo_board_res
	{
		public List<msg_pvipinfo_board> infos = new List<msg_pvipinfo_board>();
	}

	public class c2s_collect_itm
	{
		public uint to_iid;
	}

	// A level's collected count after a collection.
	public class s2c_collect_itm_res
	{
		public uint ltpid;
		public int collect_cnt;
	}

	public class c2s_get_wrdboss_respawntm
	{
		public bool all;
	}

	public class s2c_wrdboss_respawntm_res
	{
		public List<boss_spawn> bosses = new List<boss_spawn>();
	}
}
