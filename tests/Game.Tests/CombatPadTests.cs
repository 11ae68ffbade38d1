// The combat pad jobs: a skill button casts its skill, the experience tip's ride trial, the get-stronger scan.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatPadTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void ClickingSkillButtonCastsItsSkill()
    {
        PlayController player = new GameObject("Player").AddComponent<PlayController>();
        typeof(BaseController).GetField("IsInitial", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, true);
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/PlayerSkillUseController"));
        go.name = "SkillPad";
        go.transform.parent = GUIManager.Instance.transform;
        PlayerSkillUseController pad = go.GetComponent<PlayerSkillUseController>();

        pad.AddSkill(101);
        Assert.Equal("skill_fireball", pad.skillbutton1.skillicon.spriteName);
        Assert.False(pad.skillbutton1.skillLock.activeSelf);
        g.Click("UI Root/SkillPad/skillbutton1/skillbtn");
        Assert.Equal("{\"sid\":101,\"to_iid\":0}", g.WaitFor("c2s_cast_skill"));
    }

    [Fact]
    public void GetStrongerScanScoresTheChecksAndLightsTheWeakOne()
    {
        // No pet (0.5 of 1) and cloak power 0 under its minimum 500 (0.3 of 1): 40%, the cloak light (sixth) red.
        Pad_GetStronger pad = GUIManager.GetStrongerPanel;
        pad.ShowPad(true);
        g.Wait(3);
        Assert.Equal("40", pad.checkScore.text);
        Assert.True(pad._redWarnImgArr[5].activeSelf);
        Assert.Contains("info label=\"Raise your cloak power to 1000\"", g.Dump("UI Root/Pad_GetStronger/uitable"));
        g.Click("UI Root/Pad_GetStronger/BtnCheck");
        Assert.False(pad._redWarnImgArr[5].activeSelf);
        g.Wait(3);
        Assert.True(pad._redWarnImgArr[5].activeSelf);
    }

    [Fact]
    public void RideTrialTakesOffRideShowsTrialRidesAndEquipsTheTrialOne()
    {
        g.Send("s2c_eqp_list", "{\"eqps\":[{\"id\":7,\"tpid\":8501}]}");
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":9,\"tpid\":8513}]}");
        UIExperienceTip pad = GUIManager.ExperiencePanel;

        pad.ShowExGuideData(1);
        g.Frames();
        Assert.Equal("{\"id\":7,\"add\":false}", g.WaitFor("c2s_change_eqp"));
        Assert.Equal("Trial Tiger", pad.Ride1SpName.text);
        Assert.Equal("[560182]Royal Tiger", pad.Ride2SpName.text);
        Assert.Equal("888", pad.RidePrice2.text);
        g.Click("UI Root/UIExperienceTip/BtnEXperience");
        Assert.Equal("{\"id\":9,\"add\":true}", g.WaitFor("c2s_change_eqp"));
        Assert.False(pad.gameObject.activeSelf);
    }
}
