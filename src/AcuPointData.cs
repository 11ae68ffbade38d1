/*
 * An empty holder; its get_aucp_info returns null for any ids.
 */
using Cross;
using NetSocket.Request;

public class AcuPointData
{
    public AcuPointData()
	{
	}

	public Variant get_aucp_info(int meriid, int aucpid)
	{
		return null;
	}
}
