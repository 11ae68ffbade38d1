// A learned skill's info: the skill, its level and the skill book (and book level) it comes from.
public class skillsInfo
{
	public uint skid;
	public int idx;
	public uint sklvl;
	public uint bkid;
	public uint bk_lvl;
	public bool islearn = true;
}
