// The team protocol's join request entry (a player asking to join the team).
public class team_join_reqs
{
	public uint cid;
	public string name;
	public uint level;
	public uint sex;
	public uint camp;
	public uint carr;
}
