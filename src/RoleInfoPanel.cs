// The missing role info pad: shows another player's info as the server sent it.
using NetSocket.Request;

public class RoleInfoPanel : PadBase
{
	public UILabel nameLabel;

	public void setVlaue(uint cid, s2c_query_ply_info_res data)
	{
		nameLabel.text = data.name;
		ShowPad(true);
	}
}
