/*
 * Shows a boss damage ranking panel that asks for rank data, polls every three seconds while
 * expanded, and shows the top ten entries with their rewards. InitBossHurtRank must run first,
 * because it stores the boss id, level flag and reward config that every request and the reward
 * lookup use. InitContent takes the reply and fills the rank, name and damage labels and the item
 * slots.
 */
using UnityEngine;
using Cross;
using System.Collections.Generic;

public class BossHurtRank : MonoBehaviour 
{
	public  UILabel  			Tips;
	public  UILabel  			CurrentRank;
	public  UILabel				CurrentRankValue;
	public  GuiBagItem[]		items;
	//BossHurtRank  Rank and Name and Damage  info
	public  UILabel				Ranks;
	public 	UILabel				Names;
	public 	UILabel				Damages;

	public 	GameObject			bg;
	public 	GameObject			Show;
	public 	GameObject			Hide;

	public 	bool				isShow = false;
	private float				CurrentTime;
	private uint				bossId;
	private bool				bsLvl;
	//BossAwdConfig
	private Variant				BossAwd;

	private	bool 				autoRefresh; 
	/// <summary>
	/// Colour tags by rank index. Rank 1 gets the first tag, ranks 2 and 3 the second, ranks 4 and
	/// 5 the third, and ranks 6 to 10 the last.
	/// </summary>
	private string[]            nameColors = new string[]{"[fff004]","[fe9b00]","[fe9b00]","[44e3f6]","[44e3f6]","[dff6ff]","[dff6ff]","[dff6ff]","[dff6ff]","[dff6ff]",};
	// Use this for initialization
	void Start () 
	{
		Tips.text = SystemManager.database.GetLanguagePark ("bossdamage", "1");
		CloseBossHurtRank ();
	}

	public void InitBossHurtRank(Variant awd,uint bossid,bool bslvl)  //call on Init 
	{
		// Ignored while the panel is already shown, so the first call's boss and reward data stay
		// in force until CloseBossHurtRank clears isShow.
		if (isShow) 
		{
			return;
		}
		bossId = bossid;
		bsLvl = bslvl;
		BossAwd = awd;
		isShow = true;
		Hide.SetActive (false);
		Show.SetActive (true);
		bg.transform.localScale = Vector3.zero;
		GameDataManager.playerFunData.askBossHurt (bossId, bsLvl);
	}

	public void CloseBossHurtRank()	//关闭伤害排行界面
	{
		isShow = false;
		Hide.SetActive (false);
		Show.SetActive (false);
		bg.transform.localScale = Vector3.zero;
	}

	public void ShowBossHurtRank(GameObject Btn)	//点击显示Show的按钮
	{
		// The Show button expands the panel and starts the three-second polling from now. Any
		// other button collapses it and stops polling.
		if (Btn.name == "Show") 
		{
			GameDataManager.playerFunData.askBossHurt (bossId, bsLvl);
			TweenScale.Begin (bg, 0.3f, Vector3.one);
			Show.SetActive (false);
			Hide.SetActive (true);
			autoRefresh = true;
			CurrentTime = Time.time;
		}
		else
		{
			bg.transform.localScale = Vector3.one;
			TweenScale.Begin (bg, 0.3f, Vector3.zero);
			Show.SetActive (true);
			Hide.SetActive (false);
			autoRefresh = false;
		}

	
	}

	void Update()
	{
		if (autoRefresh) 
		{
			if(Time.time-CurrentTime>=3f)
			{
				CurrentTime = Time.time;
				GameDataManager.playerFunData.askBossHurt (bossId, bsLvl);
			}
		}
	}

	public void InitContent(NetSocket.Request.s2c_ply_msg res)
	{
		if ((bool)res.result) 
		{
			List<msg_ply_fun_list> list = res.ply_fun_list;
			list.Sort(delegate(msg_ply_fun_list small,msg_ply_fun_list big)
			{
				// Compares big against small, so the list sorts by damage from highest to lowest.
				return big.dmg.CompareTo(small.dmg);
			});

			int count = res.ply_fun_list.Count;
			// Caps the list at ten rows, the length of nameColors.
			count = count <= 10 ? count : 10;

			string personName = string.Empty;
			string Damages = string.Empty;
			this.Ranks.text = string.Empty;
			string currentRank = SystemManager.database.GetLanguagePark ("rank_panel", "noRank");

			for(int i = 0; i<items.Length;i++)
			{
				items [i].gameObject.SetActive (false);
			}

			for(int i =0;i<count;i++)
			{
				this.Ranks.text = this.Ranks.text + (i+1).ToString() + '\n';
				personName = personName + (this.nameColors[i]+list[i].name+ "[-]" + '\n');
				// Divides damage by 10000 before adding the w suffix, so 250000 shows as 25w.
				Damages = Damages + (list[i].dmg/10000).ToString() + "w \n";
				if(list[i].name.Equals(PlayerManager.characterInfo.name))
                {
					currentRank = (i + 1).ToString();
                }

				if(BossAwd!=null)
				{
				for(int j=0;j<BossAwd["awd"].Count;j++)
				{
						Variant BossAwd_struct = BossAwd ["awd"] [j];
						// A reward entry applies when the 1-based rank falls inside its inclusive
						// min-max range. If several entries match, the last one's first item is
						// shown.
						if(i + 1 >= (int)BossAwd_struct["min"] && i + 1 <= (int)BossAwd_struct["max"])
						{
							items[i].gameObject.SetActive(true);
							items[i].SetValue((int)BossAwd_struct["itm"]._arr[0]["id"]);
							items[i].SetItemNum((int)BossAwd_struct["itm"]._arr[0]["cnt"],0);
						}
				}
				}
			}
			Names.text = personName;
			this.Damages.text = Damages;
            CurrentRank.text = "[C7BA9C]"+SystemManager.database.GetLanguagePark("ui_text", "mdlg_upgrade_3")+":[-]";
			CurrentRankValue.text = currentRank;
		}
	}



}
