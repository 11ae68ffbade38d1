// The skill bar's data: a quickbar slot as the server stores it and a skill book with its level.
public class msg_quickbar
{
	public uint id;
	public int pos;
	public int linktp;
}

public class skillbooks
{
	public uint bkid;
	public uint bk_lvl;
}
