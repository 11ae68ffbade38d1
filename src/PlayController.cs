// The game's local-player character (created by the missing level code; none in this host) and its respawn request.
using NetSocket.Request;

public class PlayController : MovCharacterController
{
	public static PlayController Instance;

	void Awake() { Instance = this; }

	// type 1: respawn where the player died (useItem 1: with the revival item); 0: back to the city.
	public void SendRespawnMessage(int type, int useItem)
	{
		NetworkManager.ClientHandle.Send(new c2s_respawn { tp = type, useitm = useItem });
	}
}
