// The team tip under UIToolTipManager: the join request the player picked from the request list.
using UnityEngine;

public class ToolTeamTip : MonoBehaviour
{
	public team_join_reqs selected;

	public void SelectTeamTip(team_join_reqs req) { selected = req; }
}
