// Stands in for the game's config requirement checks: a list of "attchk" entries, each checked by PlayerManager.chks.
using Cross;

public static class checks
{
	// True when every entry passes; no entries pass.
	public static bool is_attchk(Variant chks, RoleInfo role)
	{
		if (chks == null) return true;
		foreach (Variant c in chks.isArr ? chks._arr : new System.Collections.Generic.List<Variant> { chks })
			if (!PlayerManager.chks.attchk(role, c)) return false;
		return true;
	}
}
