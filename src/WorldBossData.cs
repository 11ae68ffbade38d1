// The game's world boss store (GameDataManager.worldboss): each boss's next spawn time as the server sends it.
using System.Collections.Generic;
using NetSocket.Request;

public class WorldBossData
{
	public List<boss_spawn> spawns = new List<boss_spawn>();

	public void send_get_wrdboss_respawntm(bool all) { NetworkManager.ClientHandle.Send(new c2s_get_wrdboss_respawntm { all = all }); }

	public void onWrdbossRespawntm(s2c_wrdboss_respawntm_res msg)
	{
		foreach (boss_spawn b in msg.bosses)
		{
			spawns.RemoveAll(s => s.mid == b.mid);
			spawns.Add(b);
		}
	}

	public boss_spawn GetCurMapBoss(uint mid) { return spawns.Find(s => s.mid == mid); }
}
