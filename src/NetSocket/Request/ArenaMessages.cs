// Stands in for the cross-server arena protocol messages.
namespace NetSocket.Request
{
	/// <summary>Asks for the rows begin_idx..end_idx of the weekly arena rank list.</summary>
	public class c2s_week_arena_list
	{
		public int tp;
		public int begin_idx;
		public int end_idx;
	}
}
