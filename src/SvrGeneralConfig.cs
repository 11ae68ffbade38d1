// Stands in for the game's server general config: {"offline_robot": {"open_level": N}}.
using Cross;

public class SvrGeneralConfig
{
	readonly Variant data;
	public SvrGeneralConfig(Variant conf) { data = conf; }

	public int GetOffLineOpenLevel() => data["offline_robot"]?["open_level"]?._int ?? 0;
}
