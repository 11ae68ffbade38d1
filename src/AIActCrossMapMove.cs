// The game's auto-walk action to a tile of a map: args {"mpid", "x", "y"} (tiles), run by AImgr.doAct.
using Cross;

public class AIActCrossMapMove
{
	public readonly uint mpid, x, y;

	public AIActCrossMapMove(Variant args)
	{
		mpid = args["mpid"]._uint;
		x = args["x"]._uint;
		y = args["y"]._uint;
	}
}
