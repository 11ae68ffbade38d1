/*
 * Checks TimerHeap and the APP timer together: Frames steps the engine 50 ms per frame and then
 * ticks both, so elapsed time is frames × 0.05 s.
 */
using Mogo.Util;
using UnityEngine;
using Xunit;

public class TimerTests
{
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) { EngineHost.Step(0.05f); APP.Tick(); TimerHeap.Tick(); }
    }

    [Fact]
    public void TimerClearedBeforeItFiresNeverRuns()
    {
        EngineHost.Reset();
        int fired = 0;
        uint id = TimerHeap.AddTimer(100, 0, () => fired++);
        var handle = APP.Instance.timer.doOnce(100, () => fired++);
        TimerHeap.DelTimer(id);
        APP.Instance.timer.clearTimer(handle);
        Frames(10);
        Assert.Equal(0, fired);
    }

    [Fact]
    public void LoopTimerFiresEveryIntervalUntilCleared()
    {
        EngineHost.Reset();
        int fired = 0;
        var handle = APP.Instance.timer.doLoop(100, () => fired++);
        Frames(11);
        APP.Instance.timer.clearTimer(handle);
        Frames(10);
        // 11 frames are 0.55 s, so a 100 ms loop fires 5 times before it is cleared; the 10 later
        // frames add none.
        Assert.Equal(5, fired);
    }
}
