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

    // A number in a styled bitmap font ("y" the yellow digits); the host's labels show the digits as they are.
    public static string ConvertToSpecNum(string num, string style) { return num; }

    // An item's combat points: its template's "combpt".
    public static int GetCombpt(BaseItemInfo info, Variant otherAtt)
    {
        return LoadConfigManager.svrItemConfig.get_item_conf(info.tpid)?["conf"]?["combpt"] ?? 0;
    }

    // What forge level lvl adds to attribute att.
    public static int GetForgeAttLvlAdd(string att, int lvl) { return LoadConfigManager.svrItemConfig.GetForgeAttAdd(att, lvl); }

    public static string strGetFormatTime(System.DateTime t) { return t.ToString("yyyy-MM-dd HH:mm"); }

    // A language text of a part (the in-level guides' tips and tower texts).
    public static string tansformTxt(string part, string key) { string t = SystemManager.database.GetLanguagePark(part, key); return t == key ? string.Empty : t; }
    public static string GetHtmlText(string part, string key) { return SystemManager.database.GetLanguagePark(part, key); }

    // Seconds as mm:ss, or hh:mm:ss with withHour.
    public static string get_time(uint sec, bool withHour = false, bool withSecond = true)
    {
        string t = withHour ? (sec / 3600).ToString("00") + ":" + (sec / 60 % 60).ToString("00") : (sec / 60).ToString("00");
        return withSecond ? t + ":" + (sec % 60).ToString("00") : t;
    }

    // An "att" config entry as attribute name -> value.
    public static Dictionary<string, int> getAttData(Variant att)
    {
        Dictionary<string, int> d = new Dictionary<string, int>();
        if (att != null) foreach (KeyValuePair<string, Variant> kv in att._udct) d[kv.Key] = kv.Value._int;
        return d;
    }

    // The combat points the attributes are worth: each value times its "combpt" weight (1 when not configured).
    public static int GetAttToCombpt(Dictionary<string, int> atts, RoleInfo role)
    {
        Variant w = LoadConfigManager.clientGeneralConfig.GetCommonConf("combpt");
        int pt = 0;
        foreach (KeyValuePair<string, int> kv in atts) pt += kv.Value * (w != null && w.ContainsKey(kv.Key) ? w[kv.Key]._int : 1);
        return pt;
    }

    // Each character of text in the art-number font tag fmt ("[y{0}]").
    public static string transToArtword(string text, string fmt)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in text) sb.Append(string.Format(fmt, c));
        return sb.ToString();
    }

    // A level's attempt cost at a difficulty: {"svr_level": {"tpid": {"diff_lvl": {"diff": {"costtp": {"cost_tp", "str", "cnt"}}}}}}.
    public static Variant GetLevelCostTp(uint tpid, uint diff) { return LoadConfigManager.svrLevelConfig.get_level_data(tpid)?["diff_lvl"]?[(int)diff]?["costtp"]; }

    // An award config's items as a list of {kind: amount} ("skexp", "w_hexpt", "hexp", ...): its "awd" entries.
    public static Variant GetAwardItems(Variant conf) { return conf["awd"] ?? new Variant(); }

    // A nobility level's title in a camp: {"common": {"nobility": {"camp": {"lvl": {"name", "fmt"}}}}}.
    public static Variant GetNameByLvl(uint lvl, uint camp) { return LoadConfigManager.clientGeneralConfig.GetCommonConf("nobility")?[(int)camp]?[(int)lvl]; }

    // An item's attributes with its forge (fp) level: the config's "att" plus each attribute's forge increase.
    public static Dictionary<string, int> getAttData(Variant conf, int fpLvl)
    {
        Dictionary<string, int> d = getAttData(conf?["att"]?[0]);
        foreach (string k in new List<string>(d.Keys)) d[k] += GetForgeAttLvlAdd(k, fpLvl);
        return d;
    }

    // An item's name as a chat link, coloured by its quality.
    public static string Show_item(BagItem item, string prefix, int cnt)
    {
        return prefix + GetItemColorbyQual((int)item.info.qual, false) + "[" + SystemManager.database.GetLanguagePark("itemname", item.info.tpid.ToString()) + "][-]";
    }

    // An item's notice type ("wing", "ride", "guard", "pet") from its config's "conf": {"type"}.
    public static string get_type_by_tpid(uint tpid) { return LoadConfigManager.svrItemConfig.get_item_conf(tpid)?["conf"]?["type"]?._str ?? string.Empty; }

    // Takes a worn item off (add: put it on).
    public static void TakeOffEqup(uint id, bool add) { NetworkManager.ClientHandle.Send(new NetSocket.Request.c2s_change_eqp { id = id, add = add }); }

    // The career's name from {"carr", "camp", "carrlvl"}.
    public static string DecodeCarrNew(Variant data)
    {
        return SystemManager.database.GetLanguagePark("carr", data["carr"]._int.ToString());
    }
}
