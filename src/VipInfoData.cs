// The VIP store (GameDataManager.vipInfoData): whether the player is a VIP.
public class VipInfoData
{
	public bool isVip() { return PlayerManager.characterInfo.isVip; }
}
