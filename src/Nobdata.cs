/*
 * Data record holding levels, points, star count and the current and next ArrDescr attribute
 * lists.
 */
using System.Collections.Generic;

public class Nobdata
{
    public int index;
    public int lvl;
    public int needlvl;
    public int nobpt;
    public int star;
    public List<ArrDescr> atts;
    public int Combpt;
    public List<ArrDescr> nextatts;
    public string prestige = "";
}
