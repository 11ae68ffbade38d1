// Stands in for the game's in-level guide pad (GUIManager.CopyGuidePanel): the level's end time; the per-mode guides (BattleGuide...) are not in the build.
using Cross;

public class CopyGuidePanel : PadBase
{
	public long _endTm;

	// A guide's event when the level is lost or left ("onNextLvl"); no guide listens here.
	public void loseCallback(string evt, Variant data) { }
}
