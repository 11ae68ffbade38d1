// The game's other-player character: built from the server's show info (a placeholder model), kept up to date, removed on leave.
using NetSocket.Request;
using UnityEngine;

public class RemotePlayerController : MovCharacterController
{
	public void Spawn(RemotePlayerInfo info)
	{
		ObType = ObjectType.RemoteCharacter;
		MainObject = gameObject;
		CacheTrans = transform;
		characterGene = new CharacterGene(ObType);
		characterGene.CreateCharByJobAndSex((int)info.carr, (int)info.sex, false);
		CoreModel = characterGene.normalRoot;
		CoreModel.transform.parent = transform;
		CoreModel.transform.localPosition = Vector3.zero;
		isModelSpawnedOver = true;
		components.attr = new AttributeInfo(this);
		components.aiMgr = new AImgr { owner = this };
		IsInitial = true;
		ModelReadyInit();
		PlayerManager.Instance.InitialHudtext(this);
		UpdateRemotePlayer(info);
		transform.position = APP.GetGamePos(info.pos);
		if (info.states != null) AddStates(info.states);
	}

	public void UpdateRemotePlayer(RemotePlayerInfo info)
	{
		IID = info.iid;
		components.attr.RemotePlayerInfo = info;
		components.health.maxHp = info.max_hp;
		components.health.currenthp = info.hp;
		SetDeathFlag(info.isdie);
		IsSheildHide = info.invisible;
	}

	public void UpdateRemotePlayer(RemotePlayerEnter enter)
	{
		transform.position = APP.GetGamePos(new Vector3(enter.x, transform.position.y * 100, enter.y));
		components.health.maxHp = (int)enter.max_hp;
		components.health.currenthp = (int)enter.hp;
		SetDeathFlag(enter.isdie);
		IsSheildHide = enter.invisible;
	}

	public void UpdateAllianceType(RemotePlayerInfo info) { components.attr.RemotePlayerInfo = info; }

	// A tap on the player selects him: the trade pad keeps who he is and his head shows on the main screen.
	void OnClick()
	{
		PlayerManager.Instance.SelectRootGuid = GUID;
		GUIManager.TradPanel.currentChoseGUID = GUID;
		GUIManager.TradPanel.TradePid = components.attr.RemotePlayerInfo.cid;
		GUIManager.TradPanel.Name = components.attr.RemotePlayerInfo.name;
		GUIManager.MainGUIPanel.ShowOtherPlayerHead(true);
	}

	public void OnLeave()
	{
		IsLeaveHide = true;
		RemoveFromScene();
	}
}
