// The friends data store: the friend, stranger and blacklist lists and the suggested players, with their requests.
using System.Collections.Generic;
using NetSocket.Request;

public class BuddyData
{
	/// <summary>
	/// Lists kept by kind tp (the MsgSerDefine serial ids); becomeList holds the suggested players.
	/// </summary>
	readonly Dictionary<uint, List<msg_buddy>> lists = new Dictionary<uint, List<msg_buddy>>();
	List<msg_buddy> becomeList = new List<msg_buddy>();

	public List<msg_buddy> getBuddyList(uint tp)
	{
		List<msg_buddy> list;
		// An unknown kind gets an empty list stored under it, so callers always get a list and
		// their edits to it stay in the store.
		if (!lists.TryGetValue(tp, out list)) lists[tp] = list = new List<msg_buddy>();
		return list;
	}

	public int getBuddyCnt(uint tp) { return getBuddyList(tp).Count; }

	public int getOLBuddyCnt(uint tp) { return getBuddyList(tp).FindAll(b => b.online > 0).Count; }

	public bool isBuddyInList(uint tp, uint cid) { return getBuddyList(tp).Exists(b => b.fcid == cid); }

	public List<msg_buddy> getBecomeBuddyList() { return becomeList; }

	/// <summary>The suggestion list itself, so a row can drop the player it just added.</summary>
	public List<msg_buddy> getaddFriendList() { return becomeList; }

	public void add_buddy(uint fcid, uint tp) { NetworkManager.ClientHandle.Send(new c2s_add_buddy { fcid = fcid, tp = tp }); }

	public void rmv_buddy(uint fcid, uint tp) { NetworkManager.ClientHandle.Send(new c2s_rmv_buddy { fcid = fcid, tp = tp }); }

	public void GetRecommedBuddy() { NetworkManager.ClientHandle.Send(new c2s_get_recommend_buddy()); }

	public void queryAllOnlineBuddy() { NetworkManager.ClientHandle.Send(new c2s_query_online_buddy()); }

	public void onBuddyList(s2c_buddy_list data)
	{
		// A list message replaces that kind's whole list; a null list becomes empty.
		lists[data.tp] = data.buddies ?? new List<msg_buddy>();
		Refresh();
	}

	public void onAddBuddy(s2c_add_buddy data)
	{
		List<msg_buddy> list = getBuddyList(data.tp);
		// The added player replaces any entry with the same fcid, so a repeated add leaves one
		// entry; it also drops out of the suggestions.
		list.RemoveAll(b => b.fcid == data.buddy.fcid);
		list.Add(data.buddy);
		becomeList.RemoveAll(b => b.fcid == data.buddy.fcid);
		Refresh();
	}

	public void onRmvBuddy(s2c_rmv_buddy data)
	{
		getBuddyList(data.tp).RemoveAll(b => b.fcid == data.fcid);
		Refresh();
	}

	public void onRecommendBuddy(s2c_recommend_buddy data)
	{
		becomeList = data.buddies ?? new List<msg_buddy>();
		Refresh();
	}

	public void onOnlineBuddy(s2c_online_buddy data)
	{
		// Every listed player is set online (1) only if its fcid is in the message's cids; a null
		// cids marks everyone offline.
		foreach (List<msg_buddy> list in lists.Values)
			foreach (msg_buddy b in list)
				b.online = data.cids != null && data.cids.Contains(b.fcid) ? 1u : 0u;
		Refresh();
	}

	void Refresh()
	{
		// An open friends pad redraws; otherwise only the main screen's red point updates.
		if (GUIManager.FriendPanel.isShow) GUIManager.FriendPanel.UpdatePanel();
		else GUIManager.MainGUIPanel.setBuddyRedPoint();
	}
}
