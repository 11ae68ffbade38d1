/*
 * Parses one JSON config into a Variant and checks how reads behave. A missing key or index gives
 * null rather than throwing. Values convert between number, string and bool kinds, and numeric
 * strings read as numbers. clone gives a copy whose lists can be reordered without touching the
 * parsed config.
 */
using Cross;
using Xunit;

public class VariantTests
{
    static readonly Variant conf = Variant.Parse("{\"id\": 7, \"cnt\": \"42\", \"rate\": \"1.5\", \"name\": \"sword\", \"on\": true, \"list\": [3, 1, 2], \"lv\": {\"1\": {\"exp\": 10}, \"2\": {\"exp\": 20}}}");

    [Fact]
    public void MissingKeyIsNullAndNotContained()
    {
        Assert.True(conf["nope"] == null);
        Assert.False(conf.ContainsKey("nope"));
        Assert.True(conf["list"][9] == null);
        Assert.True(conf["name"]["x"] == null);
    }

    [Fact]
    public void ValueOfAnotherKindConverts()
    {
        Assert.Equal(0, conf["name"]._int);
        Assert.Equal("7", conf["id"]._str);
        Assert.Equal(1, conf["on"]._int);
        Assert.True(conf["id"]._bool);
        Assert.Equal("", conf["lv"]._str);
    }

    [Fact]
    public void NumberGivenAsStringReadsAsNumber()
    {
        Assert.Equal(42, conf["cnt"]._int);
        Assert.Equal(42u, (uint)conf["cnt"]);
        Assert.Equal(1.5f, conf["rate"]._float);
        Assert.True(conf["cnt"] == 42);
        // 252 / 42 = 6, so the Variant takes part in integer arithmetic as its numeric value.
        Assert.Equal(6, 252 / conf["cnt"]);
    }

    [Fact]
    public void ListsAndIntKeyedMaps()
    {
        Variant v = conf.clone();
        v["list"]._arr.Sort((a, b) => a._int.CompareTo(b._int));
        Assert.Equal("1,2,3", string.Join(",", v["list"]._arr));
        Assert.Equal("3,1,2", string.Join(",", conf["list"]._arr));
        Assert.Equal(20, v["lv"][2]["exp"]._int);
        // IntKeys reads the string keys "1" and "2" of lv as ints.
        Assert.Equal(new[] { 1, 2 }, v["lv"].IntKeys);
        Variant built = new Variant();
        built.pushBack(5);
        built.pushBack("a");
        Assert.True(built.isArr);
        Assert.Equal(2, built.Count);
    }
}
