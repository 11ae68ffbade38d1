// Stands in for the settings pad's protocol messages: the map line list and the player-function message (offline robot options).
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_get_line_info
	{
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
	}

	public class s2c_ply_msg
	{
		public int tp;
		public int offline_robot_buyhp;
		public List<uint> offline_robot_pick_qual;
		public int offline_robot_respawn;
		public int offline_robot_sale;
		public string name;
		public int offline_time;
	}
}
