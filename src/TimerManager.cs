// Game timer service behind APP.Instance.timer: millisecond one-shot and loop timers on the frame loop.
using System;
using Mogo.Util;
using UnityEngine;

public class TimerHandler
{
    public uint id;
}

public class TimerManager
{
    readonly TimerQueue queue = new TimerQueue(() => Time.time * 1000.0);

    public void Tick() { queue.Tick(); }

    public TimerHandler doOnce(int delay, Action method, bool coverBefore = false) { return Create(delay, 0, method, coverBefore); }

    public TimerHandler doLoop(int delay, Action method, bool coverBefore = false) { return Create(delay, delay, method, coverBefore); }

    // coverBefore: a timer already running the same method is replaced instead of doubled.
    TimerHandler Create(int delay, int interval, Action method, bool coverBefore)
    {
        var old = coverBefore ? queue.Find(method) : null;
        if (old != null) queue.Del(old.id);
        return new TimerHandler { id = queue.Add(delay, interval, method).id };
    }

    public void clearTimer(object handler)
    {
        if (handler is TimerHandler h) queue.Del(h.id);
    }

    public int getTimer() { return (int)(Time.time * 1000f); }

    public DateTime ConvertIntDateTime(double seconds)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds((long)(seconds * 1000)).LocalDateTime;
    }

    public int createByYMDHMS(int year, int month, int day, int hour, int minute, int second)
    {
        return (int)new DateTimeOffset(new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local)).ToUnixTimeSeconds();
    }

    // A time left (the events' countdowns): days, then hours, minutes and seconds.
    public static string get_time_ydms(uint seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        return (t.Days > 0 ? t.Days + "d " : "") + t.ToString(@"hh\:mm\:ss");
    }
}
