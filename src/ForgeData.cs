// The game's forge store (GameDataManager.forgeData): the worn equipment the server sends and its forge results.
using NetSocket.Request;

public class ForgeData
{
	public void onEqpList(s2c_eqp_list msg)
	{
		PlayerManager.bagPacks.EquipmentPackIndexs.Clear();
		foreach (BaseItemInfo info in msg.eqps)
		{
			EquipmentItem item = new EquipmentItem();
			item.Init(info);
			PlayerManager.bagPacks.EquipmentPackIndexs[info.id] = item;
		}
	}

	// A forge result: the item's new level is kept and the forge pad redraws it; a failure shows its error.
	public void onEqpForgeRes(s2c_eqp_forge_res msg)
	{
		if (msg.res != 0)
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetSystemErrorMsg(msg.res), PopTipMsgType.SYSMSG_TYPE_RB1);
			return;
		}
		EquipmentItem eqp;
		BagItem bi;
		if (PlayerManager.bagPacks.EquipmentPackIndexs.TryGetValue(msg.id, out eqp))
		{
			eqp.info.flvl = msg.flvl;
			GUIManager.ForgePanel.UpdateEquipItemLevel(msg.id, "eqp");
		}
		else if (PlayerManager.bagPacks.BagItemPackIndexs.TryGetValue(msg.id, out bi))
		{
			bi.info.flvl = msg.flvl;
			GUIManager.ForgePanel.UpdateEquipItemLevel(msg.id, "bag");
		}
	}
}
