// The game's guide pad (GUIManager.TutorialPad): it runs a numbered guide; the guide steps are the missing level code's.
public class TutorialPad : PadBase
{
	public int guideId;

	public void DoGuildById(int id) { guideId = id; }
}
