/*
 * One row in a buddy list. Awake wires click and hover to the row, hover toggles the Selection
 * highlight, and a click passes the buddy set by SetData to the marriage page's friend selection.
 */
using UnityEngine;

public class temp_friend_info : MonoBehaviour {
	public UILabel Name;
	public UISprite Selection;
	msg_buddy _data;
	public void Awake()
	{
		UIEventListener.Get(gameObject).onClick = OnClickName;
		UIEventListener.Get(gameObject).onHover = OnHoverName;
	}
	public void SetData(msg_buddy data)
	{
		_data = data;
		if(data != null)
		{
			Name.text = _data.name;
		}
	}
	public void closeSelection()
	{
		NGUITools.SetActive(Selection.gameObject,false);
	}
	public void OnClickName(GameObject go)
	{
		// _data may still be null if SetData was never called or was given null.
		GUIManager.MarryPanel._getMarryPage.SetSelectionFriend(_data);
	}
	public void OnHoverName(GameObject go,bool state)
	{
		NGUITools.SetActive(Selection.gameObject,state);
	}
}
