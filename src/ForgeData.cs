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

	// A forge result: the item keeps what the action (tp) changed and the forge pad redraws it through that page's hook; a failure shows its error.
	public void onEqpForgeRes(s2c_eqp_forge_res msg)
	{
		if (msg.res != 0)
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetSystemErrorMsg(msg.res), PopTipMsgType.SYSMSG_TYPE_RB1);
			return;
		}
		EquipmentItem eqp;
		BagItem bi;
		bool worn = PlayerManager.bagPacks.EquipmentPackIndexs.TryGetValue(msg.id, out eqp);
		if (worn) bi = eqp;
		else if (!PlayerManager.bagPacks.BagItemPackIndexs.TryGetValue(msg.id, out bi)) return;
		ForgePanel pad = GUIManager.ForgePanel;
		bool shown = pad.gameObject.activeInHierarchy;
		switch (msg.tp)
		{
			case 1:
				bi.info.flvl = msg.flvl;
				pad.UpdateEquipItemLevel(msg.id, worn ? "eqp" : "bag");
				break;
			case 9:
			case 10:
				bi.info.addition_att = msg.addition_att ?? new AdditionAtt();
				if (shown) pad.WhenEquipAttachedChange(msg.id);
				break;
			case 11:
				bi.info.stn = msg.stn ?? new System.Collections.Generic.List<StoneInfo>();
				if (shown) pad.WhenEquipStoneChange(msg.id);
				break;
			case 12:
				bi.info.t_lvl = msg.t_lvl;
				if (shown) pad.WhenPetChange(msg.id);
				break;
			case 14:
			case 15:
				bi.info.fh = msg.fh;
				if (shown) pad.WhenSoluLevelChange(msg.id, worn);
				pad.UpdateSoluValue();
				break;
		}
	}
}
