// The game's local-player character: built when the player enters the world, from the role the server sent; its respawn request.
using NetSocket.Request;
using UnityEngine;

public class PlayController : MovCharacterController
{
	public static PlayController Instance;

	void Awake() { Instance = this; }

	// The role's model (class and sex) through the character loader, its parts, and the role's hp.
	public void Spawn(RoleInfo info)
	{
		ObType = ObjectType.MajorCharacter;
		MainObject = gameObject;
		CacheTrans = transform;
		IID = info.iid;
		characterGene = new CharacterGene(ObType);
		characterGene.CreateCharByJobAndSex(info.carr, (int)info.sex, false);
		CoreModel = characterGene.normalRoot;
		CoreModel.transform.parent = transform;
		CoreModel.transform.localPosition = Vector3.zero;
		isModelSpawnedOver = true;
		components.attr = new AttributeInfo(this) { characterInfo = info };
		components.aiMgr = new AImgr { owner = this };
		components.health.currenthp = info.hp;
		IsInitial = true;
		ModelReadyInit();
		PlayerManager.Instance.InitialHudtext(this);
	}

	// type 1: respawn where the player died (useItem 1: with the revival item); 0: back to the city.
	public void SendRespawnMessage(int type, int useItem)
	{
		NetworkManager.ClientHandle.Send(new c2s_respawn { tp = type, useitm = useItem });
	}
}
