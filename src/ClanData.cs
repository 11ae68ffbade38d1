// Stands in for the game's clan store (GameDataManager.clanData): the clan's members and the invite requests.
using System.Collections.Generic;
using NetSocket.Request;

public class ClanData
{
	public List<uint> memberCids = new List<uint>();

	public bool isClanPly(uint cid) { return memberCids.Contains(cid); }
	public void invite_add_clan(uint cid) { NetworkManager.ClientHandle.Send(new c2s_invite_add_clan { cid = cid }); }
	public void agreeInvite_add_clan() { NetworkManager.ClientHandle.Send(new c2s_agree_invite_add_clan()); }
}

// Stands in for the game's item store (GameDataManager.itemData): splitting a stack.
public class ItemData
{
	public void split_item(uint id, uint cnt) { NetworkManager.ClientHandle.Send(new c2s_split_item { id = id, cnt = cnt }); }
}
