// Stands in for the game's other-player character: placed from the server's show info, kept up to date, removed on leave (its model is the missing model code's).
using NetSocket.Request;
using UnityEngine;

public class RemotePlayerController : MovCharacterController
{
	public void Spawn(RemotePlayerInfo info)
	{
		MainObject = gameObject;
		CacheTrans = transform;
		components.attr = new CharacterAttr();
		components.locomotor = gameObject.AddComponent<Locomotor>();
		components.aiMgr = new AImgr { owner = this };
		IsInitial = true;
		UpdateRemotePlayer(info);
		transform.position = info.pos;
		if (info.states != null) AddStates(info.states);
	}

	public void UpdateRemotePlayer(RemotePlayerInfo info)
	{
		IID = info.iid;
		components.attr.RemotePlayerInfo = info;
		components.health.currenthp = info.hp;
		SetDeathFlag(info.isdie);
		IsSheildHide = info.invisible;
	}

	public void UpdateRemotePlayer(RemotePlayerEnter enter)
	{
		transform.position = new Vector3(enter.x, transform.position.y, enter.y);
		components.health.currenthp = (int)enter.hp;
		SetDeathFlag(enter.isdie);
		IsSheildHide = enter.invisible;
	}

	public void UpdateAllianceType(RemotePlayerInfo info) { components.attr.RemotePlayerInfo = info; }

	public void OnLeave()
	{
		IsLeaveHide = true;
		RemoveFromScene();
	}
}
