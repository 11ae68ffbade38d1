// The game's cloak pad (GUIManager.PadCloak): its callers only show it.
public class CloakPanel : PadBase
{
}
