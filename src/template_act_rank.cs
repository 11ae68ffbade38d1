/*
 * Renders one slot of a ranking list whose look depends on its own GameObject name: rank1 to
 * rank5, or any other name. Clean and CleanClanWar reset the slot to a placeholder, and
 * UpdateData, UpdataInfo and UpdateDataHead fill in a player's name and head. The placeholder
 * title comes from one of three sprite sets, chosen by setRank or by the local player's camp. Each
 * title is an animated atlas loaded by GetTitleAtlas, a coroutine started on
 * GUIManager.ActivityHallPanel rather than on this component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Cross;

public class template_act_rank : MonoBehaviour {
	public UISprite 	head;
	public UISprite 	rank;
	public UISprite 	appellationName;
	public UISprite 	appellation;
	public UILabel 		name;
	public UISprite 	bg;

	msg_clanter_show_ply _data;

	template_act_rank instance;

	string CurrentLoadTitleName = string.Empty;

    /// <summary>
    /// Camp 1 uses the SetRankCamp1 set and any other camp value uses SetRankCamp2. This is skipped
    /// when appellation is unassigned, because GetTitleAtlas writes to it.
    /// </summary>
    public void CleanClanWar()
    {
        head.spriteName = string.Empty;
        if (appellation != null)
        {
            if (PlayerManager.characterInfo.camp == 1)
            {
                SetRankCamp1();
            }
            else
            {
                SetRankCamp2();
            }
        }
        this.name.text = SystemManager.database.GetLanguagePark("newpanel", "wait");

    }

	/// <summary>
	/// Same reset as CleanClanWar, but always with the setRank set, whatever the camp.
	/// </summary>
	public void Clean()
	{
        head.spriteName = string.Empty;
		if(appellation != null ){
			setRank ();
		}
        this.name.text = SystemManager.database.GetLanguagePark("newpanel", "wait");

	}

    /// <summary>
    /// 排名
    /// </summary>
    public void SetRankCamp1()
    {
        // rank1 to rank3 show their place sprite and coloured head. Every other name hides the
        // rank sprite and uses the normal head, and rank5 shares its title with any unlisted name.
        if (gameObject.name == "rank1")
        {
            rank.spriteName = "第一名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-金色";
            appellationName.spriteName = "zpmz";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpmz_Atlas", this.appellation));
        }
        else if (gameObject.name == "rank2")
        {
            rank.spriteName = "第二名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-绿色";
            appellationName.spriteName = "zpfmz";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpfmz_Atlas", this.appellation));
        }
        else if (gameObject.name == "rank3")
        {
            rank.spriteName = "第三名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-橙色";
            appellationName.spriteName = "zphf";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zphf_Atlas", this.appellation));
        }
        else
        {
            head.spriteName = "虚位以待-普通";
            bg.spriteName = "亮底";
            this.rank.gameObject.SetActive(false);

            if (gameObject.name == "rank4")
            {
                appellationName.spriteName = "zphf";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zphf_Atlas", this.appellation));
            }
            else if (gameObject.name == "rank5")
            {
                appellationName.spriteName = "zpzl";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpzl_Atlas", this.appellation));
            }
            else
            {
                appellationName.spriteName = "zpzl";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpzl_Atlas", this.appellation));
            }
        }
        // Resizes the title-name sprite to match the newly chosen sprite.
        this.appellationName.MakePixelPerfect();
    }

    public void SetRankCamp2()
    {
        // Same layout as SetRankCamp1, with the second camp's title set.
        if (gameObject.name == "rank1")
        {
            rank.spriteName = "第一名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-金色";
            appellationName.spriteName = "xpmz";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpmz_Atlas", this.appellation));
        }
        else if (gameObject.name == "rank2")
        {
            rank.spriteName = "第二名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-绿色";
            appellationName.spriteName = "xpfmz";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpfmz_Atlas", this.appellation));
        }
        else if (gameObject.name == "rank3")
        {
            rank.spriteName = "第三名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-橙色";
            appellationName.spriteName = "xphf";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xphf_Atlas", this.appellation));
        }
        else
        {
            head.spriteName = "虚位以待-普通";
            bg.spriteName = "亮底";
            this.rank.gameObject.SetActive(false);

            if (gameObject.name == "rank4")
            {
                appellationName.spriteName = "xphf";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xphf_Atlas", this.appellation));
            }
            else if (gameObject.name == "rank5")
            {
                appellationName.spriteName = "xpzl";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpzl_Atlas", this.appellation));
            }
            else
            {
                appellationName.spriteName = "xpzl";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpzl_Atlas", this.appellation));
            }
        }
        this.appellationName.MakePixelPerfect();
    }

    public void setRank()
    {
        // Same layout as SetRankCamp1, with a third title set that does not depend on camp.
        if (gameObject.name == "rank1")
        {
            rank.spriteName = "第一名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-金色";
            appellationName.spriteName = "zlhd";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zlhd_Atlas", this.appellation));
        }
        else if (gameObject.name == "rank2")
        {
            rank.spriteName = "第二名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-绿色";
            appellationName.spriteName = "zgys";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zgys_Atlas", this.appellation));
        }
        else if (gameObject.name == "rank3")
        {
            rank.spriteName = "第三名";
            bg.spriteName = "亮底";
            head.spriteName = "虚位以待-橙色";
            appellationName.spriteName = "hwjj";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("hwjj_Atlas", this.appellation));
        }
        else
        {
            head.spriteName = "虚位以待-普通";
            bg.spriteName = "亮底";
            this.rank.gameObject.SetActive(false);

            if (gameObject.name == "rank4")
            {
                appellationName.spriteName = "hwjj";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("hwjj_Atlas", this.appellation));
            }
            else if (gameObject.name == "rank5")
            {
                appellationName.spriteName = "wwxw";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("wwxw_Atlas", this.appellation));
            }
            else
            {
                appellationName.spriteName = "wwxw";
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("wwxw_Atlas", this.appellation));
            }
        }
        this.appellationName.MakePixelPerfect();
    }

	public void UpdateData(msg_clanter_show_ply data)
	{
		// The whole message is kept, but only its name is shown here.
		_data = data;
		name.text = data.name;
	}
	
	public void UpdateDataHead(uint cid,NetSocket.Request.s2c_query_ply_info_res data)
	{
		// The camp part comes from the local player, not the queried one. Example: carr 2, sex 1
		// and local camp 1 give "head_2_1_1".
		head.spriteName = "head_" + data.carr + "_" + data.sex + "_" + PlayerManager.characterInfo.camp;
	}
	
	public void UpdataInfo(uint cid,NetSocket.Request.s2c_query_ply_info_res data) 
	{
		name.text = data.name;
		head.spriteName = "head_" + data.carr + "_" + data.sex + "_" + PlayerManager.characterInfo.camp;
	}

    /// <summary>
    /// Unloads the sprite's current atlas by its lowercased name, then waits for the new one to
    /// load. It assigns the result, which is null when the load failed, sets sprite "00" and plays
    /// the frames at 12 per second. When LuaPanelManager.Instance is null, the sprite is left
    /// without an atlas.
    /// </summary>
    private IEnumerator GetTitleAtlas(string titleAtlasName, UISprite item)
    {
        UIAtlas temp = null;
        if(item.atlas != null)
        {
            LuaHelper.UnloadObject(item.atlas.name.ToLower(), false);
            item.atlas = null;
        }
        CurrentLoadTitleName = titleAtlasName;

        if (LuaPanelManager.Instance != null)
        {
            // Yielding on the load coroutine means the callback has set temp before it is assigned
            // below.
            yield return LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(titleAtlasName.ToLower(), obj =>
            {
                if (obj == null)
                {
                    Debug.LogError("Download title name failed  !!!  ===  " + titleAtlasName.ToLower());
                }
                temp = obj;
            }));
            item.atlas = temp;
            item.spriteName = "00";
            // Reuses an existing UISpriteAnimation or adds one. RebuildSpriteList picks up the new
            // atlas's frames before ResetToBeginning and Play.
            var usa = item.gameObject.GetComponent<UISpriteAnimation>();
            if (usa == null)
            {
                usa = item.gameObject.AddComponent<UISpriteAnimation>();
            }

            usa.enabled = true;
            usa.framesPerSecond = 12;
            usa.RebuildSpriteList();
            usa.ResetToBeginning();
            usa.Play();


        }
    }
}
