// The compose (item merge) config rows ComposePanel builds from client_general.json "compose", and its category enums.
using System.Collections.Generic;
using Cross;

namespace LuaInterface
{
	// Category order of the compose tabs and of the config's "compose" list.
	public enum ComposeType { Stone, Mount, Armor, InnerArmor, Stength, Identify, Weapon, BuffEquipment }

	// Groups of the Identify category.
	public enum IdentifyType { Other, Shield }

	// Entry index of each shield layer in the Shield group.
	public enum ShieldLayerType { Seven = 6, Eight = 7, Nine = 8, Ten = 9 }

	public class compose_conf
	{
		public Variant attchk;
		public List<compose_items> items;
		public bool showSign;
		public compose_tmchk tmchk;
		public uint tp;
	}

	public class compose_tmchk
	{
		public int optm;
		public int cb_optm;
	}

	public class compose_items
	{
		public Variant attchk;
		public uint id;
		public string name;
		public List<compose_info> info;
		public bool showSign;
	}

	public class compose_info
	{
		public Variant attchk;
		public string desc;
		public List<info_itemchk> itemchk;
		public uint itemid;
		public bool multi;
		public string name;
		public uint recipe;
		public uint type;
		public bool showSign;
	}

	public class info_itemchk
	{
		public uint tpid;
		public uint cnt;
	}

	// Where a recipe sits in the category / group / entry lists.
	public class RecipePos
	{
		public uint recipe;
		public int faIndex1;
		public int faIndex2;
		public int faIndex3;
	}
}
