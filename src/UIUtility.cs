// The game's missing UI helpers (only those the built files call).
using System.Collections.Generic;
using Cross;

public static class UIUtility
{
    static readonly string[] qualColors = { "white", "green", "blue", "purple", "orange", "red" };
    static readonly string[] qualHex = { "ffffff", "00ff00", "00b4ff", "c800ff", "ff9600", "ff0000" };

    // The item's use requirements ({"name": "carr"|"camp"|"sex", "equal": n} entries) from its "attchk" config.
    public static List<Variant> GetAttchkData(Variant conf, Variant attchk, BagItem item)
    {
        return attchk == null ? new List<Variant>() : attchk._arr;
    }

    // The quality frame's sprite name for an item quality (1 = white ... 6 = red).
    public static string GetItemQualColorName(int qual)
    {
        return qualColors[System.Math.Clamp(qual - 1, 0, qualColors.Length - 1)];
    }

    // The NGUI colour tag of an item quality's name.
    public static string GetItemColorbyQual(int qual, bool isBg)
    {
        return "[" + qualHex[System.Math.Clamp(qual - 1, 0, qualHex.Length - 1)] + "]";
    }

    // Seconds as mm:ss, or hh:mm:ss with withHour.
    public static string get_time(uint sec, bool withHour = false, bool withSecond = true)
    {
        string t = withHour ? (sec / 3600).ToString("00") + ":" + (sec / 60 % 60).ToString("00") : (sec / 60).ToString("00");
        return withSecond ? t + ":" + (sec % 60).ToString("00") : t;
    }

    // The career's name from {"carr", "camp", "carrlvl"}.
    public static string DecodeCarrNew(Variant data)
    {
        return SystemManager.database.GetLanguagePark("carr", data["carr"]._int.ToString());
    }
}
