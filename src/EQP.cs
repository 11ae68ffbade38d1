// The game's equipment slot numbers.
public static class EQP
{
	public enum POS
	{
		BF_WEAPON = 1,
		BF_CLOTH = 2,
		Pet = 11,
		Baby = 12,
		MonSter = 13,
	}
}
