// The game's activity data-table rows read by SystemManager.database: new-server event rows and festival event rows.
public class NewServerActiveData
{
	public int type;
	public int awdid;
	public string titleName;
	public int itemId1, itemId1Cnt, itemId2, itemId2Cnt, itemId3, itemId3Cnt;
	public int maxply;
	public int monid, mapid, x, y;
}

public class FestivalAcitveData
{
	public int type;
	public int awdid;
	public string title;
	public string desc;
	public long activeTime;
	public int combat;
	public int item1Id, item1Numb, item2Id, item2Numb, item3Id, item3Numb, item4Id, item4Numb;
	public int mapID, posX, posY;
}
