// The game's task pad (GUIManager.TaskPanel): the selected mission and which view its rows open (rewards or recurring missions).
public class TaskPanel : PadBase
{
	public uint misId;
	public uint awardMisId;
	public string view = string.Empty;

	public void SetAwardData(uint mis) { awardMisId = mis; view = "award"; }
	public void ClearAward() { awardMisId = 0; view = string.Empty; }
	public void onOpenRmis() { view = "rmis"; }
	public void onOpenRjRmis() { view = "rjrmis"; }
}
