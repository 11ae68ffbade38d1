// The game's task pad (GUIManager.TaskPanel): one row per accepted mission; the selected mission and which view its rows open (rewards or recurring missions); travel to its NPC.
using UnityEngine;

public class TaskPanel : PadBase
{
	public uint misId;
	public uint awardMisId;
	public string view = string.Empty;
	public template_mis_line template_mis_line;
	public GameObject lineParent;
	public UILabel awardName;
	public GameObject rmisView;

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (!isShow) return;
		NGUITools.DestroyChildren(lineParent.transform);
		foreach (uint id in GameDataManager.missionData.accepted)
		{
			template_mis_line line = Object.Instantiate(template_mis_line);
			line.transform.parent = lineParent.transform;
			line.misData = new Cross.Variant();
			line.misData["tp"] = id;
			line.misData["type"] = LoadConfigManager.svrMissionConfig.get_mission_conf(id, PlayerManager.characterInfo.camp)["type"] ?? 0;
			line.gameObject.SetActive(true);
			line.UpdateMis();
		}
	}

	public void SetAwardData(uint mis) { awardMisId = mis; view = "award"; Show(LoadConfigManager.svrMissionConfig.getMisName(mis).Replace("(%s/%s)", string.Empty)); }
	public void ClearAward() { awardMisId = 0; view = string.Empty; Show(null); }
	public void onOpenRmis() { view = "rmis"; Show(null); }
	public void onOpenRjRmis() { view = "rjrmis"; Show(null); }

	// The reward view shows the mission's name; the recurring views show their panel.
	void Show(string award)
	{
		awardName.text = award ?? string.Empty;
		rmisView.SetActive(view.StartsWith("r"));
	}

	// The travel prompt of the selected mission.
	public void OnClickGo()
	{
		if (misId != 0) UIToolTipManager.Instance.ToolMissonTip.Show(misId, true);
	}

	public void OnClickClose() { ShowPad(false); }
}
