// Stands in for the team data store: whether the player has a team, and the create, invite and join requests.
using Cross;
using NetSocket.Request;

public class TeamData
{
	public uint team_leader;

	public bool selfHasTeam { get { return team_leader > 0; } }

	public void create_teamToCid(int cid) { NetworkManager.ClientHandle.Send(new c2s_create_team { cid = (uint)cid }); }

	public void invite_join_team(uint cid, string name) { NetworkManager.ClientHandle.Send(new c2s_invite_join_team { cid = cid }); }

	/// <summary>data: {"cid": a member of the team to join}.</summary>
	public void JoinTeam(Variant data) { NetworkManager.ClientHandle.Send(new c2s_join_team { cid = data["cid"] }); }

	public void onTeamInfo(s2c_team_info data) { team_leader = data.leader; }
}
