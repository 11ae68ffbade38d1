// The game's character health part: current and max hp, moved by the server's hp changes, and which boss the boss bar shows.
using NetSocket.Request;

namespace Nordarix
{
	public class Health
	{
		public static uint CurrentBossBloodGuid;
		public static bool IsBossBloodShow;

		public BaseController owner;
		public int currenthp;
		public int maxHp;

		public Health(BaseController owner) { this.owner = owner; }

		public bool isFullBlood() { return currenthp >= maxHp; }

		public void OnHpChange(msg_hpchange change)
		{
			currenthp = System.Math.Max(0, currenthp + change.hpadd);
			UpdateUI();
		}

		// The head bar is drawn by the missing head display.
		public void UpdateUI() { }

		public static void UpdateBossBlood(uint guid, bool hide)
		{
			IsBossBloodShow = !hide;
			CurrentBossBloodGuid = hide ? 0 : guid;
		}
	}

	// The character's magic part: nothing in it is used.
	public class Magic
	{
		public BaseController owner;

		public Magic(BaseController owner) { this.owner = owner; }
	}
}
