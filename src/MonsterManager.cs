// The game's monster registry: the monsters in the zone by iid (spawned by the missing level code) and their display options.
using System.Collections.Generic;

public class MonsterManager
{
	public static readonly MonsterManager Instance = new MonsterManager();

	public Dictionary<uint, MonsterController> MonsterControllers = new Dictionary<uint, MonsterController>();

	// Name plates on birth, boss camera locks and boss show cameras are display options of the missing level art: none here.
	public MonsterController GetMonsterByMid(uint mid)
	{
		foreach (MonsterController mc in MonsterControllers.Values) if (mc.mid == mid) return mc;
		return null;
	}

	public bool CanShowNameOnBorn(uint mid) { return false; }
	public int GetLockBossAction(uint mid) { return -1; }
	public float GetBossShowCamAction(uint mid) { return 0; }
	public bool OwnCameraMon(int modelId) { return false; }
}
