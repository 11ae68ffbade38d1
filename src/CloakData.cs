/// <summary>
/// Carries one cloak's display, ownership, activation, time-card, skill-display and next-tier data
/// as public fields with no behaviour of its own.
/// </summary>
public class CloakData
{
    public string ani;
    public Cross.Variant atts;
    public string avatar;
    public int count;
    public string getstr;
    //人物身上穿戴的斗篷id
    public int[] haveitems;
    public string ico;
    public int id;
    public int iconid;
    public string img_name;
    public bool isactive;
    //斗篷是否已激活
    public bool is_active;
    //是否已拥有
    public bool ishave;
    public int line;
    public int line_lvl;
    public string name;
    //min为单位
    public int timecard;
    public string nextlinename;
    public string nextlineavatar;
    //这个斗篷的下级斗篷的时装id
    public int[] nexthaveitems;
    public bool isUpLine;
    //下级斗篷属性
    public Cross.Variant nextatts;
    public int nextline;
    public int nextlinelvl;
    //技能展示配置
    public Cross.Variant skillData;
}
