// The settings pad's protocol messages: the map line list and the player-function message (offline robot options).
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_get_line_info
	{
	}

	public class c2s_change_name
	{
		public string name;
	}

	/// <summary>nor_line normal lines; line_busy[i] is line i's load (0 idle, 1 busy, 2 full).</summary>
	public class s2c_line_info_res
	{
		public uint nor_line;
		public List<uint> line_busy = new List<uint>();
	}

	/// <summary>tp picks the function; for PlayerFunData.OFFLINE_ROBOT, subtp 0 asks for the options and 1..5 set one.</summary>
	public class c2s_ply_msg
	{
		public int tp;
		public uint subtp;
		public int offline_robot_buyhp;
		public List<uint> offline_robot_pick_qual;
		public int offline_robot_respawn;
		public int offline_robot_sale;
		public int is_offline_robot;
		public uint id;
		public uint self_level_iid;
		public uint add_time_id;
		public uint buy_cnt;
	}

	public class s2c_ply_msg
	{
		public int tp;
		public int daily_arena_win_cnt;
		public int daily_enter_arena_cnt;
		public int offline_robot_buyhp;
		public List<uint> offline_robot_pick_qual;
		public int offline_robot_respawn;
		public int offline_robot_sale;
		public string name;
		public int offline_time;
		// In-level refreshes: subtp, the level's stages, its monsters' health and respawns, its player count; a boss's damage list.
		public uint subtp;
		public List<Mogo.RPC.tmtrigs> tmtrigs;
		public List<monC> mons;
		public uint ply_cnt;
		public bool result;
		public List<msg_ply_fun_list> ply_fun_list;
		public List<km> awdact_killmon = new List<km>();
		// The dice board (PlayerFunData.RICHMAN): stage, step, pending move, next roll time (s), rolls left and bought, the rolled face.
		public uint cur_gate;
		public uint cur_step;
		public uint mov_to_step;
		public uint next_throw_tm;
		public uint richman_leftcnt;
		public uint bndyb_buy_cnt;
		public int num;
		public List<msg_noretbndyb> noretbndyb = new List<msg_noretbndyb>();	// the level investment's returns
	}
}
