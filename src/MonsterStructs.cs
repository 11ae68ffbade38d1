// The game's monster data: the server's monster record, a character's show info, and the monster template of the database.
using System.Collections.Generic;
using NetSocket;
using UnityEngine;

public class MonsterInfo
{
	public uint iid;
	public uint mid;
	public uint x;
	public uint y;
	public Vector3 pos;
	public uint face;
	public uint lvlsideid;
	public uint hp;
	public uint max_hp;
	public List<msg_state_par> states;
	public msg_showinfo showinfo;
}

public class msg_showinfo
{
	public string name;
	public uint carr;
	public uint sex;
	public uint camp;
	public List<uint> eqp;
	public msg_edu edu_equip;
	public msg_edu edu_weapon;
}

// A monster template (SystemManager.database.monsterIndexs).
public class Monster
{
	public string name;
	public int type;
	public int modelId;
	public int camp;
	public int needEquip;
	public int monCarr;
	public int monSex;
	public int weaponTpid;
	public int clothTpid;
	public int ChangeScale;
	public float scaleSize;
	public int wuxunLevel;
	// The name plate shows from birth; the boss camera's lock action (-1 none).
	public bool showNameOnBorn;
	public int lockBossAction = -1;
}
