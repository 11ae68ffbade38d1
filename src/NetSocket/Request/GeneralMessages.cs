// The PK state and saved client settings (skill bar) protocol messages.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_set_pk_state
	{
		public uint tp;
		public uint pk_state;
	}

	public class s2c_set_pk_state_res
	{
		public uint pk_state;
	}

	public class c2s_get_conf
	{
	}

	public class s2c_get_conf_res
	{
		public List<msg_quickbar> quickbar;
	}
}
