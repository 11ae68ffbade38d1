// Stands in for the game's scene world manager: holds the scene's pet animation object.
using UnityEngine;

public class WorldManager : MonoBehaviour
{
	static WorldManager instance;
	public GameObject Elfani;

	// The on-screen joystick is drawn by the missing main screen.
	public void ShowJoyStick(bool show) { }

	public static WorldManager Instance
	{
		get
		{
			if (instance == null) instance = new GameObject("WorldManager").AddComponent<WorldManager>();
			return instance;
		}
	}

	void Awake()
	{
		Elfani = new GameObject("Elfani");
		Elfani.transform.parent = transform;
	}
}
