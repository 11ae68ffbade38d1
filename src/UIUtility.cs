// The game's missing UI helpers (only those the built files call).
using System.Collections.Generic;
using Cross;

public static class UIUtility
{
    static readonly string[] qualColors = { "white", "green", "blue", "purple", "orange", "red" };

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

    // The career's name from {"carr", "camp", "carrlvl"}.
    public static string DecodeCarrNew(Variant data)
    {
        return SystemManager.database.GetLanguagePark("carr", data["carr"]._int.ToString());
    }
}
