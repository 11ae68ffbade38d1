// Stands in for the missing cloak pad (GUIManager.PadCloak): a pad with nothing of its own yet.
public class CloakPanel : PadBase
{
}
