// The missing role info pad: shows another player's info as the server sent it.
using NetSocket.Request;

public class RoleInfoPanel : PadBase
{
	public UILabel nameLabel;
	public UILabel carrLabel;
	public UILabel combptLabel;
	public UISprite headSprite;

	public void setVlaue(uint cid, s2c_query_ply_info_res data)
	{
		nameLabel.text = data.name;
		carrLabel.text = UIUtility.DecodeCarrNew(APP.createGroup("carr", data.carr, "camp", data.camp));
		combptLabel.text = data.combpt.ToString();
		headSprite.spriteName = "head_" + data.carr + "_" + data.sex + "_" + data.camp;
		ShowPad(true);
	}

	public void OnClickClose() { ShowPad(false); }
}
