// The game's level manager: the level difficulties and kinds the level requests carry.
public static class LevelManager
{
	public enum Difficulty { NORMAL = 1 }
	public enum LevelType { SINGLE = 1, TEAM = 2 }
}
