// The team data store: whether the player has a team, and the create, invite and join requests.
using Cross;
using NetSocket.Request;

public class TeamData
{
	public uint team_leader;
	public System.Collections.Generic.List<team_teammate> teamdata = new System.Collections.Generic.List<team_teammate>();
	System.Action onCreated;

	public int TeamPlayNum() { return teamdata.Count; }

	// onCreated runs when the server's team info shows the new team.
	public void create_teamToCid(int cid, System.Action onCreated) { this.onCreated = onCreated; create_teamToCid(cid); }

	public bool selfHasTeam { get { return team_leader > 0; } }

	public void create_teamToCid(int cid) { NetworkManager.ClientHandle.Send(new c2s_create_team { cid = (uint)cid }); }

	public void invite_join_team(uint cid, string name) { NetworkManager.ClientHandle.Send(new c2s_invite_join_team { cid = cid }); }

	/// <summary>data: {"cid": a member of the team to join}.</summary>
	public void JoinTeam(Variant data) { NetworkManager.ClientHandle.Send(new c2s_join_team { cid = data["cid"] }); }

	public bool isLeader { get { return selfHasTeam && team_leader == PlayerManager.characterInfo.cid; } }

	// The ready check's answer; the leader also forwards a member's confirmation (cid).
	public void AskTeamBack(bool agree, uint cid = 0) { NetworkManager.ClientHandle.Send(new c2s_team_confirm { agree = agree, cid = cid }); }

	public void onTeamConfirm(s2c_team_confirm data)
	{
		GUIManager.TeamConfirmPanel.Set_Team_Confirm(data.members ?? new System.Collections.Generic.List<team_teammate>());
		GUIManager.TeamConfirmPanel.ShowPad(true);
	}

	public void onCreateTeamRes(s2c_create_team_res data) { GUIManager.TeamConfirmPanel.SendSvreCentPly(data); }

	public void onLvlErrMsg(s2c_lvl_err_msg data) { GUIManager.TeamConfirmPanel.SetErrLvl(data); }

	// Players asking to join; the team pad lists them.
	public System.Collections.Generic.List<team_join_reqs> joinReqs = new System.Collections.Generic.List<team_join_reqs>();

	public void onTeamJoinReqs(s2c_team_join_reqs data)
	{
		joinReqs = data.reqs ?? new System.Collections.Generic.List<team_join_reqs>();
		if (GUIManager.Teampanel.isShow) GUIManager.Teampanel.ShowJoinReqs();
	}

	public void confirm_join_team(uint cid, bool agree)
	{
		NetworkManager.ClientHandle.Send(new c2s_confirm_join_team { cid = cid, agree = agree });
		joinReqs.RemoveAll(r => r.cid == cid);
	}

	public void onTeamInfo(s2c_team_info data)
	{
		team_leader = data.leader;
		teamdata = data.members ?? new System.Collections.Generic.List<team_teammate>();
		System.Action act = onCreated;
		onCreated = null;
		if (act != null && selfHasTeam) act();
	}
}
