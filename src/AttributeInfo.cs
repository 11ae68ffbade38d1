// The game's character attributes (BaseController.components.attr): who the character is, its equipment and its states.
using System.Collections.Generic;
using NetSocket;
using NetSocket.Request;

public class AttributeInfo
{
	public BaseController owner;
	public BaseAttrInfo mBaseAttrib = new BaseAttrInfo();
	public MonsterInfo monsterInfo;
	public Monster monsterTemplate;
	public RoleInfo characterInfo;
	public RemotePlayerInfo RemotePlayerInfo;
	public NpcData npcTemplate;
	public ElfTemplate elfTemplate;
	public List<EquipInfo> eqps = new List<EquipInfo>();

	public AttributeInfo(BaseController owner) { this.owner = owner; }

	// The monster's template and the server's info: its hp and states.
	public void SetMonsterTemplate(Monster template, MonsterInfo info)
	{
		monsterTemplate = template;
		monsterInfo = info;
		owner.components.health.maxHp = (int)info.max_hp;
		owner.components.health.currenthp = (int)info.hp;
		if (info.states != null) mBaseAttrib.AddStates(info.states, false);
	}

	// Worn pieces show on the character: weapon and cloth models, the pet, the baby, the ride.
	public void AddEqp(List<EquipInfo> add)
	{
		eqps.AddRange(add);
		foreach (EquipInfo e in add) owner.AddShowEquip(e.tpid);
	}

	public void RemoEqp(EquipInfo rmv)
	{
		eqps.RemoveAll(e => e.tpid == rmv.tpid);
		owner.RemoveShowEquip(rmv.tpid);
	}
}

// The character's base attributes: speed, education looks and the states on it (their effects are the missing model code's).
public class BaseAttrInfo
{
	public uint _speed;
	public float speed { get { return _speed; } }
	public int _StateEffectmark;
	public msg_edu edu_baobao;
	public msg_edu edu_pet;
	public msg_edu edu_monster;
	public msg_edu edu_weapon;
	public msg_edu edu_equip;
	public List<msg_state_par> _selfStates = new List<msg_state_par>();

	// A state already on the character is replaced by the new one of the same id.
	public void AddStates(List<msg_state_par> states, bool isUpui)
	{
		foreach (msg_state_par s in states)
		{
			_selfStates.RemoveAll(old => old.id == s.id);
			_selfStates.Add(s);
		}
		UpdateMark();
	}

	public void RemoveStates(List<uint> ids, bool isUpui)
	{
		_selfStates.RemoveAll(s => ids.Contains(s.id));
		UpdateMark();
	}

	// The state config's "mark" bits (Const.PST_*) of every state on the character.
	void UpdateMark()
	{
		_StateEffectmark = 0;
		foreach (msg_state_par s in _selfStates) _StateEffectmark |= (int)LoadConfigManager.svrSkillConfig.get_state_desc((int)s.id)?["mark"];
	}

	// The first state whose config names a move action ("mvaction").
	msg_state_par MvactionState()
	{
		foreach (msg_state_par s in _selfStates)
			if (!string.IsNullOrEmpty(LoadConfigManager.svrSkillConfig.get_state_desc((int)s.id)?["mvaction"])) return s;
		return null;
	}

	public bool IsMvaction() { return MvactionState() != null; }
	public string GetStateMvaction() { msg_state_par s = MvactionState(); return s == null ? string.Empty : (string)LoadConfigManager.svrSkillConfig.get_state_desc((int)s.id)["mvaction"]; }
	public uint GetStateMvactionStateID() { msg_state_par s = MvactionState(); return s == null ? 0 : s.id; }

	public void StopAllStateEff(uint iid) { }
	public void RecreateAllStateEff() { }
}

// An education look (a mount, weapon, cloth, pet or baby skin) and whether it is switched on.
public class msg_edu
{
	public uint id;
	public uint line;
	public bool is_active;
}

public class ElfTemplate
{
	public string Name;
}
