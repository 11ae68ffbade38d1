using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs of the self-contained widgets; the host's part (placing the prefab, the camera's render call) is done here.
public class WidgetJobTests
{
    /// <summary>
    /// Resets the host, then instantiates the Resources prefab named after T and steps one frame so
    /// the spawned component's start-up code has run before the test uses it.
    /// </summary>
    static T Spawn<T>() where T : Component
    {
        EngineHost.Reset();
        var go = Object.Instantiate(Resources.Load<GameObject>(typeof(T).Name));
        EngineHost.Step(0.02f);
        return go.GetComponent<T>();
    }

    [Fact]
    public void PromoPopupCopiesTemplatesAndTogglesClosed()
    {
        var ad = Spawn<AdController>();
        ad.AdContent.SetActive(false);
        ad.IconSprite.spriteName = "gift";
        // The source holds a literal backslash followed by n, and Content1 is expected to get a
        // real newline, so ShowAdContent must convert that escape when it copies the text.
        ad.txt1.text = "line one\\nline two";
        ad.txt2.text = "plain";
        ad.ShowAdContent();
        Assert.True(ad.AdContent.activeSelf);
        Assert.Equal("gift", ad.Icon.spriteName);
        Assert.Equal("line one\nline two", ad.Content1.text);
        Assert.Equal("plain", ad.Content2.text);
        // A second call on an open popup must close it rather than copy the templates again.
        ad.ShowAdContent();
        Assert.False(ad.AdContent.activeSelf);
    }

    [Fact]
    public void LabelPulseEasesDownThenUp()
    {
        var label = Spawn<label_effect>().GetComponent<UILabel>();
        // Min records the lowest alpha reached; maxAfterMin only counts values seen once min is
        // below 0.1, so the fade must go down before it comes back up.
        float min = 1f, maxAfterMin = 0f;
        // 400 steps of 0.02 s cover 8 simulated seconds, enough for at least one full dip and
        // rise.
        for (int i = 0; i < 400; i++)
        {
            EngineHost.Step(0.02f);
            if (label.alpha < min) min = label.alpha;
            else if (min < 0.1f) maxAfterMin = Mathf.Max(maxAfterMin, label.alpha);
        }
        Assert.True(min < 0.1f);
        Assert.True(maxAfterMin > 0.9f);
    }

    [Fact]
    public void RippleDistanceGrowsFromEnable()
    {
        var ripple = Spawn<upgrade>();
        // With Spawn's extra step, about 2.02 seconds pass since enable; the host has no camera
        // render, so OnRenderImage is called by reflection with null source and destination.
        EngineHost.Run(2f);
        typeof(upgrade).GetMethod("OnRenderImage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(ripple, new object[] { null, null });
        Assert.InRange(ripple._Material.GetFloat("_curWaveDis"), 2.35f, 2.45f);
        Assert.Equal(23f, ripple._Material.GetFloat("_distanceFactor"));
    }

    [Fact]
    public void ShaderTimerPassesProgressAndEndsOnce()
    {
        var timer = Spawn<ShaderEffctUpdate>();
        var progress = new List<float>();
        int over = 0;
        timer.Duration = 1f;
        // Collects every progress value the timer passes out, so both its range and its final
        // value can be checked after the run.
        timer.ActionUpDateMaterial = p => progress.Add(p);
        timer.changeOver = () => over++;
        timer.IntialShaderEff(eShaderEffectType.None);
        EngineHost.Run(1.5f);
        Assert.Equal(1, over);
        Assert.False(timer.isPlaying);
        Assert.All(progress, p => Assert.InRange(p, 0f, 1f));
        Assert.True(progress[progress.Count - 1] > 0.9f);

        // The callback is set again before each restart, and disabling the object mid-play must
        // still raise it exactly once.
        timer.changeOver = () => over++;
        timer.IntialShaderEff(eShaderEffectType.None);
        timer.gameObject.SetActive(false);
        Assert.Equal(2, over);

        timer.gameObject.SetActive(true);
        timer.changeOver = () => over++;
        timer.IntialShaderEff(eShaderEffectType.None);
        Object.Destroy(timer.gameObject);
        // Destroy is deferred until the end of the frame, so a step is needed before the callback
        // count can rise.
        EngineHost.Step(0.02f);
        Assert.Equal(3, over);
    }
}

public class DissolveScreenTests
{
    [Fact]
    public void ButtonsToggleFlagsAndCycleDissolveMode()
    {
        EngineHost.Reset();
        var go = new GameObject("dissolve");
        // The object stays inactive while the component is added, so the material is in place
        // before its start-up code runs on activation.
        go.SetActive(false);
        var screen = go.AddComponent<DissloveControl>();
        screen.material = new Material((Shader)null);
        go.SetActive(true);
        EngineHost.Step(0.02f);
        Assert.Equal(1, screen.material.GetInt("_OpenLight"));
        Assert.Equal(1, screen.material.GetInt("_OpenOutLine"));

        GUI.Press("开关灯效");
        EngineHost.Step(0.02f);
        Assert.Equal(0, screen.material.GetInt("_OpenLight"));
        GUI.Press("开关轮廓特效");
        EngineHost.Step(0.02f);
        Assert.Equal(0, screen.material.GetInt("_OpenOutLine"));

        GUI.Press("切换消隐特效");   // mode 1 -> 2: amount rises from 0
        // Five seconds lands near 0.5 whether the amount rises from 0 or falls from 1, so both
        // modes move at the same pace.
        EngineHost.Run(5f);
        Assert.InRange(screen.material.GetFloat("_DissloveAmount"), 0.45f, 0.55f);
        GUI.Press("切换消隐特效");   // mode 2 -> 0: amount falls from 1
        EngineHost.Run(5f);
        Assert.InRange(screen.material.GetFloat("_DissloveAmount"), 0.45f, 0.55f);
        GUI.Press("切换消隐特效");   // mode 0 -> 1: held at 0
        EngineHost.Run(1f);
        Assert.Equal(0f, screen.material.GetFloat("_DissloveAmount"));
    }
}
