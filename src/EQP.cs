// The game's equipment slot numbers, as the item config's "pos" gives them (weapon 6, cloth 2, ride 11, pet 12).
public static class EQP
{
	public enum POS
	{
		BF_WEAPON = 6,
		BF_CLOTH = 2,
		MonSter = 11,
		Pet = 12,
		Baby = 13,
	}
}
