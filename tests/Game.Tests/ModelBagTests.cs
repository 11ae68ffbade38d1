// The model helpers' jobs: the forge glow preview shows the player's model in its equipment, the tower page's cloak buttons, the start's atlas preload.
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
        g.Send("s2c_role_info", "{\"carr\":1,\"sex\":1,\"clothing\":6001,\"weapon_right_\":6002}");
        g.Open(open_window_type.ForgePanel);

        g.Click("UI Root/ForgePanel/BtnEffShow");
        Assert.Equal("Forge +7 Glow", Glow());
        Transform model = EngineHost.FindPath("UI Root/ForgePanel/forgTemps/modelParent/role_1_1(Clone)").transform;
        Assert.Equal(new Vector3(0, 0, 150), model.localPosition);
        Assert.Equal(120f, model.localScale.x);
        Assert.NotNull(model.Find("cloth_2101"));
        Assert.NotNull(model.Find("Bip001 Spine1/wing_3101"));
        Assert.NotNull(model.Find("Bip001 Prop1/weapon_2201"));

        g.Click("UI Root/ForgePanel/effGo/BtnLeft");
        Assert.Equal("Forge +13 Glow", Glow());
    }

    string Glow() { return EngineHost.FindPath("UI Root/ForgePanel/forgTemps/efflvlLab").GetComponent<UILabel>().text; }

    [Fact]
    public void TowerPageCloakButtonsHideTheModelAndOpenTheCloakPads()
    {
        g.Open(open_window_type.CopyMapPanel);
        NineContent tower = GUIManager.pad_CopyMap._NineContent;

        g.Click("UI Root/pad_CopyMap/_NineContent/BtnCloak");
        Assert.True(GUIManager.PadCloak.IsShow());
        Assert.False(tower.ModelTrans.gameObject.activeSelf);
        Assert.True(tower.flag);

        g.Click("UI Root/pad_CopyMap/_NineContent/BtnScoreShop");
        Assert.True(GUIManager.CloakConvertPanel.IsShow());
    }

    [Fact]
    public void StartPreloadsTheItemFrameAtlas()
    {
        Assert.Equal("itemframeeffect_atlas", GUIManager.Instance.GetPreloadedAtlas("ItemFrameEffect_Atlas").name);
    }
}
