// The game's market config: market entries by item template id, {"tpid": {"tp": market type bits}}.
using Cross;

public class SvrMarketConfig
{
	readonly Variant items;
	public SvrMarketConfig(Variant conf) { items = conf; }

	public int IsMultiType(int tpid) => items[tpid.ToString()]?["tp"]?._int ?? 0;
}
