// The game's dice-board state (PlayCrapsPanel): stage, step, pending move, next roll time and rolls left, as the server last sent them.
namespace Welrovo.GameData
{
	public class rich__man_data
	{
		public uint cur_gate;
		public uint cur_step;
		public uint mov_to_step;
		public uint next_throw_tm;
		public uint richman_leftcnt;
		public uint bndyb_buy_cnt;
	}
}
