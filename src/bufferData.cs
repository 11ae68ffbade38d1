// The arena card's snapshot of a player's look (to skip rebuilding an unchanged model).
public class bufferData
{
	public uint cid;
	public int clothing;
	public int weapon_right_;
	public bool isEduCloth;
	public bool isEduWeapon;
	public int BaoBao_id;
}
