// Stands in for the game's character parts held by BaseController.components: skills, health, attributes, movement, mount, pets, equipment models, auto-walk and master.
using NetSocket.Request;
using UnityEngine;

public class Components
{
	public SkillMgr skillmgr;
	public Nordarix.Health health;
	public Nordarix.Magic magic;
	public AttributeInfo attr;
	public Locomotor locomotor;
	public Mount mount;
	public PetsManager petMgr;
	public EquipModelMgr equipModelMgr;
	public AImgr aiMgr;
	public BaseController master;
}

// Skill casting: the animations are the missing model code's; the target and skill are kept.
public class SkillMgr
{
	public BaseController owner;
	public BaseController target;
	public SkillTemplate skill;

	public SkillMgr(BaseController owner) { this.owner = owner; }

	public void AttackTarget(BaseController target, SkillTemplate s, msg_jump jump, msg_fly fly, msg_telep telep, uint targetx = 0, uint targety = 0)
	{
		this.target = target;
		skill = s;
	}

	public void StartLockEnemyAI(BaseController enemy) { target = enemy; }
}

// The rider's mount: a MountController spawned under the rider's position.
public class Mount
{
	public BaseController master;
	public MountController mountInst;
	public int currentmountid;

	public Mount(BaseController master) { this.master = master; }

	public bool HasMunt() { return currentmountid != 0; }
	public bool NeedGetDownMount(int id) { return id != currentmountid; }

	public void GetOnMount(int id)
	{
		currentmountid = id;
		mountInst = new GameObject("mount").AddComponent<MountController>();
		mountInst.SpawnMount(master, id);
		master.readyState = eReadyState.Mount;
	}

	public void GetDownMount()
	{
		if (mountInst != null) mountInst.OnLeave();
		mountInst = null;
		currentmountid = 0;
	}

	public void HideMount() { if (mountInst != null && mountInst.MainObject != null) mountInst.MainObject.SetActive(false); }
	public void ShowMount() { if (mountInst != null && mountInst.MainObject != null) mountInst.MainObject.SetActive(true); }
}

// The character's elf and baby: their follow models are the missing model code's, so only the model ids are kept.
public class PetsManager
{
	public BaseController master;
	public BaseController elfcontroller;
	public BaseController baobaocontroller;
	public int currentElfModelId;
	public int currentBaobaoModelId;

	public PetsManager(BaseController master) { this.master = master; }

	public void SpawnElf(BaseController owner, int modelId) { currentElfModelId = modelId; }
	public void SpawnBB(BaseController owner, int modelId) { currentBaobaoModelId = modelId; }

	public void ForceRemovePets(bool elf, bool baobao = false)
	{
		if (elf) currentElfModelId = 0;
		if (baobao) currentBaobaoModelId = 0;
	}

	public void HideShowPets(bool isshow) { }
	public void Destroy() { ForceRemovePets(true, true); }
}

// Weapon and cloth models on the character's skinned meshes: drawing only, nothing to do in this host.
public class EquipModelMgr
{
	public void SetEntityScript(BaseController bc) { }
	public void AddWeapon(uint tpid, bool isFashion, int fashioPos) { }
	public void AddCloth(uint tpid, bool isFashion, int fashioPos) { }
	public void RemoveWeaponAndCloth(uint tpid, int fashioPos) { }
	public void RefreshEquips() { }
}

// The character's auto-walk: walks its locomotor to a map tile.
public class AImgr
{
	public BaseController owner;

	public void MoveToPt(uint x, uint y)
	{
		owner.components.locomotor.MoveTo(new Vector3(x, owner.CacheTrans.position.y, y), false, null, false);
	}

	public void stop()
	{
		if (owner.components.locomotor != null) owner.components.locomotor.Stop();
	}
}
