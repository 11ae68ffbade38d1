// The game's level modes (the "mode" of a level config, GUIManager.CopyGuidePanel._curMode).
namespace Mogo.Game
{
	public enum ModeName { PVE = 1, CLTWAR = 7, CITYWAR = 8 }
}
