// The game's monster registry: the monsters in the zone by iid, spawned, updated, respawned and removed as the server says, and their display options.
using System.Collections.Generic;
using GameLoader.Utils.CustomType;
using NetSocket.Request;
using UnityEngine;

public class MonsterManager
{
	public static MonsterManager Instance = new MonsterManager();

	public Dictionary<uint, MonsterController> MonsterControllers = new Dictionary<uint, MonsterController>();

	// A monster new to the zone is spawned at its map position (server units, x and y on the ground); a known one is updated.
	public void OnMonsterEnter(s2c_monster_enter_zone msg)
	{
		foreach (MonsterInfo info in msg.monsters)
		{
			info.pos = new Vector3(info.x, 20, info.y);
			MonsterController mc;
			if (MonsterControllers.TryGetValue(info.iid, out mc)) { mc.UpdateMonster(info); continue; }
			mc = new GameObject("Monster_" + info.iid).AddComponent<MonsterController>();
			MonsterControllers[info.iid] = mc;
			mc.Spawn(info);
		}
	}

	public void OnMonsterLeave(s2c_monster_leave_zone msg)
	{
		foreach (uint iid in msg.iids)
		{
			MonsterController mc;
			if (!MonsterControllers.TryGetValue(iid, out mc)) continue;
			MonsterControllers.Remove(iid);
			mc.OnLeave();
		}
	}

	public void OnMonsterRespawn(MonsterRespawnInfo mr)
	{
		MonsterController mc;
		if (MonsterControllers.TryGetValue(mr.iid, out mc)) mc.WhenMonsterReSpawn(mr);
	}

	public MonsterController GetMonsterByMid(uint mid)
	{
		foreach (MonsterController mc in MonsterControllers.Values) if (mc.mid == mid) return mc;
		return null;
	}

	// Name plates on birth and boss camera locks come from the monster config; boss show cameras are display options of the missing level art: none here.
	public bool CanShowNameOnBorn(uint mid) { Monster m = SystemManager.database.GetMonster((int)mid); return m != null && m.showNameOnBorn; }
	public int GetLockBossAction(uint mid) { Monster m = SystemManager.database.GetMonster((int)mid); return m != null ? m.lockBossAction : -1; }
	public float GetBossShowCamAction(uint mid) { return 0; }
	public bool OwnCameraMon(int modelId) { return false; }
}
