// The game's npc template.
public class NpcData
{
	public string name;
}
