// The game's config requirement checks: a list of "attchk" entries, each checked by PlayerManager.chks.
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

	// A time window check: the server time lies in the window of tmchk (see ConfigUtility.get_tmchk_time).
	public static bool check_tm(long curTm, Variant tmchk, long firstracttm, long combracttm)
	{
		Variant w = ConfigUtility.get_tmchk_time(curTm, tmchk.isArr ? tmchk[0] : tmchk, (int)firstracttm, (int)combracttm);
		return curTm >= w["stm"]._int64 && curTm <= w["etm"]._int64;
	}
}
