// The world and combat jobs: the player enters the world and a skill button casts its skill, monsters come and go.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatPadTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void EnteringTheWorldBuildsThePlayerAndItsSkillBar()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"name\":\"Hero\",\"carr\":1,\"sex\":1,\"hp\":1000}");
        g.Send("s2c_skill_list", "{\"skills\":[{\"skid\":101,\"sklvl\":1}]}");
        Assert.Contains("role_1_1(Clone)", g.Dump("Player"));
        Assert.Contains("skillicon sprite=skill_fireball", g.Dump("UI Root/MainGUIPanel/skillPad/skillbutton1"));
        g.Click("UI Root/MainGUIPanel/skillPad/skillbutton1/skillbtn");
        Assert.Equal("{\"sid\":101,\"to_iid\":0}", g.WaitFor("c2s_cast_skill"));
    }

    [Fact]
    public void ThePlayersDeathOffersRespawnAndAMonsterHitShowsItsDamage()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000}");
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"hp\":100,\"max_hp\":100}]}");
        g.Send("s2c_attchange", "{\"iid\":801,\"hpchange\":{\"hpadd\":-120,\"frm_iid\":5}}");
        Assert.Contains("label=\"-120\"", g.Dump("UI Root/HUDRoot(Clone)"));
        g.Send("s2c_attchange", "{\"iid\":5,\"hpchange\":{\"hpadd\":-1000,\"frm_iid\":801,\"die\":true}}");
        Assert.Equal("You were defeated by Wild Wolf.", EngineHost.FindPath("UI Root/UIToolTipManager/SystemTip/Text").GetComponent<UILabel>().text);
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.Equal("{\"tp\":1,\"useitm\":1}", g.WaitFor("c2s_respawn"));
        g.Send("s2c_respawn", "{\"iid\":5,\"hp\":1000}");
        Assert.False(PlayController.Instance.isDead());
    }

    [Fact]
    public void MonstersEnterAndLeaveTheZone()
    {
        g.Send("s2c_monster_enter_zone", "{\"monsters\":[{\"iid\":801,\"mid\":1001,\"x\":1000,\"y\":2000,\"hp\":100,\"max_hp\":100},{\"iid\":802,\"mid\":1002}]}");
        Assert.Contains("model_3001(Clone)", g.Dump("Monster_801"));
        Assert.Equal(new Vector3(10, 0, 20), MonsterManager.Instance.MonsterControllers[801].transform.position);
        g.Send("s2c_monster_leave_zone", "{\"iids\":[801]}");
        Assert.Null(EngineHost.FindPath("Monster_801"));
        Assert.NotNull(EngineHost.FindPath("Monster_802"));
    }
}
