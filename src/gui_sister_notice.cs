	/// <summary>
	/// Plain data holders: notice label, description, action and type text, plus nested item count,
	/// equip info, config and takeoff equip.
	/// </summary>
	public class SisterNoticeData
	{
		public string label;
		public string desc;
		public string actiontp;
		public string type;
		public SisterNoticeItemData data = new SisterNoticeItemData();	
	}
	public class SisterNoticeItemData
	{
		public int cnt = 0;
		public EquipInfo data = new EquipInfo();
		public Cross.Variant itemConf = new Cross.Variant();
		public EquipInfo takeoff = new EquipInfo();
	}
