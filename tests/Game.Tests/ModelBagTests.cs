// The model helpers' jobs: the forge glow preview shows the player's model in its equipment; the start preloads the shared atlases.
using System;
using UnityEngine;
using Xunit;

public class ModelBagTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void ForgeGlowPreviewShowsThePlayerInItsEquipment()
    {
        RoleInfo me = PlayerManager.characterInfo;
        me.carr = 1; me.sex = 1; me.clothing = 6001; me.weapon_right_ = 6002;
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/forgTempPanel"));
        go.transform.parent = GUIManager.Instance.transform;

        go.GetComponent<forgTempPanel>().SetValue(9);
        g.Frames();

        Assert.Equal("Forge +9 Glow", EngineHost.FindPath("UI Root/forgTempPanel(Clone)/efflvlLab").GetComponent<UILabel>().text);
        Transform model = EngineHost.FindPath("UI Root/forgTempPanel(Clone)/modelParent/role_1_1(Clone)").transform;
        Assert.Equal(new Vector3(0, 0, 150), model.localPosition);
        Assert.Equal(120f, model.localScale.x);
        Assert.NotNull(model.Find("cloth_2101"));
        Assert.NotNull(model.Find("Bip001 Spine1/wing_3101"));
        Assert.NotNull(model.Find("Bip001 Prop1/weapon_2201"));
    }

    [Fact]
    public void StartPreloadsTheItemFrameAtlas()
    {
        Assert.Equal("itemframeeffect_atlas", GUIManager.Instance.GetPreloadedAtlas("ItemFrameEffect_Atlas").name);
    }
}
