namespace NetSocket.Request
{
	public interface Iclient_requst
	{
	}

	public class s2c_get_rank_info_res
	{
	}
}
