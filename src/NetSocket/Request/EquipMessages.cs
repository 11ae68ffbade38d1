// The equipment protocol messages: wearing (add) or taking off an item, and dropping an expired trial item.
namespace NetSocket.Request
{
	public class c2s_change_eqp
	{
		public uint id;
		public bool add;
	}

	public class c2s_del_expire_itm
	{
		public uint id;
	}
}
