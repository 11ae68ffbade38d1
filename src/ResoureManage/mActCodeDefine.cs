// The animator's action codes (the Action parameter's values).
namespace ResoureManage
{
	public static class mActCodeDefine
	{
		public const int run = 2;
	}
}
