// The game's item models beside BagItem: a worn equipment item, an inlaid stone and an attached attribute.
public class EquipmentItem : BagItem
{
}

public class StoneInfo
{
	public uint id;
	public uint tpid;
	public int idx;
	public bool is_active;
}

public class AdditionAtt
{
	public uint att_id;
	public uint att_lvl;
}
