// One row of the get-stronger pad: an aspect's title, the combat gain it offers and its advice lines.
using System.Collections.Generic;
using Cross;
using UnityEngine;

public class StrongerTemple : MonoBehaviour
{
	public UILabel title;
	public UILabel compt;
	public UILabel info;

	// data: {"tileDesc", "comptStr", "infoDesc"} or, for grouped aspects, advice lines nested in "urgentNeed" and "recomArr".
	public void showValue(Variant data)
	{
		title.text = data["tileDesc"]?._str ?? string.Empty;
		compt.text = data["comptStr"]?._str ?? string.Empty;
		List<string> lines = new List<string>();
		Collect(data, lines);
		info.text = string.Join("\n", lines);
	}

	static void Collect(Variant v, List<string> lines)
	{
		if (v == null) return;
		if (v.isArr) { foreach (Variant e in v._arr) Collect(e, lines); return; }
		if (v.ContainsKey("infoDesc")) lines.Add(v["infoDesc"]._str);
		Collect(v["urgentNeed"], lines);
		Collect(v["recomArr"], lines);
	}
}
