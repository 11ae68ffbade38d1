// The game's roll-purchase dialog of the dice board: the price text, then confirm buys the rolls with bound or plain yb.
using UnityEngine;
using Cross;

public class BuyTimesPanel : MonoBehaviour
{
	public UILabel tileName;
	Variant data;

	public void SetData(Variant d)
	{
		data = d;
		tileName.text = d["tileName"]._str;
		gameObject.SetActive(true);
	}

	public void OnClickOK()
	{
		GameDataManager.playerFunData.getRichman(2, data["cnt"]._int, data["isbnd"]._bool);
		OnClickClose();
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
		GUIManager.PadPlayCraps.RoleTrs.gameObject.SetActive(true);
		GUIManager.PadPlayCraps.ShaiziTrs.SetActive(true);
	}
}
