// Stands in for the game's character health part: the current hp, moved by the server's hp changes.
using NetSocket.Request;

namespace Nordarix
{
	public class Health
	{
		public int currenthp;

		public void OnHpChange(msg_hpchange change)
		{
			currenthp = System.Math.Max(0, currenthp + change.hpadd);
		}
	}
}
