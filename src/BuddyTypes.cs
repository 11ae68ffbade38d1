// The game's buddy list kinds and buddy actions (the same serial ids as MsgSerDefine: 1 is the friends list).
public enum BuddyType
{
	BT_FRIEND = 1,
	buddy = 1,
}

public enum BuddyActionType
{
	BA_ADD = 1,
}
