// The game's recurring-mission store (GameDataManager.rmissionData): a recurring mission's type from the mission config.
public class RmissionData
{
	public int GetRmisType(int rmis) => LoadConfigManager.svrMissionConfig.get_rmis_conf(rmis)?["type"] ?? 0;

	// The player's progress per recurring mission ({"fincnt", "misid"}), from the server.
	readonly System.Collections.Generic.Dictionary<int, Cross.Variant> infos = new System.Collections.Generic.Dictionary<int, Cross.Variant>();
	public void onRmisInfo(NetSocket.Request.s2c_rmis_info d) { infos[(int)d.rmis] = APP.createGroup("fincnt", d.fincnt, "misid", d.misid); if (GUIManager.crossServiceHall.isShow) GUIManager.crossServiceHall.SetRMis(); }
	public Cross.Variant GetPlayerRmisInfo(int rmis) { Cross.Variant v; return infos.TryGetValue(rmis, out v) ? v : null; }
	public void accept_mis(uint id) { NetworkManager.ClientHandle.Send(new NetSocket.Request.c2s_accept_rmis { id = id }); }
	public void requestRmisInfo(uint rmis) { NetworkManager.ClientHandle.Send(new NetSocket.Request.c2s_get_rmis_info { rmis = rmis }); }
}
