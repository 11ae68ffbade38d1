// The model helpers' jobs: the tower page's cloak buttons, the start's atlas preload (the forge glow preview is in ItemsJobTests).
using System;
using UnityEngine;
using Xunit;

public class ModelBagTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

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
