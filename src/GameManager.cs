// The game's manager hub; the built files reach its audio manager.
public class GameManager
{
	public static AudioManager audioManager = new AudioManager();
	public static ObjectCacheMgr objectCacheMgr = new ObjectCacheMgr();
	public static ParticleManager particle = new ParticleManager();
	public static CutsceneManager Cutscenemgr = new CutsceneManager();
	// The bundle loader of models' parts, made at start.
	public static AssetBundleManager assetBundle;
	public static AssetBundles.AssetBundleManagerNew assetBundleNew { get { return AssetBundles.AssetBundleManagerNew.Instance; } }
	public static GameManager Instance = new GameManager();
	// The settings pad's display choices: the scene detail level and how many other players are shown.
	public int showLevel = 2;
	public int maxShowPlayerNum = 10;

	public void UpdateSettingInfo(int level) { showLevel = level; }
	public void OnMaxSettingShowChange(int num) { maxShowPlayerNum = num; }
	// Which other players are drawn (up to maxShowPlayerNum) is display only.
	public void RefreshPlayerNum() { }
}
