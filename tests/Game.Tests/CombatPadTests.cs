// The world and combat jobs: the skill bar, new skills' tips, death and respawn, monsters, mounts, pets, shader effects, asset loading, Lua.
using System;
using UnityEngine;
using Xunit;

public class CombatPadTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets its own fixture
    /// and Dispose tears it down after that test.
    /// </summary>
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void EnteringTheWorldBuildsThePlayerAndItsSkillBar()
    {
        // Role info comes first, so the player with iid 5 exists before the skill list and the
        // monster arrive. The learned skills 100, 101, 104 and 105 go to slots 0, 1, 4 and 5, as
        // the casts below show, which leaves slots 2 and 3 for the lock clicks at the end.
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"name\":\"Hero\",\"carr\":1,\"sex\":1,\"hp\":1000,\"level\":30,\"noblv\":1,\"agry\":1000}");
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":100},{\"skid\":101},{\"skid\":104},{\"skid\":105}]}");
        Assert.Contains("role_1_1(Clone)", g.Dump("Player"));
        string bar = "UI Root/MainGUIPanel/skillPad/";
        Assert.Contains("skillicon sprite=skill_fireball", g.Dump(bar + "skillbutton1"));
        g.Hold(bar + "skillbutton0/skillbtn", 0.7f);
        // The two waits expect two separate casts of skill 100 from one 0.7 s hold. The target is
        // 0 because no monster is in the zone yet.
        Assert.Equal("{\"sid\":100,\"to_iid\":0}", g.WaitFor("c2s_cast_skill"));
        Assert.Equal("{\"sid\":100,\"to_iid\":0}", g.WaitFor("c2s_cast_skill"));
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"hp\":100}]}");
        g.Drag(bar + "skillbutton0/skillbtn", 0, -50);
        // The expected body is built from the slot number: slot 1 gives sid 101, slot 4 gives 104
        // and slot 5 gives 105. Each cast is aimed at monster 801, which entered just above.
        foreach (int i in new[] { 1, 4, 5 })
        {
            g.Click(bar + "skillbutton" + i + "/skillbtn");
            Assert.Equal("{\"sid\":10" + i + ",\"to_iid\":801}", g.WaitFor("c2s_cast_skill"));
        }
        // The rage button casts skill 601, which is not among the skills the server sent.
        g.Click(bar + "angrybutton/skillbtn");
        Assert.Equal("{\"sid\":601,\"to_iid\":801}", g.WaitFor("c2s_cast_skill"));
        // Slot 3 holds none of the learned skills, and its lock opens the skill panel on tab 2.
        // The lock of slot 2 instead shows a tip naming Ice Bolt, the skill whose icon fills slot
        // 2 once skill 102 is learned in the next test.
        g.Click(bar + "skillbutton3/skillLock");
        Assert.True(GUIManager.SkillPanel.gameObject.activeSelf && GUIManager.SkillPanel.tab == 2);
        g.Click(bar + "skillbutton2/skillLock");
        Assert.Equal("Ice Bolt", EngineHost.FindPath("UI Root/UIToolTipManager/SkillTip").GetComponent<UILabel>().text);
    }

    [Fact]
    public void NewSkillsFlyToTheBarAndOfferSkillUseTips()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":101}]}");
        // The first list teaches skill 101. The second list adds 102 and 105, and the asserts
        // below find one tip for each: the prefab itself shows Ice Bolt and its clone shows Light
        // Burst.
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":101},{\"skid\":102},{\"skid\":105}]}");
        string tips = "UI Root/UIToolTipManager/UISKillUseTipManager(Clone)/";
        Assert.Contains("label=\"Ice Bolt\"", g.Dump(tips + "skillusetipGameobjectPrefab"));
        Assert.Contains("label=\"Light Burst\"", g.Dump(tips + "skillusetipGameobjectPrefab(Clone)"));
        g.Wait(3);
        // After the 3 s wait, the new skill's icon has reached slot 2 of the bar.
        Assert.Contains("skillicon sprite=skill_icebolt", g.Dump("UI Root/MainGUIPanel/skillPad/skillbutton2"));
        g.Click(tips + "skillusetipGameobjectPrefab/listener");
        // Clicking the tip casts the skill it names (102) with no target, and then the tip hides.
        Assert.Equal("{\"sid\":102,\"to_iid\":0}", g.WaitFor("c2s_cast_skill"));
        Assert.False(EngineHost.FindPath(tips + "skillusetipGameobjectPrefab").activeSelf);
    }

    [Fact]
    public void ThePlayersDeathOffersRespawnAndAMonsterHitShowsItsDamage()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"hp\":100,\"max_hp\":100}]}");
        // A hit of -120 on a monster with 100 hp is shown in the HUD as -120. It is not cut down
        // to the hp the monster had left.
        g.Send("s2c_attchange", "{\"iid\":801,\"hpchange\":{\"hpadd\":-120,\"frm_iid\":5}}");
        Assert.Contains("label=\"-120\"", g.Dump("UI Root/HUDRoot(Clone)"));
        g.Send("s2c_attchange", "{\"iid\":5,\"hpchange\":{\"hpadd\":-1000,\"frm_iid\":801,\"die\":true}}");
        // The killer iid 801 is monster 1001, which the defeat text names as Wild Wolf.
        Assert.Equal("You were defeated by Wild Wolf.", EngineHost.FindPath("UI Root/UIToolTipManager/SystemTip/Text").GetComponent<UILabel>().text);
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        // Confirming the dialog sends a respawn request with tp 1 and useitm 1. The player is
        // alive again once the server's s2c_respawn arrives.
        Assert.Equal("{\"tp\":1,\"useitm\":1}", g.WaitFor("c2s_respawn"));
        g.Send("s2c_respawn", "{\"iid\":5,\"hp\":1000}");
        Assert.False(PlayController.Instance.isDead());
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":502,\"cid\":52}]}");
        // Remote player 502 is brought in by enter-zone and then show-info. After that it dies and
        // respawns through the server's messages alone.
        g.Send("s2c_player_show_info", "{\"pary\":[{\"iid\":502,\"cid\":52,\"name\":\"Eve\",\"carr\":1,\"sex\":1}]}");
        g.Send("s2c_attchange", "{\"iid\":502,\"hpchange\":{\"hpadd\":-1000,\"frm_iid\":5,\"die\":true}}");
        Assert.True(RemotePlayerManager.Instance.RemotePlayerControllers[502].isDead());
        g.Send("s2c_player_respawn", "{\"iid\":502,\"hp\":1000}");
        Assert.False(RemotePlayerManager.Instance.RemotePlayerControllers[502].isDead());
        // With auto-respawn set and a revival stone in the bag, the next death respawns without asking.
        g.Send("s2c_bag_list", "{\"itms\":[{\"id\":3,\"tpid\":2003,\"cnt\":1}]}");
        g.Open(open_window_type.SystemPanel);
        g.Click("UI Root/pad_system/autoRespawn");
        g.Send("s2c_attchange", "{\"iid\":5,\"hpchange\":{\"hpadd\":-1000,\"frm_iid\":801,\"die\":true}}");
        // With auto-respawn on, this death opens no dialog. The same respawn request as the manual
        // one is sent during the 2 s wait.
        Assert.False(EngineHost.FindPath("UI Root/UIToolTipManager/SystemTip").activeSelf);
        g.Wait(2);
        Assert.Equal("{\"tp\":1,\"useitm\":1}", g.WaitFor("c2s_respawn"));
    }

    [Fact]
    public void MonstersEnterAndLeaveTheZone()
    {
        // Positions arrive in hundredths of a world unit, and the server's y goes on the world z
        // axis: x 1000, y 2000 puts the monster at (10, 0, 20). Monster 802 has no position or hp
        // but is still created.
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"x\":1000,\"y\":2000,\"hp\":100,\"max_hp\":100},{\"iid\":802,\"mid\":1002}]}");
        Assert.Contains("model_3001(Clone)", g.Dump("Monster_801"));
        Assert.Equal(new Vector3(10, 0, 20), MonsterManager.Instance.MonsterControllers[801].transform.position);
        // Leaving removes just the listed iid: 801 goes and 802 stays.
        g.Send("s2c_monster_leave_zone", "{\"iids\":[801]}");
        Assert.Null(EngineHost.FindPath("Monster_801"));
        Assert.NotNull(EngineHost.FindPath("Monster_802"));
    }

    [Fact]
    public void ARideWeaponOrClothOnAnotherPlayerShowsOnHimUntilTakenOff()
    {
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":501,\"cid\":51}]}");
        g.Send("s2c_player_show_info", "{\"pary\":[{\"iid\":501,\"cid\":51,\"name\":\"Bob\",\"carr\":1,\"sex\":1}]}");
        // Equipment 6002 puts weapon_2201 under the model's Bip001 Prop1 bone, and 6001 adds
        // cloth_2101. Removing 6002 takes the weapon off again.
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"add\":{\"id\":12,\"tpid\":6002}}");
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"add\":{\"id\":13,\"tpid\":6001}}");
        string model = "RemotePlayerManager/RemotePlayer_501/role_1_1(Clone)/";
        Assert.NotNull(EngineHost.FindPath(model + "cloth_2101"));
        Assert.NotNull(EngineHost.FindPath(model + "Bip001 Prop1/weapon_2201"));
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"rmv\":{\"id\":12,\"tpid\":6002}}");
        Assert.Null(EngineHost.FindPath(model + "Bip001 Prop1/weapon_2201"));
        // Item 8501 adds a mount object, which holds its own model beside the player's model.
        // Removing the item deletes that object.
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"add\":{\"id\":9,\"tpid\":8501}}");
        Assert.NotNull(EngineHost.FindPath("RemotePlayerManager/RemotePlayer_501/mount/mount"));
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"rmv\":{\"id\":9,\"tpid\":8501}}");
        Assert.Null(EngineHost.FindPath("RemotePlayerManager/RemotePlayer_501/mount"));
    }

    [Fact]
    public void APetAndABabyFollowTheirMaster()
    {
        g.Send("s2c_player_enter_zone", "{\"pary\":[{\"iid\":501,\"cid\":51}]}");
        g.Send("s2c_player_show_info", "{\"pary\":[{\"iid\":501,\"cid\":51,\"name\":\"Bob\",\"carr\":1,\"sex\":1}]}");
        // Item 9001 brings an elf named after the master's iid (Elf_501), and 9201 brings a baby
        // (Baobao_501). The baby's follow target is the remote player controller for 501. Removing
        // 9001 deletes the elf.
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"add\":{\"id\":10,\"tpid\":9001}}");
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"add\":{\"id\":11,\"tpid\":9201}}");
        Assert.Contains("model_4001(Clone)", g.Dump("Elf_501"));
        FollowCharController baby = EngineHost.FindPath("Baobao_501").GetComponent<FollowCharController>();
        Assert.Same(RemotePlayerManager.Instance.RemotePlayerControllers[501], baby._followChar);
        Assert.Contains("model_4101(Clone)", g.Dump("Baobao_501"));
        g.Send("s2c_other_eqp_change", "{\"iid\":501,\"rmv\":{\"id\":10,\"tpid\":9001}}");
        Assert.Null(EngineHost.FindPath("Elf_501"));
    }

    [Fact]
    public void AHitPutsTheRimOnThePlayerAndADeadMonsterDissolves()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        // One hit in five plays the hit reaction.
        for (int i = 0; i < 40 && !g.Dump("Player").Contains("RimLight"); i++) g.Send("s2c_single_skill_res", "{\"frm_iid\":801,\"to_iid\":5}");
        // If each hit has the one-in-five chance, all forty hits missing has odds of 0.8^40, about
        // 1 in 7500. So the loop almost always stops early with the rim shader on.
        Assert.Contains("skinnedMeshRenders0 shaders=Standard,RimLight", g.Dump("Player"));
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"hp\":100}]}");
        g.Wait(1.2f);
        // After 1.2 s the rim shader is gone from the player again.
        Assert.DoesNotContain("RimLight", g.Dump("Player"));
        g.Send("s2c_attchange", "{\"iid\":801,\"hpchange\":{\"hpadd\":-10,\"frm_iid\":5,\"sid\":101}}");
        // A hit from skill 101 leaves MonsterHit as the monster's last shader effect.
        Assert.Equal(eShaderEffectType.MonsterHit, MonsterManager.Instance.MonsterControllers[801].lastShaderEffType);
        g.Send("s2c_attchange", "{\"iid\":801,\"hpchange\":{\"hpadd\":-90,\"frm_iid\":5,\"die\":true}}");
        // 1.5 s after the killing blow, the monster is still active and its dissolve amount is
        // partway, between 0.1 and 0.9. 1.5 s later it has been deactivated.
        g.Wait(1.5f);
        GameObject monster = EngineHost.FindPath("Monster_801");
        Assert.True(monster.activeSelf);
        Assert.InRange(EngineHost.FindPath("Monster_801/model_3001(Clone)/skinnedMeshRenders7").GetComponent<SkinnedMeshRenderer>().sharedMaterial.GetFloat("_DissloveAmount"), 0.1f, 0.9f);
        g.Wait(1.5f);
        Assert.False(monster.activeSelf);
    }

    [Fact]
    public void ModelPartsLoadFromTheirBundlesBlankWhereTheFileIsMissing()
    {
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.IO.TextWriter stdout = Console.Out;
        // Console output is captured so the loader's log line can be checked. It is restored in
        // finally, so later output goes to stdout even if a step throws.
        Console.SetOut(log);
        try
        {
            // The model built in the forge pad's effect view takes the weapon 6002 from this role
            // info and hangs it under its Bip001 Prop1 bone.
            g.Send("s2c_role_info", "{\"carr\":1,\"sex\":1,\"clothing\":6001,\"weapon_right_\":6002}");
            g.Open(open_window_type.ForgePanel);
            g.Click("UI Root/ForgePanel/BtnEffShow");
        }
        finally { Console.SetOut(stdout); }
        Assert.Contains("create abqueue obj succ character/weapon_2201", log.ToString());
        Assert.NotNull(EngineHost.FindPath("UI Root/ForgePanel/effGo/forgTemps/modelParent/role_1_1(Clone)/Bip001 Prop1/weapon_2201"));
    }

    [Fact]
    public void LuaReachesTheForgeAndComposePads()
    {
        g.Open(open_window_type.ForgePanel);
        g.Open(open_window_type.ComposePanel);
        // The chunk returns two values, which come back joined by a tab, each printed as the
        // object's name followed by its type in parentheses.
        Assert.Equal("ForgePanel (ForgePanel)\tComposePanel (ComposePanel)", g.Lua("local F = CS.UnityEngine.GameObject.Find; return F('UI Root/ForgePanel'):GetComponent('ForgePanel'), F('UI Root/ComposePanel'):GetComponent('ComposePanel')"));
        // The CS table gives nil for a type that is not registered with the translator, so a
        // non-nil result shows both pad types are reachable. The bool result prints as True.
        Assert.Equal("True", g.Lua("return CS.ForgePanel ~= nil and CS.ComposePanel ~= nil"));
    }

    [Fact]
    public void SwipingOutOfAnEmptySlotFiveDoesNothing()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        // Only skills 100 and 101 are learned, so slot 5 holds no skill when the drag of dy 50
        // starts there.
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":100},{\"skid\":101}]}");
        // Slot 5 holds no skill: the swipe must not throw (the fixture fails on a logged exception).
        g.Drag("UI Root/MainGUIPanel/skillPad/skillbutton5/skillbtn", 0, 50);
    }
}
