// The game's line-chooser row of the settings pad: one map line, its load, and a tap that picks it.
using UnityEngine;

namespace MuGameAccelerator
{
	public class template_choseline : MonoBehaviour
	{
		public UILabel lineName;
		public UISprite state;
		public int index;
		public uint busy;

		public void UpdateState()
		{
			lineName.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("lan_panel", "system1"), (index + 1).ToString());
			state.spriteName = "line_busy_" + busy;
		}

		void OnClick()
		{
			GUIManager.SystemPanel.choseIndex = index;
		}
	}
}
