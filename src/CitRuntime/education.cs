// An education line the player holds (its config id), as the server sends it.
namespace CitRuntime
{
	public class education
	{
		public uint id;
		public int combpt;
	}
}
