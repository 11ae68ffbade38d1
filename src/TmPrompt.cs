/// <summary>
/// Holds one item, purchase strings, a type and an item position, bag by default.
/// </summary>
public class TmPrompt
{
    public BaseItemInfo item;
    public string[] buyitem;
    public string type;
    public ItemPos pos = ItemPos.bag;
}
