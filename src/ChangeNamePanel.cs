// The game's rename pad, opened from the settings pad.
public class ChangeNamePanel : PadBase
{
}
