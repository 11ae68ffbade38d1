/*
 * Groups tab label strings with a list of cloak data arrays.
 */
using System.Collections.Generic;

public class AllCloakData
{
    //tog左边的按钮显示内容
    public string[] CloakLabel;
    //右边的内容列表
    public List<CloakData[]> CloakDatas;
}
