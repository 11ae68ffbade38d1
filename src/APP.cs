// Game application singleton: the timer service, Variant groups and server-to-world positions.
using System.Text.Json;
using Cross;
using UnityEngine;

public class APP
{
    public static readonly APP Instance = new APP();
    public readonly TimerManager timer = new TimerManager();

    public static void Tick() { Instance.timer.Tick(); }

    // Builds a map from key, value pairs: createGroup("cid", 5, "name", "x").
    public static Variant createGroup(params object[] keyValues)
    {
        var group = new Variant();
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
            group[(string)keyValues[i]] = ToVariant(keyValues[i + 1]);
        return group;
    }

    static Variant ToVariant(object value)
    {
        switch (value)
        {
            case null: return null;
            case Variant v: return v;
            case bool b: return b;
            case string s: return s;
            case int n: return n;
            case uint n: return n;
            case long n: return n;
            case float f: return f;
            case double f: return f;
            default: return Variant.Parse(JsonSerializer.Serialize(value, NetSocket.NetClient.Json));
        }
    }

    // Server positions are in 1/100 units on all three axes.
    public static Vector3 GetGamePos(Vector3 serverPos) { return serverPos / 100f; }
}
