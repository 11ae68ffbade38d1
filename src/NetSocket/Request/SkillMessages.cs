// The skill protocol messages: the skills the player has learned, the local player casting a skill at a target (0: none locked) and the saved skill bar.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class s2c_skill_list
	{
		public List<skillsInfo> skills;
	}

	public class c2s_cast_skill
	{
		public uint sid;
		public uint to_iid;
	}

	public class c2s_commit_conf
	{
		public List<msg_quickbar> quickbar;
	}
}
