// The rank pad's registration records: a rank type's columns and each column's title and value functions.
public class rank_reg_data
{
	public uint type;
	public string[] attrNames;
	// -9999999 = not set: the pad derives it from the column count.
	public int mode = -9999999;
	public uint rnkvIndex;
}

public class rank_title
{
	public string attrName;
	public _titleIndexDataObj titleFuncAttr;
	public _rankIndexDataObj valueFuncAttr;
}
