// The game's ExtensionMethods: string and list helpers the scripts call.
using System.Collections.Generic;

public static class ExtensionMethods
{
    public static string[] split(this string s, string separator) => s == null ? new string[0] : s.Split(separator);

    // A text that is not a whole number gives 0.
    public static int ToInt(this string s) => int.TryParse(s, out int v) ? v : 0;

    public static uint ToUint(this string s) => uint.TryParse(s, out uint v) ? v : 0;

    public static bool IsNullOrEmpty(this string s) => string.IsNullOrEmpty(s);

    public static string Printf(this string format, params object[] args) => DebugTrace.Printf(format, args);

    // Removes and returns the last element (null when the list is empty).
    public static T Pop<T>(this List<T> list)
    {
        if (list.Count == 0) return default(T);
        T last = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        return last;
    }
}
