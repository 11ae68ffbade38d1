// The game's shop purchase request that a pad hands to the shop tip.
public class TempShop
{
	public string buyType;
	public uint tpid;
	public uint mktp;
	public uint npcid;
	public int gift_cid;
	public uint cnt;
	public bool usegold;
	public System.Action buyCallback;
	public Cross.Variant buydata;
}
