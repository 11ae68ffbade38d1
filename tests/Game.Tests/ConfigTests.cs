/*
 * Loads the config and language tables from the Data folder next to the test binaries and checks
 * their lookups: items by id, messenger entries by id and class, a comma list from the common
 * table, and language texts with their placeholders filled.
 */
using System;
using System.IO;
using Welrovo.Game;
using Xunit;

public class ConfigTests
{
    static readonly string dataDir = Path.Combine(AppContext.BaseDirectory, "Data");

    [Fact]
    public void ItemLookupFindsPresentIdAndNullForAbsentOne()
    {
        LoadConfigManager.Load(dataDir);
        Assert.Equal("Health Potion", LoadConfigManager.svrItemConfig.get_item_conf(2001u)["conf"]["itemname"]._str);
        // An unknown id gives null rather than throwing.
        Assert.Null(LoadConfigManager.svrItemConfig.get_item_conf(99999));
    }

    [Fact]
    public void MessengerConfFollowsTheClass()
    {
        LoadConfigManager.Load(dataDir);
        ClientGeneralConfig general = LoadConfigManager.clientGeneralConfig;
        Assert.Equal("messenger_msg13b", general.GetMessengerConf(13, 3)["msg"]._str);
        Assert.Null(general.GetMessengerConf(13, 1));
        Assert.Equal(new[] { "301", "302", "303" }, ExtensionMethods.split(general.GetCommonConf("jiuchongtian")._str, ","));
    }

    [Fact]
    public void LanguageTextsFillArguments()
    {
        GameDatabase db = new GameDatabase(dataDir);
        // The date text is filled first (5 and 12 give 5/12). It is then passed as the second
        // argument of the message text.
        Assert.Equal("You finished at rank 3 on the ladder on 5/12. Your reward is attached.",
            DebugTrace.Printf(db.GetLanguagePark("ui_text", "messenger_msg23"), "3", DebugTrace.Printf(db.GetLanguagePark("newpanel", "date"), "5", "12")));
        Assert.Equal("Mage, you cleared trial 4.", db.GetLanguagePark("ui_text", "messenger_msg13b_1").Replace("%s", "4"));
        Assert.Equal("no_such_key", db.GetLanguagePark("ui_text", "no_such_key"));
    }
}
