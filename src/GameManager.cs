// Stands in for the game's manager hub; the built files reach its audio manager.
public class GameManager
{
	public static AudioManager audioManager = new AudioManager();
}
