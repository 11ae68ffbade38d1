// The game's clan store (GameDataManager.clanData): the clan's members and the invite requests.
using System.Collections.Generic;
using NetSocket.Request;

public class ClanData
{
	public List<uint> memberCids = new List<uint>();

	public bool isClanPly(uint cid) { return memberCids.Contains(cid); }
	public void invite_add_clan(uint cid) { NetworkManager.ClientHandle.Send(new c2s_invite_add_clan { cid = cid }); }
	public void agreeInvite_add_clan() { NetworkManager.ClientHandle.Send(new c2s_agree_invite_add_clan()); }

	// The clan's members (the level-end page counts clanmates in the team).
	public void onClanMembers(s2c_clan_members msg) { memberCids = msg.cids ?? new List<uint>(); }

	// A player message of this type is a clan invite: name invites the player.
	public const int INVITE_ADD_CLAN = 41;
	public void onPlyMsg(s2c_ply_msg msg) { if (msg.tp == INVITE_ADD_CLAN) GUIManager.CopyEndPanel.SetInviteAdd(msg); }
}

// Stands in for the game's item store (GameDataManager.itemData): splitting a stack.
public class ItemData
{
	public void split_item(uint id, uint cnt) { NetworkManager.ClientHandle.Send(new c2s_split_item { id = id, cnt = cnt }); }
	public s2c_get_dbmkt_itm_res dbmkt;
	public void get_dbmkt_itm() { NetworkManager.ClientHandle.Send(new c2s_get_dbmkt_itm()); }
	public s2c_get_dbmkt_itm_res get_dbmkt_itm1() { return dbmkt; }
	public void onDbmktItm(s2c_get_dbmkt_itm_res msg) { dbmkt = msg; }
	// Asks the server to sort the bag (tp 0) or the warehouse.
	public void sort_pkg(int tp) { NetworkManager.ClientHandle.Send(new c2s_sort_pkg { tp = tp }); }
	// A merge result goes to the pad that asked (BagPacks.cur_recipe): a cloak shop recipe's success lets an open cloak exchange send its next conversion; any other recipe's result goes to the compose pad.
	public void onItmMerge(s2c_itm_merge_res res)
	{
		if (LoadConfigManager.clientGeneralConfig.GetCloakConvertInfo().Exists(c => c["recipe"] == PlayerManager.bagPacks.cur_recipe))
		{
			CloakConvert cloak = PlayerManager.OpenPad<CloakConvert>();
			if (res.res == 0 && cloak != null && cloak.exchangePanel.gameObject.activeInHierarchy) cloak.exchangePanel.SendMSG();
		}
		else if (res.res == 0) GUIManager.ComposePanel.CompSuccess(); else GUIManager.ComposePanel.CompFail();
	}
}
