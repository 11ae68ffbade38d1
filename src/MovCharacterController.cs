// Stands in for the game's moving-character base (the first-commit BaseController it sits on is not in the build): id, parts and state flags.
using System.Collections.Generic;
using NetSocket;
using UnityEngine;

public class MovCharacterController : MonoBehaviour
{
	public uint IID;
	public Components components = new Components();
	public GameObject MainObject;
	public Transform CacheTrans;
	public ObjectState ObState;

	protected bool IsInitial;
	protected bool IsLeaveHide;
	protected bool IsSheildHide;
	protected bool IsDead;
	protected bool IsRemoved;

	public bool IsCompInitialed_get { get { return IsInitial; } }
	public bool IsValid() { return ObState != ObjectState.Death && IsInitial && !IsLeaveHide && !IsDead; }
	public bool IsValidToSee() { return ObState != ObjectState.Death && IsInitial && !IsLeaveHide; }
	public bool IsInitialedAndNotHide() { return IsInitial && !IsLeaveHide; }
	public bool IsShield() { return IsSheildHide; }
	public void SetDeathFlag(bool flag) { IsDead = flag; }
	public MovCharacterController GetReadyBc() { return this; }

	// Mount models, hit reactions and hit effects are drawn by the missing model code.
	public void CheckAndShowMount() { }
	public void HandleUnderAttack() { }
	public void PlayHitSkillEffect(int skillid) { }

	public void AddStates(List<msg_state_par> states)
	{
		if (!IsDead && components.attr != null) components.attr.states.AddRange(states);
	}

	public void WhenReSpawn(PlayerRespawnInfo pr)
	{
		ObState = ObjectState.Idel;
		SetDeathFlag(false);
		CacheTrans.position = new Vector3(pr.x, CacheTrans.position.y, pr.y);
		components.health.currenthp = (int)pr.hp;
	}

	public void RemoveFromScene()
	{
		IsRemoved = true;
		Destroy(gameObject);
	}
}

// The character's parts.
public class Components
{
	public SkillMgr skillmgr = new SkillMgr();
	public Nordarix.Health health = new Nordarix.Health();
	public CharacterAttr attr;
	public Locomotor locomotor;
	public Mount mount = new Mount();
	public AImgr aiMgr;
}

// Skill casting: the animations are the missing model code's; the target is kept.
public class SkillMgr
{
	public MovCharacterController target;
	public SkillTemplate skill;

	public void AttackTarget(MovCharacterController target, SkillTemplate s, NetSocket.Request.msg_jump jump, NetSocket.Request.msg_fly fly, NetSocket.Request.msg_telep telep, uint targetx = 0, uint targety = 0)
	{
		this.target = target;
		skill = s;
	}

	public void StartLockEnemyAI(MovCharacterController enemy) { target = enemy; }
}

// The character's attributes: its show info, equipment and states.
public class CharacterAttr
{
	public NetSocket.Request.RemotePlayerInfo RemotePlayerInfo;
	public List<EquipInfo> eqps = new List<EquipInfo>();
	public List<msg_state_par> states = new List<msg_state_par>();

	public void AddEqp(List<EquipInfo> add) { eqps.AddRange(add); }
	public void RemoEqp(EquipInfo rmv) { eqps.RemoveAll(e => e.tpid == rmv.tpid); }
}

public class Mount
{
	public uint mountId;
	public bool HasMunt() { return mountId != 0; }
}

// The character's auto-walk: walks its locomotor to a map tile.
public class AImgr
{
	public MovCharacterController owner;

	public void MoveToPt(uint x, uint y)
	{
		owner.components.locomotor.MoveTo(new Vector3(x, owner.CacheTrans.position.y, y), false, null, false);
	}
}
