// Stands in for the game's bag pad (GUIManager.BagPanel): its baby model view is drawn by the missing model code.
public class BagPanel : PadBase
{
	public void AddModeToPanelBaobao() { }
	public BagLinkTips BagLinkTips;

	// The forge chain buttons (strengthen, inlay, soul) for the local character: {"common": {"chain_tiles": [{"id", "name", "needlvl", "tipswidth", "icon"}]}}.
	public void SetChainSystem()
	{
		BagLinkTips.CreateChainTile(LoadConfigManager.clientGeneralConfig.GetCommonConf("chain_tiles"), PlayerManager.characterInfo, true);
	}

	// The bag's see-through look while a trial page is up is drawing only.
	public void SetTransShow() { }
}
