// The game's in-level protocol structs the guide panels read: boss health and respawns, score board rows, damage rows.
using System.Collections.Generic;

/// <summary>A level monster's state: hp_per its health percent, respawn_tm the server second it returns.</summary>
public class monC
{
	public uint mon_id;
	public int hp_per;
	public long respawn_tm;
}

/// <summary>A row of the faction battle's score board; idx is its 1-based rank, filled in by the guide.</summary>
public class msg_pvipinfo_board
{
	public uint cid;
	public uint idx;
	public uint pt;
	public uint sideid;
}

/// <summary>A boss's next spawn: respawntm is the server second it comes back.</summary>
public class boss_spawn
{
	public uint mid;
	public uint respawntm;
}

/// <summary>A player's damage on a boss.</summary>
public class msg_ply_fun_list
{
	public string name;
	public long dmg;
}

public enum ClanWarProgressTips { BATTLESTEP = 1, WAITSTEP = 2 }

public static class MessageCollection
{
	public enum C2S_LIST { c2s_user_req_add_level_time = 44 }
}
