// The game's character parts held by BaseController.components: skills, health, attributes, movement, mount, pets, equipment models, auto-walk and master.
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

	// The local player's cast goes to the server with the locked target; skill 0 (a locked or empty slot) casts nothing.
	public void UseSkill(int skid, bool auto)
	{
		if (skid <= 0) return;
		skill = SystemManager.database.GetSkill(skid);
		NetworkManager.ClientHandle.Send(new c2s_cast_skill { sid = (uint)skid, to_iid = Iid(target) });
	}

	public void UseSpecificSkill(int skid) { UseSkill(skid, false); }

	// Locks the next player or monster after the current target, in the order they appeared.
	public void SwitchEnemy(ObjectType type)
	{
		System.Collections.Generic.List<BaseController> all = new System.Collections.Generic.List<BaseController>();
		if (type == ObjectType.Monster && MonsterManager.Instance != null) all.AddRange(MonsterManager.Instance.MonsterControllers.Values);
		if (type == ObjectType.RemoteCharacter && RemotePlayerManager.Instance != null) all.AddRange(RemotePlayerManager.Instance.RemotePlayerControllers.Values);
		if (all.Count > 0) target = all[(all.IndexOf(target) + 1) % all.Count];
	}

	static uint Iid(BaseController bc)
	{
		if (bc == null) return 0;
		if (MonsterManager.Instance != null)
			foreach (var kv in MonsterManager.Instance.MonsterControllers) if (kv.Value == bc) return kv.Key;
		if (RemotePlayerManager.Instance != null)
			foreach (var kv in RemotePlayerManager.Instance.RemotePlayerControllers) if (kv.Value == bc) return kv.Key;
		return 0;
	}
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
		mountInst.transform.parent = master.CacheTrans;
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

// The character's elf and baby: each a FollowCharController with its model, following the master.
public class PetsManager
{
	public BaseController master;
	public BaseController elfcontroller;
	public BaseController baobaocontroller;
	public int currentElfModelId;
	public int currentBaobaoModelId;

	public PetsManager(BaseController master) { this.master = master; }

	public void SpawnElf(BaseController owner, int modelId) { ForceRemovePets(true); currentElfModelId = modelId; elfcontroller = Follower(owner, modelId, ObjectType.Elf); }
	public void SpawnBB(BaseController owner, int modelId) { ForceRemovePets(false, true); currentBaobaoModelId = modelId; baobaocontroller = Follower(owner, modelId, ObjectType.Baobao); }

	static FollowCharController Follower(BaseController owner, int modelId, ObjectType type)
	{
		FollowCharController fc = new GameObject(type + "_" + owner.IID).AddComponent<FollowCharController>();
		fc.Spawn(owner, modelId, type);
		return fc;
	}

	public void ForceRemovePets(bool elf, bool baobao = false)
	{
		if (elf) { currentElfModelId = 0; if (elfcontroller != null) Object.Destroy(elfcontroller.gameObject); elfcontroller = null; }
		if (baobao) { currentBaobaoModelId = 0; if (baobaocontroller != null) Object.Destroy(baobaocontroller.gameObject); baobaocontroller = null; }
	}

	public void HideShowPets(bool isshow)
	{
		if (elfcontroller != null) elfcontroller.gameObject.SetActive(isshow);
		if (baobaocontroller != null) baobaocontroller.gameObject.SetActive(isshow);
	}
	public void Destroy() { ForceRemovePets(true, true); }
}

// Weapon and cloth parts on the character's model, put on as the menus' models (GuiModelBag) put them: the item's avatar (a fashion id is one
// already), the cloth with its related part, through the character's model builder; removal takes them off.
public class EquipModelMgr
{
	BaseController bc;
	public void SetEntityScript(BaseController bc) { this.bc = bc; }
	public void AddWeapon(uint tpid, bool isFashion, int fashioPos) { int avatar = Avatar(tpid, isFashion); if (avatar != -1) bc.characterGene.ChangePartSimple(avatar, false); }
	public void AddCloth(uint tpid, bool isFashion, int fashioPos)
	{
		int avatar = Avatar(tpid, isFashion);
		if (avatar == -1) return;
		bc.characterGene.ChangeBodyCloth(avatar, false);
		PlayerAndEquipModel item = SystemManager.database.GetPlayerModel(avatar);
		if (item != null && item.relatedEquip != 0) bc.characterGene.ChangePartSimple(item.relatedEquip, false);
	}
	public void RemoveWeaponAndCloth(uint tpid, int fashioPos)
	{
		PlayerAndEquipModel item = SystemManager.database.GetPlayerModel(Avatar(tpid, fashioPos != -1));
		if (item == null) return;
		TakeOff(item);
		if (item.relatedEquip != 0) TakeOff(SystemManager.database.GetPlayerModel(item.relatedEquip));
	}
	public void RefreshEquips() { }

	static int Avatar(uint tpid, bool isFashion) { return isFashion ? (int)tpid : LoadConfigManager.svrItemConfig.getEqpAvatarByTpid(tpid); }
	void TakeOff(PlayerAndEquipModel part) { if (part != null) bc.characterGene.DestroyPartObject(part.bindPoint ?? string.Empty, part.bundlelName); }
}

// The character's auto-walk: walks its locomotor to a map tile.
public class AImgr
{
	public BaseController owner;

	// Walks the player to a tile of the current map; for another map the server is asked to move the player there, and what waits for the map change (Loading.LoadOverAct) runs after it.
	public static void goto_map(uint mapid, uint x, uint y, bool fight)
	{
		if (mapid != MapManager.Instance.currentId) { NetworkManager.ClientHandle.Send(new c2s_change_map { map = mapid }); return; }
		PlayController pc = PlayerManager.Instance != null ? PlayerManager.Instance.PlayerController : null;
		if (pc != null && pc.components != null && pc.components.aiMgr != null) pc.components.aiMgr.MoveToPt(x, y);
	}

	public void MoveToPt(uint x, uint y)
	{
		owner.components.locomotor.MoveTo(new Vector3(x, owner.CacheTrans.position.y, y), false, null, false);
	}

	public void doAct(AIActCrossMapMove act) { MoveToPt(act.x, act.y); }

	public void stop()
	{
		if (owner.components.locomotor != null) owner.components.locomotor.Stop();
	}
}
