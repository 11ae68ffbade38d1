// Welrovo.Util names the same part as Mogo.Util: every file reaches the timers under one name.
global using TimerHeap = Mogo.Util.TimerHeap;
global using FrameTimerHeap = Mogo.Util.FrameTimerHeap;

namespace Welrovo.Util { }
