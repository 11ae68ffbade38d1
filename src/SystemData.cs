// The game's settings store (GameDataManager.systemData): the pad's settings, kept in PlayerPrefs under their own names.
using Cross;
using NetSocket.Request;
using UnityEngine;

public class SystemData
{
	public Variant _defaultData = Load(("autoHp", true), ("autoMp", true), ("autoBuyAll", false), ("autoHpValue", 0.5f), ("autoMpValue", 0.5f));

	public Variant _autoData = Load(("autoPickAll", true), ("autoPickAllEqp", true), ("autoPickExt", false), ("autoPickExtpurple", false),
		("autoPickStone", true), ("autoPickMater", true), ("autoPickOther", true), ("autoPickGold", true), ("autoPickDrugs", true),
		("autoUseAngerySkil", true), ("autoUseCloakSkil", true), ("autoRespawn", false), ("autoReauto", false), ("autoMap", 0));

	public Variant _systemData = Load(("music", true), ("sound", true), ("musicValue", 1f), ("soundValue", 1f));

	public float autoHp;
	public float autoMp;
	public bool autoReauto;
	public s2c_line_info_res lineInfo;

	/// <summary>
	/// Field initializers run before this body, so the three tables are already loaded here; autoHp
	/// is 0.5 unless a value was saved under "autoHpValue".
	/// </summary>
	public SystemData()
	{
		autoHp = _defaultData["autoHpValue"]._float;
		autoMp = _defaultData["autoMpValue"]._float;
		autoReauto = _autoData["autoReauto"]._bool;
	}

	// A saved value (the pad saves each setting as text under its key) wins over the default.
	static Variant Load(params (string key, Variant def)[] entries)
	{
		Variant data = new Variant();
		// Each key is read from PlayerPrefs once; if a key appeared twice in the list, the later
		// entry would overwrite the earlier one.
		foreach ((string key, Variant def) in entries)
			data[key] = PlayerPrefs.HasKey(key) ? (Variant)PlayerPrefs.GetString(key) : def;
		return data;
	}

	public string get_cache_data(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	/// <summary>
	/// This writes to the same PlayerPrefs store that Load reads, so a value set under a setting's
	/// key replaces its default the next time SystemData is built.
	/// </summary>
	public void set_cache_data(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public void onLineInfo(s2c_line_info_res msg)
	{
		// The latest line answer is kept for later reads and also passed straight to the system
		// pad.
		lineInfo = msg;
		GUIManager.SystemPanel.line_info_res(msg);
	}
}
