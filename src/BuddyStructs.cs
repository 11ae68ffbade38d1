// The friends protocol's player entry and the list kinds (serial ids) the friends pad shows.
public class msg_buddy
{
	public uint fcid;
	public string name;
	public uint lvl;
	public uint carr;
	public uint carrlvl;
	public uint camp;
	public uint sex;
	public uint combpt;
	public uint online;
	public bool isAddfriend;
}

public static class MsgSerDefine
{
	public const int SERIAL_ID_BUDDY = 1;
	public const int SERIAL_ID_NEAR = 2;
	public const int SERIAL_ID_BLACK = 3;
	public const int SERIAL_ID_BECOME_FRIEND = 4;
}
