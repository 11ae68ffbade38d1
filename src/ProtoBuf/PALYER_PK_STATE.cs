// The game's protocol enum of the player's PK state.
namespace ProtoBuf
{
	public enum PALYER_PK_STATE { PALYER_PK = 1 }
}
