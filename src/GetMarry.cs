// The game's proposal page of the marriage pad: the online friends one can propose to, the rings on offer and the proposal button.
using System.Collections.Generic;
using UnityEngine;
using Cross;

/// <summary>
/// Fills the proposal page from lists the marriage pad hands it, clearing each grid and cloning a
/// hidden template per friend or ring. The picked friend is kept in selected and sent with the
/// "proposal" event when the button is clicked.
/// </summary>
public class GetMarry : MonoBehaviour
{
	public UIGrid friendGrid;
	public temp_friend_info friendItem;
	public UIGrid ringGrid;
	public GameObject ringItem;
	public UIButton marryBtn;
	msg_buddy selected;

	public void OpenMarryPage()
	{
		// Opening the page forgets any earlier pick, so a proposal sent before a new pick carries
		// null.
		selected = null;
		GUIManager.MarryPanel.setFriendComBoxInfo(true);
	}

	public void reflushFriendComBox(List<msg_buddy> friends)
	{
		NGUITools.DestroyChildren(friendGrid.transform);
		friendItem.gameObject.SetActive(false);
		foreach (msg_buddy buddy in friends)
		{
			GameObject row = NGUITools.AddChild(friendGrid.gameObject, friendItem.gameObject);
			row.name = buddy.name;
			row.SetActive(true);
			row.GetComponent<temp_friend_info>().SetData(buddy);
		}
		friendGrid.Reposition();
		// An empty list leaves the grid empty and also sends the marriage pad the "opentips"
		// event.
		if (friends.Count == 0) GUIManager.MarryPanel._onEvtBack("opentips");
	}

	public void showRingTile(List<Variant> rings)
	{
		NGUITools.DestroyChildren(ringGrid.transform);
		ringItem.SetActive(false);
		foreach (Variant ring in rings)
		{
			GameObject tile = NGUITools.AddChild(ringGrid.gameObject, ringItem);
			// The tile is named by the ring's id, which then keys its name in the "itemname"
			// language part and its count in the bag.
			tile.name = ring["id"]._str;
			tile.SetActive(true);
			tile.transform.Find("name").GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("itemname", tile.name);
			tile.transform.Find("cnt").GetComponent<UILabel>().text = PlayerManager.bagPacks.GetItemCount(ring["id"]).ToString();
		}
		ringGrid.Reposition();
	}

	public void SetSelectionFriend(msg_buddy buddy) { selected = buddy; }

	public void SetMarryBtn(bool on) { marryBtn.isEnabled = on; }

	public void OnClickProposal() { GUIManager.MarryPanel._onEvtBack("proposal", selected); }
}
