// The game's bag pad (GUIManager.BagPanel): shown, it lays out the forge chain buttons; its baby model view and see-through look are drawing only.
public class BagPanel : PadBase
{
	public void AddModeToPanelBaobao() { }
	public BagLinkTips BagLinkTips;

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (isShow) SetChainSystem();
	}

	// The forge chain buttons (strengthen, inlay, soul) for the local character: {"common": {"chain_tiles": [{"id", "name", "needlvl", "tipswidth", "icon"}]}}.
	public void SetChainSystem()
	{
		BagLinkTips.CreateChainTile(LoadConfigManager.clientGeneralConfig.GetCommonConf("chain_tiles"), PlayerManager.characterInfo, true);
	}

	// The bag's see-through look while a trial page is up is drawing only.
	public void SetTransShow() { }
}
