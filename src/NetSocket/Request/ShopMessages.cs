// The shop's buy request, sent when a shop tip's purchase is confirmed.
namespace NetSocket.Request
{
	public class c2s_buy_itm
	{
		public uint tpid;
		public uint cnt;
		public uint mktp;
		public uint npcid;
		public int gift_cid;
	}
}
