// The arena protocol entries: a ladder opponent, a player shown in a ranking hall, and a shared entry pool.
/// <summary>rank counts from 0; ismon: a monster stands in this place; name, camp and carr fill the rank pad's row.</summary>
public class msg_olarena_challenge
{
	public uint rank;
	public uint id;
	public bool ismon;
	public int combpt;
	public string name;
	public int camp;
	public int carr;
}

public class msg_clanter_show_ply
{
	public uint cid;
	public string name;
}

/// <summary>A shared entry pool: bought entries (buycnt, costbuycnt) and entries left.</summary>
public class msg_lvlshare
{
	public uint tp;
	public uint buycnt;
	public int costbuycnt;
	public int cntleft;
}
