// The team protocol's member entry.
public class team_teammate
{
	public uint cid;
	public string name;
	public uint carr;
	public uint sex;
	public uint camp;
	public uint level;
	public int idx;
}
