// The game's mission list of the player (PlayerManager.Instance.mission): each mission's type and text, [{"tp", "str"}].
using System.Collections.Generic;
using Cross;

public class MissionData
{
	public List<Variant> _content = new List<Variant>();

	// GameDataManager.missionData: the travel to a mission's goal NPC, whose tile is in the map config.
	public uint goingToNpc;

	// The arena hall's daily counts come in an s2c_ply_msg of tp 30; accepted missions in s2c_accepted_mis.
	NetSocket.Request.s2c_ply_msg arenaDay;
	public List<uint> accepted = new List<uint>();
	public void onPlyMsg(NetSocket.Request.s2c_ply_msg msg) { if (msg.tp != 30) return; arenaDay = msg; if (GUIManager.crossServiceHall.isShow) GUIManager.crossServiceHall.SetRMis(); }
	// A newly accepted mission may start an item trial (ex_guide.json).
	public void onAccepted(NetSocket.Request.s2c_accepted_mis msg)
	{
		List<uint> old = accepted;
		accepted = msg.ids ?? new List<uint>();
		foreach (uint id in accepted) if (!old.Contains(id)) GUIManager.ExperiencePanel.CheckEXGuildDataByID((int)id);
	}
	public NetSocket.Request.s2c_ply_msg GetArenaDayData() { return arenaDay; }
	public bool is_accepted_mis(uint id) { return accepted.Contains(id); }
	public void comit_mis(uint id, bool a, bool b) { NetworkManager.ClientHandle.Send(new NetSocket.Request.c2s_commit_mis { id = id }); }

	public void go_toNpc(uint misId)
	{
		Variant conf = LoadConfigManager.svrMissionConfig.get_mission_conf(misId, PlayerManager.characterInfo.camp);
		goingToNpc = conf["goal"]?["talknpc"] ?? 0u;
		Variant pos = LoadConfigManager.svrMapConfig.get_npc_pos(goingToNpc);
		if (pos != null) AImgr.goto_map(LoadConfigManager.svrMapConfig.get_npc_map_id(goingToNpc), pos["x"], pos["y"], false);
	}
}
