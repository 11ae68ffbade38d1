// The game's RPC definitions the level guides use: the refresh request kinds of c2s_ply_msg and a timed level trigger.
namespace Mogo.RPC
{
	public enum C2S_PLY_MSG { REFRESH = 28 }

	public enum C2S_PLY_MSG_SUBVAL_REFRESH { SELF_MAP_DATA = 2, CLTWAR_DATA = 3 }

	/// <summary>A level stage: showid names its texts, tm is the server second it ends.</summary>
	public class tmtrigs
	{
		public uint showid;
		public uint tm;
	}
}
