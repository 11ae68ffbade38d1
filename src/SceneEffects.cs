// Stands in for the game's scene effect managers: skill particles, boss cameras, head texts and the boss-death slow motion; none draws anything in this host.
using UnityEngine;

public class ParticleManager
{
	public void ClearSkillEffect(BaseController bc) { }

	// The effect is a blank object named after it under the parent, handed to done.
	public void PlayParticleWithName(string name, Transform parent, float duration, System.Action<GameObject> done)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		if (done != null) done(go);
	}
}

public class CameraEffectManager
{
	public static readonly CameraEffectManager Instance = new CameraEffectManager();
	public SubCamera SubCamera = new SubCamera();
}

public class SubCamera
{
	public void LockBoss(uint mid, int action) { }
	public void BossShowCamera(uint mid, float distance) { }
}

public class HeadTextEffectManager
{
	public static HeadTextEffectManager Instance = new HeadTextEffectManager();

	public void SetHpShowState(uint guid, bool show) { }
	public void RemoveParticipant(uint guid) { }
}

public class SlowPlay : MonoBehaviour
{
	public static SlowPlay instance;

	void Awake() { instance = this; }

	public void bossDie() { }
}

// The name plates over characters (GUIManager.headsDisplay).
public class HeadsDisplay : MonoBehaviour
{
	int count;

	public int AddHeadInfo(GameObject model, int objType, string name, uint camp = 0) { return count++; }
	public void RemoveHeadInfo(int index) { }
	public void UpdateHeadDisplay(BaseController bc, bool show, int mid) { }
	public void ElfSpeak(BaseController bc, bool speak) { }
}
