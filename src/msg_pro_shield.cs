// The player's protection shield as the server sends it: line is the number of shield layers reached.
public class msg_pro_shield
{
	public uint line;
}
