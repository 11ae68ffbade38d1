// The settings pad: a toggled setting is kept in the settings store and in PlayerPrefs, so the next start reads it back.
using System;
using UnityEngine;
using Xunit;

public class SystemPanelTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void ClickingAutoReautoStoresTheSetting()
    {
        g.Open(open_window_type.SystemPanel);
        g.Click("UI Root/pad_system/autoReauto");
        Assert.True(GameDataManager.systemData.autoReauto);
        Assert.Equal("true", PlayerPrefs.GetString("autoReauto"));
        Assert.True(new SystemData()._autoData["autoReauto"]._bool);
    }
}
