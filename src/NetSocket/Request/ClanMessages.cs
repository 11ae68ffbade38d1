// The clan invite and item split protocol messages.
namespace NetSocket.Request
{
	public class c2s_invite_add_clan
	{
		public uint cid;
	}

	public class c2s_agree_invite_add_clan { }

	public class c2s_split_item
	{
		public uint id;
		public uint cnt;
	}
}
