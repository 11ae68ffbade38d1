// An item instance's info: template id, count, bind state, levels and quality.
public class BaseItemInfo
{
	public uint tpid;
	public uint id;
	public uint expire;
	public uint cnt;
	public bool bnd;
	public uint fh;
	public uint flvl;
	public uint fp;
	public uint qual;
	public uint t_lvl;
	public System.Collections.Generic.List<StoneInfo> stn = new System.Collections.Generic.List<StoneInfo>();
	public AdditionAtt addition_att = new AdditionAtt();
}
