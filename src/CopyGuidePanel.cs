// Stands in for the game's in-level guide pad (GUIManager.CopyGuidePanel): the level's end time; the per-mode guides (BattleGuide...) are not in the build.
using Cross;

public class CopyGuidePanel : PadBase
{
	public long _endTm;

	// A guide's event when the level is lost or left ("onNextLvl"); no guide listens here.
	public void loseCallback(string evt, Variant data) { }

	// Goes to a monster spot to fight there: the last spot asked for, and the walk to it.
	public uint[] killSpot;
	public void autokillmon(uint mapid, uint x, uint y) { killSpot = new[] { mapid, x, y }; AImgr.goto_map(mapid, x, y, true); }
}
