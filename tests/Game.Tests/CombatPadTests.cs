// The combat pad jobs: a skill button casts its skill, the experience tip's ride trial, the get-stronger scan.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatPadTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // One skill slot as the pad's prefab lays it out: the button, its icon, lock, lock label and frame.
    static SkillBtnContainer Slot(GameObject pad, int pos)
    {
        GameObject go = Child(pad, "skill" + pos);
        return new SkillBtnContainer
        {
            skillGo = go, skillPos = pos, skillbtn = go.AddComponent<SkillUIButton>(),
            skillicon = Child(go, "icon").AddComponent<UISprite>(), skillLock = Child(go, "lock"),
            locklable = Child(go, "locklabel").AddComponent<UILabel>(), lockbg = Child(go, "lockbg").AddComponent<UISprite>()
        };
    }

    [Fact]
    public void ClickingSkillButtonCastsItsSkill()
    {
        PlayController player = new GameObject("Player").AddComponent<PlayController>();
        typeof(BaseController).GetField("IsInitial", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, true);
        GameObject go = Child(GUIManager.Instance.gameObject, "SkillPad");
        go.SetActive(false);
        PlayerSkillUseController pad = go.AddComponent<PlayerSkillUseController>();
        pad.skillbutton0 = Slot(go, 0); pad.skillbutton1 = Slot(go, 1); pad.skillbutton2 = Slot(go, 2);
        pad.skillbutton3 = Slot(go, 3); pad.skillbutton4 = Slot(go, 4); pad.skillbutton5 = Slot(go, 5);
        go.SetActive(true);

        pad.AddSkill(101);
        Assert.Equal("skill_fireball", pad.skillbutton1.skillicon.spriteName);
        Assert.False(pad.skillbutton1.skillLock.activeSelf);
        g.Click("UI Root/SkillPad/skill1");
        Assert.Equal("{\"sid\":101,\"to_iid\":0}", g.WaitFor("c2s_cast_skill"));
    }

    [Fact]
    public void RideTrialTakesOffRideShowsTrialRidesAndEquipsTheTrialOne()
    {
        EquipmentItem worn = new EquipmentItem();
        worn.Init(new BaseItemInfo { id = 7, tpid = 8501 });
        PlayerManager.bagPacks.EquipmentPackIndexs[7] = worn;
        BagItem trial = new BagItem();
        trial.Init(new BaseItemInfo { id = 9, tpid = 8513 });
        PlayerManager.bagPacks.BagItemPackIndexs[9] = trial;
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
