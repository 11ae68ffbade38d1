// The game's link handler: "openui_<window>[_<tab>]" opens that window; "autokillmon_<map>_<x>_<y>" walks there to fight.
using System;

public static class UrlTrigger
{
	public static void Linkfun(string link)
	{
		string[] p = link.Split('_');
		open_window_type type;
		if (p.Length > 1 && p[0] == "openui" && (Enum.TryParse(p[1] + "Panel", true, out type) || Enum.TryParse(p[1], true, out type)))
		{
			// The shop is the window opened on a tab (its toggle's index).
			if (p.Length > 2 && type == open_window_type.ShopPanel) GUIManager.PadShop.SetCurrentToggle(int.Parse(p[2]));
			GUIManager.OpenWindow(type);
		}
		if (p.Length > 3 && p[0] == "autokillmon") GUIManager.CopyGuidePanel.autokillmon(uint.Parse(p[1]), uint.Parse(p[2]), uint.Parse(p[3]));
	}
}
