// The game's DebugTrace: log output and text formatting of language strings.
using System.Text;

public static class DebugTrace
{
    public static void Log(object msg) => System.Console.WriteLine(msg);

    // Fills "%s"/"%d" placeholders with the arguments in order, and "{n}" with argument n.
    public static string Printf(string format, params object[] args)
    {
        if (format == null || args == null) return format;
        StringBuilder sb = new StringBuilder();
        int next = 0;
        for (int i = 0; i < format.Length; i++)
        {
            char c = format[i];
            int close = c == '{' ? format.IndexOf('}', i) : -1;
            if (c == '%' && i + 1 < format.Length && (format[i + 1] == 's' || format[i + 1] == 'd') && next < args.Length)
            {
                sb.Append(args[next++]);
                i++;
            }
            else if (close > i && int.TryParse(format.Substring(i + 1, close - i - 1), out int n) && n >= 0 && n < args.Length)
            {
                sb.Append(args[n]);
                i = close;
            }
            else sb.Append(c);
        }
        return sb.ToString();
    }
}
