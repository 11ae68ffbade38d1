// The game's cutscene manager (GameManager.Cutscenemgr): plays the entered level's "cutscene" config on the cutscene pad
// (GUIManager.TutorialPanel): its clock ("clock" s, or "exit": the exit button only), then each step at its second ("tm").
using Cross;
using Mogo.Util;

public class CutsceneManager
{
	bool playing;

	// No monster model is hidden by a cutscene here.
	public bool CheckMonsterHide(int modelId) { return false; }
	public bool CutscenePlaying() { return playing; }

	public void Play(Variant cs)
	{
		Pad_cutscene pad = GUIManager.TutorialPanel;
		playing = true;
		if (cs.ContainsKey("exit")) pad.ShowExitForForce();
		else pad.StartClock(cs["clock"]);
		foreach (Variant s in cs["steps"]._arr)
		{
			Variant step = s;
			TimerHeap.AddTimer((uint)(step["tm"]._float * 1000), 0, () => { if (playing) Step(pad, step); });
		}
	}

	public void Stop() { playing = false; }

	// A step: "act" names the pad's entry point; "word"/"tip"/"name"/"idx" its text key or art, "show" how long it stays.
	void Step(Pad_cutscene pad, Variant s)
	{
		switch ((string)s["act"])
		{
			case "scene": pad.ShowSceneName(true, s["name"]); break;
			case "talk": pad.ShowGuildTalk(s["word"], s["x"], s["npc"], s["left"], string.Empty, true, s["show"], null); break;
			case "head": pad.ShowHeadSpeak(true, s["show"], null); break;
			case "tutorial": pad.ShowTutorial(CutsTutType.move, s["tip"]); break;
			case "skill": pad.ShowSkillTutorial(s["step"], s["idx"], s["tip"]); break;
			case "books": pad.ShowBooks(); break;
			case "titan": pad.ShowTaiTanSkillGuid(SystemManager.database.GetLanguagePark("cutscene", s["tip"])); break;
			case "forcekill": pad.ShowForceKillTip(s["idx"]); break;
			case "pfkill": pad.ShowPfKillTip(s["idx"]); break;
			case "mpkill": pad.ShowmpKillTip(s["idx"]); break;
			case "end": playing = false; pad.ShowEnd(true, s["name"]); break;
		}
	}
}
