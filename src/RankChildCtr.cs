// One row of the rank pad: a label per column, filled from the column objects ({"text", "fontcolor"}) the pad builds.
using Cross;
using UnityEngine;

namespace RedDot
{
	public class RankChildCtr : MonoBehaviour
	{
		public UILabel[] labels = new UILabel[5];

		// A null row clears the labels; carrlvl only matters to the missing class icon art.
		public void InitChildMessage(Variant data, bool show, bool select, int carrlvl)
		{
			for (int i = 0; i < labels.Length; i++)
			{
				Variant col = data != null && i < data.Count ? data[i] : null;
				labels[i].text = col == null ? string.Empty : (col.ContainsKey("fontcolor") ? col["fontcolor"]._str : string.Empty) + col["text"]._str;
			}
		}
	}
}
