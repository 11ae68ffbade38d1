// The game's requirement checker (PlayerManager.chks): an "attchk" entry ({"name": "carr"|"camp"|"sex"|"level", "equal"|"min"|"max": n}) against a role.
using Cross;

public class AttChecker
{
	public bool attchk(RoleInfo role, Variant chk)
	{
		long v;
		switch ((string)chk["name"])
		{
			case "carr": v = role.carr; break;
			case "camp": v = role.camp; break;
			case "sex": v = role.sex; break;
			default: v = role.level; break;
		}
		if (chk.ContainsKey("equal") && v != chk["equal"]._int64) return false;
		if (chk.ContainsKey("min") && v < chk["min"]._int64) return false;
		if (chk.ContainsKey("max") && v > chk["max"]._int64) return false;
		return true;
	}
}
