/// <summary>
/// Plain record of two strings and an index, held in Nobdata's attribute lists.
/// </summary>
public class ArrDescr
{
    public string str;
    public string str2;
    public int index;
}
