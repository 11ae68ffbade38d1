/// <summary>
/// Plain holder of three public integer fields, h, min and s, with no behavior.
/// </summary>
public class DtbORDte
{
    public int h;
    public int min;
    public int s;
}
