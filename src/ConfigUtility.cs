// The game's config time helper: an event's start and end ("stm"/"etm", ms) from a "tmchk" entry.
using System;
using Cross;

public static class ConfigUtility
{
	// "tb"/"te" are the begin and end as "yyyy-MM-dd HH:mm:ss" (UTC) or unix seconds; a missing end is open.
	public static Variant get_tmchk_time(long curTm, Variant tmchk, int firstracttm, int combracttm)
	{
		return APP.createGroup("stm", Ms(tmchk["tb"], 0), "etm", Ms(tmchk["te"], long.MaxValue / 2));
	}

	static long Ms(Variant v, long none)
	{
		if (v is null) return none;
		DateTime d;
		if (DateTime.TryParse(v._str, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out d) && v._str.Contains("-"))
			return new DateTimeOffset(d, TimeSpan.Zero).ToUnixTimeMilliseconds();
		return v._int64 * 1000;
	}
}
