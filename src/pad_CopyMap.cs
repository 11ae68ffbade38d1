// The missing dungeon-map pad: keeps the player info the server sent while it is open.
using NetSocket.Request;

public class pad_CopyMap : PadBase
{
	public s2c_query_ply_info_res plyData;
	public NineContent _NineContent;

	public void OnGetPlyData(s2c_query_ply_info_res data) { plyData = data; }

	// The tower floor the player chose (its level conf); none until the tower page is shown.
	public Cross.Variant towerLvlData;
	public Cross.Variant Get_towerLvlData() { return towerLvlData; }
	public void reflushPageData(int page) { }

	// The tower page's sweep panel; the selected floor's drops.
	public UnityEngine.GameObject nineSweepPanel;
	public void RefreshTowerDropItemPage(Cross.Variant lvl) { towerLvlData = lvl; }
}
