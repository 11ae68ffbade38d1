// The team tip under UIToolTipManager: the join request the player picked from the request list, with Agree and Refuse.
using UnityEngine;

public class ToolTeamTip : MonoBehaviour
{
	public team_join_reqs selected;
	UILabel nameLabel;

	public void SelectTeamTip(team_join_reqs req)
	{
		selected = req;
		if (nameLabel == null)
		{
			nameLabel = Child("Name").AddComponent<UILabel>();
			UIEventListener.Get(Child("BtnAgree")).onClick = go => Answer(true);
			UIEventListener.Get(Child("BtnRefuse")).onClick = go => Answer(false);
		}
		nameLabel.text = req.name;
		gameObject.SetActive(true);
	}

	void Answer(bool agree)
	{
		GameDataManager.teamData.confirm_join_team(selected.cid, agree);
		gameObject.SetActive(false);
		if (GUIManager.Teampanel.isShow) GUIManager.Teampanel.ShowJoinReqs();
	}

	GameObject Child(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		return go;
	}
}
