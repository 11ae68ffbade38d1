// The forge pad's strengthen job, and a Lua script reaching registered C# types through the game's Lua environment.
using System;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class ForgeTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    string Text(string path) { return EngineHost.FindPath("UI Root/ForgePanel/" + path).GetComponent<UILabel>().text; }

    [Fact]
    public void ForgeClickSendsRequestAndResultRaisesLevel()
    {
        g.Send("s2c_eqp_list", "{\"eqps\":[{\"id\":77,\"tpid\":5001,\"flvl\":0}]}");
        g.Open(open_window_type.ForgePanel);
        g.Click("UI Root/ForgePanel/tfList1BagItems/slot0");
        Assert.Equal("Bronze Blade", Text("StrenItemName"));
        Assert.Equal("Success rate: 100%", Text("labStrenRate"));
        Assert.Equal("1", Text("goStrenLevelUp/child1"));

        g.Click("UI Root/ForgePanel/PanelStrengthen/BtnForge");
        JsonElement req = JsonDocument.Parse(g.WaitFor("c2s_eqp_forge")).RootElement;
        Assert.Equal(77, req.GetProperty("id").GetInt32());
        Assert.Equal(1, req.GetProperty("tp").GetInt32());
        Assert.False(req.GetProperty("useprt").GetBoolean());

        g.Send("s2c_eqp_forge_res", "{\"tp\":1,\"id\":77,\"flvl\":1}");
        Assert.Equal("1", Text("goStrenLevelUp/child0"));
        Assert.Equal("2", Text("goStrenLevelUp/child1"));
        Assert.Equal("[f90808]200", Text("labStrenCoinNum"));
        Assert.Equal("Attack: [7afa69]25", Text("goStrenAttChange/child1"));
    }

    [Fact]
    public void LuaScriptUsesRegisteredEngineTypes()
    {
        object[] r = SystemManager.luaEnv.DoString("local go = CS.UnityEngine.GameObject('FromLua') CS.UnityEngine.Debug.Log(go.name) return go.name");
        Assert.Equal("FromLua", r[0]);
        Assert.NotNull(GameObject.Find("FromLua"));
    }
}
