// The local player's own data: the role's values, the bag, and the shop's answer to a purchase.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace NetSocket.Request
{
	/// <summary>The player's role: any RoleInfo fields by name ({"gold":1000,"level":60,…}); the fields sent are set, the others kept.</summary>
	public class s2c_role_info
	{
		[JsonExtensionData] public Dictionary<string, JsonElement> fields;
	}

	/// <summary>The whole bag, one entry per stack; replaces the bag held.</summary>
	public class s2c_bag_list
	{
		public List<BaseItemInfo> itms;
	}

	/// <summary>The answer to c2s_buy_itm: res 0 is bought (the bag and the role follow in their own messages).</summary>
	public class s2c_buy_itm_res
	{
		public int res;
		public uint tpid;
		public uint cnt;
	}
}
