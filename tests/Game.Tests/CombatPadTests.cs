// The combat pad job: a skill button casts its skill.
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
}
