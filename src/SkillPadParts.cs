// Stands in for the skill pad's helpers: cooldown masks and their effects, the skill-change panel and the cloak-skill picker (drawing only).
using UnityEngine;

public class SkillCoolDownCom : MonoBehaviour
{
}

public class SkillCdController : MonoBehaviour
{
	public static SkillCdController Instance;

	void Awake() { Instance = this; }
	public void Initial() { }
	public void PlayCdOverEff(int skillPos) { }
}

public class SkillChangeController : MonoBehaviour
{
	public static SkillChangeController Instance;

	void Awake() { Instance = this; }
	public void CloseChangeSkillPanel() { gameObject.SetActive(false); }
}

public class skillPiFengStr : MonoBehaviour
{
	public static skillPiFengStr _instance;
	public static skillPiFengStr Instance { get { return _instance; } }
	public bool IsReadyToset;

	void Awake() { _instance = this; }
	public void OnClickPanel() { IsReadyToset = false; }
}
