// The education protocol message: the education lines the player holds.
using System.Collections.Generic;
using CitRuntime;

namespace NetSocket.Request
{
	public class s2c_edu_list
	{
		public List<education> edus;
	}
}
