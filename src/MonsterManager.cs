// Stands in for the game's monster registry: the monsters in the zone by iid (spawned by the missing level code).
using System.Collections.Generic;

public class MonsterManager
{
	public static readonly MonsterManager Instance = new MonsterManager();

	public Dictionary<uint, MonsterController> MonsterControllers = new Dictionary<uint, MonsterController>();
}

// Placeholder for the first-commit MonsterController.cs, which is not in the build (it needs the character model chain); delete this when that file builds.
public class MonsterController : MovCharacterController { }
