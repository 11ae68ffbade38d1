// Game timers: one queue of millisecond timers on a clock; a clock that goes back (a fresh scene) drops them.
using System;
using System.Collections.Generic;

namespace Mogo.Util
{
    public class TimerQueue
    {
        /// <summary>
        /// due is an absolute time in clock milliseconds; an interval above 0 repeats the timer,
        /// and 0 or less runs it once.
        /// </summary>
        public class Entry { public uint id; public double due; public int interval; public Action action; }

        readonly Func<double> clockMs;
        readonly Dictionary<uint, Entry> timers = new Dictionary<uint, Entry>();
        uint nextId;
        double last;

        public TimerQueue(Func<double> clockMs) { this.clockMs = clockMs; }

        double Now()
        {
            double now = clockMs();
            // A clock reading below the previous one drops every timer, since their due times were
            // taken on the old clock.
            if (now < last) timers.Clear();
            return last = now;
        }

        public Entry Add(double delay, int interval, Action action)
        {
            // Ids start at 1 and count up; with the clock at 1000 and a delay of 500, due is 1500.
            var e = new Entry { id = ++nextId, due = Now() + delay, interval = interval, action = action };
            timers[e.id] = e;
            return e;
        }

        public void Del(uint id) { timers.Remove(id); }

        public Entry Find(Action action)
        {
            // Matches by delegate equality and returns the first hit, or null.
            foreach (var e in timers.Values) if (e.action == action) return e;
            return null;
        }

        public void Tick()
        {
            double now = Now();
            while (true)
            {
                Entry next = null;
                // Each pass takes the earliest due timer, so a repeating one behind the clock
                // catches up: interval 100, due 1000 and now 1350 fire it four times and leave it
                // due at 1400.
                foreach (var e in timers.Values) if (e.due <= now && (next == null || e.due < next.due)) next = e;
                if (next == null) return;
                // The timer is rescheduled or removed before its action runs, so the action may
                // add or delete timers.
                if (next.interval > 0) next.due += next.interval; else timers.Remove(next.id);
                next.action();
            }
        }
    }

    public static class TimerHeap
    {
        static readonly TimerQueue queue = new TimerQueue(() => UnityEngine.Time.time * 1000.0);
        public static uint AddTimer(uint start, int interval, Action handler) { return queue.Add(start, interval, handler).id; }
        public static void DelTimer(uint id) { queue.Del(id); }
        public static void Tick() { queue.Tick(); }
    }

    public static class FrameTimerHeap
    {
        static readonly TimerQueue queue = new TimerQueue(() => UnityEngine.Time.time * 1000.0);
        public static uint AddTimer(uint start, int interval, Action handler) { return queue.Add(start, interval, handler).id; }
        public static void DelTimer(uint id) { queue.Del(id); }
        public static void Tick() { queue.Tick(); }
    }
}
