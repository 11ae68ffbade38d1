// The card-group event messages: a group's rows (idx as in LGUINewKfActivityData._setShowData), the ingot totals and the first-charge gift.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_get_cards
	{
		public int idx;
	}

	/// <summary>tcyb: ingots charged in total, tcyb_xf: ingots spent; fstcharge_got: the first-charge gift was claimed.</summary>
	public class s2c_cards
	{
		public int idx;
		public List<msg_cards> cards = new List<msg_cards>();
		// Null when the message does not carry them.
		public uint? tcyb;
		public uint? tcyb_xf;
		public bool? fstcharge_got;
	}

	public class c2s_get_fstcharge_awd
	{
	}
}
