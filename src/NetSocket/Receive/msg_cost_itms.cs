// The protocol's item-cost entry: an item instance and how many of it are spent.
namespace NetSocket.Receive
{
	public class msg_cost_itms
	{
		public uint id;
		public uint cnt;
	}
}
