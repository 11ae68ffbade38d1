// Stands in for the game's platform SDK bridge; this host has no platform account centre to open.
namespace com.u9
{
	public class PlatformSdkManager
	{
		public static PlatformSdkManager Instance = new PlatformSdkManager();

		public void OnClickUserCenter() { }
	}
}
