// Stands in for the game's local-player character (created by the missing level code; none in this host).
public class PlayController : MovCharacterController
{
	public static PlayController Instance;

	void Awake() { Instance = this; }
}
