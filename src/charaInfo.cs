/*
 * Plain field holder for one character; it has no methods.
 */
using UnityEngine;


public class charaInfo
{
    public uint sex;
    public int carr;
    public uint clothid;
    public int weapoinid;
    public bool educloth;
    public bool eduweapon;
    public string Name;
}
