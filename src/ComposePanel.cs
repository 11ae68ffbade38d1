/*
 * Runs the crafting panel. It builds a two-level list of groups and recipes for the chosen
 * category from `_composeConf`. For the selected recipe it shows the product, up to five material
 * slots, the gold cost and the success rate. It then sends a merge request with the chosen
 * equipment ids and the item stacks to draw from. The configuration must be loaded through
 * `InitData` or `CheckRedPoint` before `ShowPad`, `InitPanelByName` or the sign methods index into
 * `_composeConf`. `currentPage`, `currentRecipe` and the `gbisNeedMateria` slots are shared state:
 * each rebuild of the centre panel rewrites the slots, and `OnClickComp`, `CheckEffect` and
 * `doCompMul` read them back. Red-dot signs are computed per recipe from bag contents, rolled up
 * to groups and categories, and then copied onto the live rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cross;
using NetSocket.Request;
using LuaInterface;

public class ComposePanel : PadBase
{
	public UITexture MainBg;
	/// <summary>
	/// Category tabs. Tab i is gated by open-system page i + 1 in `CheckToggleShow`, and each tab's
	/// GameObject name is matched against `currentPage`, so the names must equal the strings tested
	/// in `InitPanelByName`.
	/// </summary>
	public GameObject[] TogglesObj;

	public UIGrid ToggleGrid;
	public UITexture LeftTripod;

	public Transform tfListFather;
	public GameObject goComps;
	public GameObject goGoods;

	public GuiBagItem gbiProduceItem;
	public UILabel labProduceItemname;

	public UILabel labListType;

	public Transform tfNeedMaterials;
	/// <summary>
	/// Five material slots. Slot i pairs with child i of `tfNeedMaterials`, whose children 1 to 4
	/// are overlays: child 1 is the empty-slot marker, and children 2, 3 and 4 follow the "fun",
	/// "isBuy" and "fastget" keys of `composeMaterialConf`.
	/// </summary>
	public GuiBagItem[] gbisNeedMateria = new GuiBagItem[5];

	public UILabel labCostCionNum;
	public UILabel labRate;
	public UILabel labDesc;

	public GameObject goAddRate;
	public GameObject goCompMul;
	public UILabel labAddRateDesc;
	public UILabel labCompNum;
	public UIToggle utAddRate;
	/// <summary>
	/// Per-material settings keyed by the material tpid as a string, read once in `Awake` and
	/// consulted when the slots are filled.
	/// </summary>
	Cross.Variant composeMaterialConf;

	public Transform tfSelectTtems;
	public GameObject goDialogPanel;
	/// <summary>
	/// Created on the first `ShowSelectItems` call and reused afterwards; each opening clears every
	/// entry before refilling.
	/// </summary>
	private GuiBagItem[] gbisSelectItems;
	public UILabel labSelectItemsName;

	public UIScrollView usvRightPanel;

	public GameObject PutOnLabel;

	public Transform tfLeftOption;

	public TitleShow _titleShow;

	public GameObject buttonCompose;

	/// <summary>
	/// Recipe id shown in the centre panel; 0 means none, and several handlers return early on it.
	/// It is only updated at the end of `InitCompCenterPanelByRecipe`, so earlier code there can
	/// still compare against the previous recipe.
	/// </summary>
	uint currentRecipe;
	/// <summary>
	/// GameObject name of the active category tab, turned into a `ComposeType` index by
	/// `InitPanelByName` and `GetGroupIndexByName`.
	/// </summary>
	string currentPage = "BtnStone";
	private int ShowCount;

	public GameObject Effect;

	private int CheckNumb;

	/// <summary>
	/// One entry per category, indexed by `ComposeType` values; each has items (groups) holding
	/// info (recipes) plus the `showSign` flags used for red dots. It stays null until
	/// `getComposeConf` gets a configuration.
	/// </summary>
	public List<compose_conf> _composeConf;

	/// <summary>
	/// Selectable-equipment slots derived from the current recipe's "n_match_1" entries; a new list
	/// is made on every centre-panel rebuild.
	/// </summary>
	private List<info_itemchk> matchItem = new List<info_itemchk>();

	/// <summary>
	/// Reverse index from a material tpid to the category, group and recipe positions of each
	/// recipe that uses it, built by `FillItemAndRecipeInfo` and read by `InitPartSign`.
	/// </summary>
	public Dictionary<uint, List<RecipePos>> ItemAndRecipe = new Dictionary<uint, List<RecipePos>>();

	void Awake()
	{
		// Read once here; `OnClickFun` and `OnClickFastGet` fetch their own copy instead.
		composeMaterialConf = LoadConfigManager.clientGeneralConfig.GetComposeMaterialConf();

		goAddRate.SetActive(false);
		utAddRate.value = false;

		gbiProduceItem.SetValue();
		UpdateOptionSign();

		// Starts every material slot empty with all four overlays hidden, the same reset that each
		// recipe change performs.
		for (int i = 0; i < gbisNeedMateria.Length; i++)
		{
			gbisNeedMateria[i].SetValue();
			tfNeedMaterials.GetChild(i).GetChild(1).gameObject.SetActive(false);
			tfNeedMaterials.GetChild(i).GetChild(2).gameObject.SetActive(false);
			tfNeedMaterials.GetChild(i).GetChild(3).gameObject.SetActive(false);
			tfNeedMaterials.GetChild(i).GetChild(4).gameObject.SetActive(false);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Both textures load through callbacks and are applied only when non-null; `OnDisable`
		// unloads them under the same keys.
		LuaHelper.LoadTexture("tripod", delegate(Texture2D tex )
		{
			if (tex != null)
			{
				LeftTripod.mainTexture = tex;
			}
		});

		LuaHelper.LoadTexture("uibg4", delegate(Texture2D tex )
		{
			if (tex != null)
			{
				MainBg.mainTexture = tex;
			}
		});
		CheckToggleShow();
	}

	/// <summary>
	/// Shows a tab only when the player's level reaches the OpenLevel of compose page i + 1. The
	/// tab at index 6 is also hidden while the server has run fewer than 8 days, so `TogglesObj`
	/// needs at least seven entries. The grid is enabled last so it lays out the tabs left visible.
	/// </summary>
	private void CheckToggleShow()
	{
		OpenSystemPageData data = SystemManager.database.getOpenSystemPageDataById((int)SystemButtonKey.SBK_COMPOSE, 1);
		for (int i = 0; i < TogglesObj.Length; i++)
		{
			data = SystemManager.database.getOpenSystemPageDataById((int)SystemButtonKey.SBK_COMPOSE, i + 1);
			if (PlayerManager.characterInfo.level < data.OpenLevel)
			{
				TogglesObj[i].SetActive(false);
			}
			else
			{
				TogglesObj[i].SetActive(true);
			}
		}
		int serDay = SystemManager.database.GetServerDays();
		if (serDay < 8)
		{
			TogglesObj[6].SetActive(false);
		}
		ToggleGrid.enabled = true;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		LuaHelper.UnloadObject("tripod", false);
		LuaHelper.UnloadObject("uibg4", false);
	}

	/// <summary>
	/// `FillItemAndRecipeInfo` and `InitAllSign` both walk `_composeConf`, so `getComposeConf` has
	/// to run first. `ItemAndRecipe` is appended to without being cleared, so each call adds
	/// entries again.
	/// </summary>
	public void InitData()
	{
		getComposeConf();  
		FillItemAndRecipeInfo();
		InitAllSign();
	}

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);

		// On show, the list for `currentPage` is rebuilt, the matching tab is switched on, and the
		// red dots are refreshed.
		if (isShow)
		{
			if (currentPage != string.Empty)
			{
				InitPanelByName(currentPage);

				// `InitPanelByName` has just auto-selected the page's first recipe, which sets
				// `currentRecipe`, so this refreshes that recipe's panel and asks the table to
				// reposition after a `DelayAction` of 3.
				if (currentRecipe != 0)
				{
					InitCompCenterPanelByRecipe(currentRecipe);

					DelayAction(3, delegate() {
						tfListFather.GetComponent<UITable>().repositionNow = true;
					});
				}
			}

			ChangeToggle();
			UpdatePanelSign();
		}
	}

    /// <summary>
    /// Only records the page; nothing is rebuilt until the next `ShowPad(true)`.
    /// </summary>
    public void SetCurToggle(string type)
    {
        currentPage = type;
    }
	/// <summary>
	/// Turns on the tab whose name equals `currentPage`. Tabs with other names are left as they
	/// are, so the group logic switches them off.
	/// </summary>
	public void ChangeToggle()
	{
		for (int i = 0; i < TogglesObj.Length; i++)
		{
			UIToggle toggle = TogglesObj[i].GetComponent<UIToggle>();
			if (toggle.name == currentPage)
			{
				toggle.Set(true);
			}
		}
	}

	/// <summary>
	/// NGUI toggle callback, acting only for toggles of the composeSub group. Switching one on
	/// rebuilds the list only when the page really changes, hides the tab's own sprite and scrolls
	/// the right panel back to the top. Switching a tab off shows its sprite again.
	/// </summary>
	public void SwitchToggle()
	{
		if (UIToggle.current.value && UIToggle.current.group == (int)WindowType.composeSub)
		{
			if (currentPage != UIToggle.current.name)
			{
				currentPage = UIToggle.current.name;
				InitPanelByName(currentPage);
			}

			UIToggle.current.GetComponent<UISprite>().enabled = false;
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
			usvRightPanel.SetDragAmount(0, 0, false);
		}
		else
		{
			UIToggle.current.GetComponent<UISprite>().enabled = true;
		}
	}

	/// <summary>
	/// Maps a tab name to a `ComposeType` index and a title. An unknown name keeps the Stone index
	/// with an empty title. The compose button is re-enabled on every call, so only the page or
	/// recipe rules below can disable it.
	/// </summary>
	void InitPanelByName(string name)
	{
		int index = (int)ComposeType.Stone;
		string strTitle = string.Empty;
		buttonCompose.GetComponent<BoxCollider>().enabled = true;
		buttonCompose.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
		if (name == "BtnStone")
		{
			index = (int)ComposeType.Stone;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose1");
		}
		else if (name == "BtnMount")
		{
			index = (int)ComposeType.Mount;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose2");
		}
		else if (name == "BtnArmor")
		{
			index = (int)ComposeType.Armor;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose3");
		}
		else if (name == "BtnInnerArmor")
		{
			index = (int)ComposeType.InnerArmor;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose4");
		}
		else if (name == "BtnEquipmentUp")
		{
			index = (int)ComposeType.Stength;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose5");
		}
		else if (name == "BtnOther")
		{
			index = (int)ComposeType.Identify;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose6");
		}
		else if (name == "BtnHiddenWeapon")
		{
			index = (int)ComposeType.Weapon;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose7");
		}
		else if (name == "BtnEquWuxun")
		{
			index = (int)ComposeType.BuffEquipment;
			strTitle = SystemManager.database.GetLanguagePark("lan_panel","compose8");
			// For example, noblv 9 gives 9 / 5 + 1 = 2, which is below 3 and disables the button;
			// noblv 10 gives 3 and leaves it enabled.
			var vipLv = (int)PlayerManager.characterInfo.noblv/5 + 1;
			if(vipLv < 3)
			{
				buttonCompose.GetComponent<BoxCollider>().enabled = false;
				buttonCompose.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			}
		}
		
		labListType.text = strTitle;

		// Unity defers `Destroy` to the end of the frame, so `childCount` and the indexes stay
		// stable during this loop. The old rows are gone by the time the delayed actions below run
		// `GetChild(0)`.
		for (int i = 0; i < tfListFather.childCount; i++)
		{
			GameObject go = tfListFather.GetChild(i).gameObject;
			GameObject.Destroy(go);
		}


		// One group row per item. Rows are stacked 52 units apart from -27.2, so group 2 sits at
		// -131.2. Groups from index 5 get `UICenterOnClick` on their title.
		for (int i = 0; i < _composeConf[index].items.Count; i++)
		{
			GameObject goFirstGroup = GameObject.Instantiate(goComps) as GameObject;
			if(i >= 5)
			{
				goFirstGroup.transform.FindChild("Title").gameObject.AddComponent<UICenterOnClick>();
			}
			goFirstGroup.transform.parent = tfListFather;
			goFirstGroup.transform.localPosition = new Vector3(0,-i * 52 - 27.2f,0);
			goFirstGroup.transform.localScale = Vector3.one;
			// Both title variants, the expanded and the collapsed one swapped in
			// `OnTweenFinished`, get the same localized name.
			goFirstGroup.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("composeItemName", _composeConf[index].items[i].name);
			goFirstGroup.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("composeItemName", _composeConf[index].items[i].name);
			goFirstGroup.transform.GetChild(2).gameObject.SetActive(_composeConf[index].items[i].showSign);

			// The group index stored as the name is parsed back by `OnTweenFinished`.
			goFirstGroup.name = i.ToString();

			goFirstGroup.SetActive(true);

			// One row per recipe under child 1 / child 0 of the group, spaced 53 units from -5.
			// Each row is named with its recipe id, which `OnClickComposeItem` converts back.
			for (int j = 0; j < _composeConf[index].items[i].info.Count; j++)
			{
				GameObject goSecondGroup = GameObject.Instantiate(goGoods) as GameObject;
				goSecondGroup.transform.parent = goFirstGroup.transform.GetChild(1).GetChild(0);
				goSecondGroup.transform.localPosition = new Vector3(0, -j * 53 - 5,0);
				goSecondGroup.transform.localScale = Vector3.one;
				goSecondGroup.transform.GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("composeItemName", _composeConf[index].items[i].info[j].name);
				goSecondGroup.name = _composeConf[index].items[i].info[j].recipe.ToString();
				goSecondGroup.transform.GetChild(2).gameObject.SetActive(_composeConf[index].items[i].info[j].showSign);

				goSecondGroup.SetActive(true);
				// Hidden for every row, then shown again only by the Armor, InnerArmor and Weapon
				// branches.
				PutOnLabel.SetActive(false);

				// Selects the first recipe of the first group automatically, which also sets
				// `currentRecipe`.
				if (i == 0 && j == 0)
				{
					OnClickComposeItem(goSecondGroup);
				}

				// The Mount check uses the group's first attchk. When its name is "level" and its
				// min is above the player's level, both the row and its group are hidden.
				if (index == (int)ComposeType.Mount)
				{
					if (_composeConf[index].items[i].attchk[0]["name"]._str == "level" && _composeConf[index].items[i].attchk[0]["min"]._int > PlayerManager.characterInfo.level)
					{
						goSecondGroup.SetActive(false);
						goFirstGroup.SetActive(false);
					}
					else
					{
						goSecondGroup.SetActive(true);
						goFirstGroup.SetActive(true);
					}

				}
				else if(index == (int)ComposeType.Stone)
				{
					if(j > 3)
					{
						uint recipe = _composeConf[index].items[i].info[j].recipe;
						Cross.Variant itemData = getComposeItemData(recipe);
						if(itemData.ContainsKey("cost_itm"))
						{
							for(int mm = 0;mm < itemData["cost_itm"].Count;mm ++)
							{
								if(PlayerManager.bagPacks.GetItemCount((int)(itemData["cost_itm"][mm]["itmid"]._int)) >= (int)(itemData["cost_itm"][mm]["cnt"]._int))
								{
									goSecondGroup.SetActive(true);
									break;
								}
								goSecondGroup.SetActive(false);
							}
						}
					}
					goSecondGroup.transform.parent.GetComponent<UITable>().enabled = true;
				}
				else if (index == (int)ComposeType.Armor)
				{
					PutOnLabel.SetActive(true);

					bool isCuirass = false;
					var e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
					while (e.MoveNext())
					{
						var currEquip = e.Current;
						if (currEquip.Value.GetBaseItemTempValue("pos")._int == (int)PosType.PT_CUIRASSCD)
						{
							isCuirass = true;
						}
					}
					e.Dispose();
					
					if (!isCuirass)
					{
						if (j > 0)
						{
							goSecondGroup.SetActive (false);
						}
					}
					else
					{
						// The "zhanjia" common config is a comma-separated list of tpids. The last
						// tpid from `EquipmentPackIndexs` found in that list wins, because the
						// break only leaves the inner loop.
						string commStrCui = LoadConfigManager.clientGeneralConfig.GetCommonConf("zhanjia")._str;
						string[] commStrArrCui = commStrCui.Split(',');

						e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
						string tempStrCui = string.Empty;
						while (e.MoveNext())
						{
							var currEquip = e.Current;
							string tpidStrCui = currEquip.Value.info.tpid.ToString();

							for (int t = 0; t < commStrArrCui.Length; t++)
							{
								if (tpidStrCui == commStrArrCui[t])
								{
									tempStrCui = tpidStrCui;
									break;
								}
							}
						}
						e.Dispose();
						if (!string.IsNullOrEmpty(tempStrCui))
						{
							string numStrCui = tempStrCui;
							// Keeps only the last character of the tpid as the cap. For example, a
							// tpid ending in 3 shows rows 0 to 3 and hides rows from 4 on. If no
							// listed tpid is found, the rows keep their visibility.
							int numCui = Convert.ToInt32(numStrCui.Remove(0, numStrCui.Length - 1));
							
							if (i >= 0)
							{
								if (j > numCui)
								{
									goSecondGroup.SetActive(false);
								}
								else
								{
									goSecondGroup.SetActive(true);
								}
							}
						}

					}

				}else if(index == (int)ComposeType.InnerArmor)
				{
					PutOnLabel.SetActive(true);

					bool isPeace = false;
					var e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
					while (e.MoveNext())
					{
						var currEquip = e.Current;
						if (currEquip.Value.GetBaseItemTempValue("pos")._int == (int)PosType.PT_PEACECD)
						{
							isPeace = true;
						}
					}
					e.Dispose();
					
					if (!isPeace)
					{
						if (j > 0)
						{
							goSecondGroup.SetActive (false);
						}
					}
					else
					{
						string commStrPeace = LoadConfigManager.clientGeneralConfig.GetCommonConf("neijia")._str;
						string[] commStrArrPeace = commStrPeace.Split(',');
						
						e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
						string tempStrPeace = string.Empty;
						while (e.MoveNext())
						{
							var currEquip = e.Current;
							string tpidStrPeace = currEquip.Value.info.tpid.ToString();
							
							for (int t = 0; t < commStrArrPeace.Length; t++)
							{
								if (tpidStrPeace == commStrArrPeace[t])
								{
									tempStrPeace = tpidStrPeace;
									break;
								}
							}
						}
						e.Dispose();
						if (!string.IsNullOrEmpty(tempStrPeace))
						{
							string numStrPeace = tempStrPeace;
							int numPeace = Convert.ToInt32(numStrPeace.Remove(0, numStrPeace.Length - 1));
							
							if (i >= 0)
							{
								if (j > numPeace)
								{
									goSecondGroup.SetActive(false);
								}
								else
								{
									goSecondGroup.SetActive(true);
								}
							}
						}
						
					}
				}
				else if (index == (int)ComposeType.Stength)
				{
					if (_composeConf != null)
					{
						uint level = PlayerManager.characterInfo.level;
						if ((string)_composeConf[index].items[i].attchk[0]["name"] == "carrlvl")
						{
							level = (uint)PlayerManager.characterInfo.carrlvl;
						}

						if (_composeConf[index].items[i].attchk[0]["min"]._uint > level)
						{
							goFirstGroup.SetActive(false);
						}
						else
						{
							goFirstGroup.SetActive(true);
						}
					}
				}
				else if (index == (int)ComposeType.Identify)
				{
					if (_composeConf != null)
					{
						if (_composeConf[index].items[i].attchk[0]["min"]._uint > PlayerManager.characterInfo.level)
						{
							goFirstGroup.SetActive(false);
						}
						else
						{
							goFirstGroup.SetActive(true);
						}
					}

					if (i == (int)IdentifyType.Shield)
					{
						if (PlayerManager.characterInfo.pro_shield != null)
						{
							int playerShieldLayerCount = (int)PlayerManager.characterInfo.pro_shield.line;
							if (playerShieldLayerCount >= 9)
							{
								if (j > (int)ShieldLayerType.Ten)
								{
									goSecondGroup.SetActive(false);
								}
							}
							else if (playerShieldLayerCount >= 7)
							{
								if (j > (int)ShieldLayerType.Nine)
								{
									goSecondGroup.SetActive(false);
								}
							}
							else if (playerShieldLayerCount >= 5)
							{
								if (j > (int)ShieldLayerType.Eight)
								{
									goSecondGroup.SetActive(false);
								}
							}
							else
							{
								if (j > (int)ShieldLayerType.Seven)
								{
									goSecondGroup.SetActive(false);
								}
							}
						}
					}
				}
				else if (index == (int)ComposeType.Weapon)
				{
					PutOnLabel.SetActive(true);
					
					bool isRanged = false;
					var e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
					while (e.MoveNext())
					{
						var currEquip = e.Current;
						if (currEquip.Value.GetBaseItemTempValue("pos")._int == (int)PosType.PT_RANGED)
						{
							isRanged = true;
						}
					}
					e.Dispose();
					
					if (!isRanged)
					{
						if (j > 1)
						{
							goSecondGroup.SetActive (false);
						}
					}
					else
					{
						string commStrRanged = LoadConfigManager.clientGeneralConfig.GetCommonConf("anqi")._str;
						string[] commStrArrRanged = commStrRanged.Split(',');
						
						e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
						string tempStrRanged = string.Empty;
						while (e.MoveNext())
						{
							var currEquip = e.Current;
							string tpidStrRanged = currEquip.Value.info.tpid.ToString();
							
							for (int t = 0; t < commStrArrRanged.Length; t++)
							{
								if (tpidStrRanged == commStrArrRanged[t])
								{
									tempStrRanged = tpidStrRanged;
									break;
								}
							}
						}
						e.Dispose();
						if (!string.IsNullOrEmpty(tempStrRanged))
						{
							string numStrRanged = tempStrRanged;
							int numRanged = Convert.ToInt32(numStrRanged.Remove(0, numStrRanged.Length - 1));
							
							if (i >= 0)
							{
								if (j > numRanged)
								{
									goSecondGroup.SetActive(false);
								}
								else
								{
									goSecondGroup.SetActive(true);
								}
							}
						}
						
					}
				}
	
			}

			
			tfListFather.GetComponent<UITable>().repositionNow = true;
		}

		// Expands the first group by playing its title tween after a `DelayAction` of 1, once the
		// old rows are destroyed and child 0 is the new first group.
		DelayAction(1, delegate(){

			tfListFather.GetChild(0).transform.FindChild("Title").gameObject.GetComponent<UIPlayTween>().Play(true);
		});
	}

	public void OnClickClose()
	{
		ShowPad(false);
	}

	/// <summary>
	/// Called when a group's open or close tween ends. A body (child 1) with a y scale above 0.5
	/// counts as expanded. The expanded group then shows its expanded title, selects and checks its
	/// first recipe, and collapses every other open group by reversing its title tween. Otherwise
	/// only the collapsed title is shown. The table is repositioned after a delay either way.
	/// </summary>
	public void OnTweenFinished(GameObject fa)
	{
		string numStr = fa.name;
		int num = Convert.ToInt32(numStr);
		if (fa.transform.GetChild(1).localScale.y > 0.5f)
		{
			fa.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
			fa.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			if(fa.transform.GetChild(1).GetChild(0).childCount > 0)
			{
				fa.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<UIToggle>().value = true;
				OnClickComposeItem(fa.transform.GetChild(1).GetChild(0).GetChild(0).gameObject);
			}
			for (int i = 0; i < tfListFather.childCount; i++)
			{
				if (i != num && tfListFather.GetChild(i).GetChild(1).gameObject.activeInHierarchy)
				{
					tfListFather.GetChild(i).GetChild(0).GetComponent<UIPlayTween>().Play(false);
					tfListFather.GetChild(i).GetChild(0).GetChild(0).gameObject.SetActive(false);
					tfListFather.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(true);
				}
			}
		}
		else
		{
			fa.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			fa.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
		}

		DelayAction(1, delegate(){
			tfListFather.GetComponent<UITable>().repositionNow = true;
		});
	}

	public void OnClickComposeItem(GameObject fa)
	{
		InitCompCenterPanelByRecipe(Convert.ToUInt32(fa.name));
	}

	/// <summary>
	/// Only plays the click sound; neither argument is read.
	/// </summary>
	public void OnComposeValueChange(UILabel lab, UIToggle ui)
	{
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
	}

	/// <summary>
	/// Rebuilds the centre panel for one recipe. It clears every slot, reads the recipe data, and
	/// fills the slots in this order: fixed equipment ("cfgchk"), then selectable equipment
	/// ("n_match_1"), then stackable items ("cost_itm"). One running index spans all three kinds,
	/// so together they must fit the five slots. It ends with `CheckEffect`.
	/// </summary>
	void InitCompCenterPanelByRecipe(uint recipe)
	{
        // The paid rate boost is cleared only when the recipe really changes, so refreshing the
        // same recipe keeps the player's choice.
        if (recipe != currentRecipe)
        {
            utAddRate.value = false;
        }

		goDialogPanel.SetActive(false);
		goAddRate.SetActive(false);
		gbiProduceItem.SetValue();
		for (int i = 0; i < gbisNeedMateria.Length; i++)
		{
			gbisNeedMateria[i].SetValue();
			tfNeedMaterials.GetChild(i).GetChild(1).gameObject.SetActive(false);
			tfNeedMaterials.GetChild(i).GetChild(2).gameObject.SetActive(false);
			tfNeedMaterials.GetChild(i).GetChild(3).gameObject.SetActive(false);
			tfNeedMaterials.GetChild(i).GetChild(4).gameObject.SetActive(false);
		}

		List<info_itemchk> nonEquipItem = new List<info_itemchk>();
		List<info_itemchk> ItmAndEqpList = new List<info_itemchk>();
		matchItem = new List<info_itemchk>();
		info_itemchk info_Item;

		int costEqpCount = 0;

		Cross.Variant composeItemData = getComposeItemData(recipe);

		labCostCionNum.text = _setPrice(composeItemData["gold"]._int32) + SystemManager.database.GetLanguagePark("lan_panel","compose9"); 
		if (utAddRate.value)
		{
			// The rate is shown as the configured integer / 10 with integer division. For example,
			// rate 850 plus a boost of 100 shows 95%, and rate 855 alone shows 85%.
			labRate.text = SystemManager.database.GetLanguagePark("lan_panel","compose10") + (composeItemData["rate_yb"][0]["rate"]._int32 + composeItemData["rate"]._int32) / 10 + "%";
		}
		else
		{
			labRate.text = SystemManager.database.GetLanguagePark("lan_panel","compose10") + composeItemData["rate"]._int32 / 10 + "%";
		}

		// The boost row appears only when the recipe defines rate_yb. It shows the first rate_yb
		// entry's cost_yb and the combined rate / 10.
		if (composeItemData.ContainsKey("rate_yb"))
		{
			goAddRate.SetActive(true);
			labAddRateDesc.text = SystemManager.database.GetLanguagePark("lan_panel","compose11").Printf(composeItemData["rate_yb"][0]["cost_yb"]._str,((composeItemData["rate_yb"][0]["rate"]._int32 + composeItemData["rate"]._int32) / 10).ToString());
		}

		compose_info comp_info = GetCompose_confByRecipe(recipe);
		if(comp_info != null)
		{
			labDesc.text = SystemManager.database.GetLanguagePark("compose", comp_info.desc);
			// "showDesc80" disables the button below vip level 5. "showDesc70" disables it below 3
			// and enables it otherwise. Other descs keep the state set by `InitPanelByName`.
			if (comp_info.desc == "showDesc80")
			{
				var vipLv = (int)PlayerManager.characterInfo.noblv/5 + 1;
				if(vipLv <5)
				{
					buttonCompose.GetComponent<BoxCollider>().enabled = false;
					buttonCompose.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
				}
			}else if(comp_info.desc == "showDesc70")
			{
				var vipLv = (int)PlayerManager.characterInfo.noblv/5 + 1;
				if(vipLv <3)
				{
					buttonCompose.GetComponent<BoxCollider>().enabled = false;
					buttonCompose.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
				}else
				{
					buttonCompose.GetComponent<BoxCollider>().enabled = true;
					buttonCompose.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
				}
			}
			if (string.IsNullOrEmpty(comp_info.desc))
			{
				PutOnLabel.SetActive(false);
			}
		}
		else
		{
			labDesc.text = string.Empty;
		}

		gbiProduceItem.SetValue((int)comp_info.itemid, BagItemType.NONE_BAG_TYPE);


		string color = UIUtility.GetItemColorbyQual((int)gbiProduceItem.bagItem.info.qual, false);
		labProduceItemname.text = UIUtility.GetItemColorbyQual((int)gbiProduceItem.bagItem.info.qual, false) + gbiProduceItem.bagItem.itemName + "[-]";

		// For each cost_eqp entry with "n_match_1", cnt slots are added. Slot n takes the tpid of
		// candidate n in match_chk, so cnt 3 uses candidates 0, 1 and 2. Each "cfgchk" value
		// becomes one fixed slot.
		if (composeItemData.ContainsKey("cost_eqp"))
		{
			for (int i = 0; i < composeItemData["cost_eqp"].Count; i ++)
			{
				costEqpCount = composeItemData["cost_eqp"][i]["cnt"]._int32;
				string desc = composeItemData["cost_eqp"][i]["desc"]._str;
				var _cost_eqp = composeItemData["cost_eqp"] as Cross.Variant;
				Cross.Variant cost_eqps = _cost_eqp._arr[i];
				if (composeItemData["cost_eqp"]._arr[i].ContainsKey("n_match_1"))
				{
					for (int n = 0; n < costEqpCount; n ++)
					{
						info_Item = new info_itemchk();
						info_Item.cnt = (uint)composeItemData["cost_eqp"]._arr[i]["cnt"];
						info_Item.tpid = (uint)composeItemData["cost_eqp"]._arr[i]["n_match_1"][0]["match_chk"][n]["cfgchk"][0]["val"];
						matchItem.Add(info_Item);
					}
				}

				if (composeItemData["cost_eqp"]._arr[i].ContainsKey("cfgchk"))
				{
					for (int n = 0; n < composeItemData["cost_eqp"]._arr[i]["cfgchk"].Count; n ++)
					{
						info_Item = new info_itemchk();
						info_Item.cnt = (uint)composeItemData["cost_eqp"]._arr[i]["cnt"];
						info_Item.tpid = (uint)composeItemData["cost_eqp"]._arr[i]["cfgchk"][n]["val"];
						nonEquipItem.Add(info_Item);
					}
				}
			}
		}

		if (composeItemData.ContainsKey("cost_itm"))
		{
			for (int i = 0; i < composeItemData["cost_itm"].Count; i++)
			{
				info_Item = new info_itemchk();
				info_Item.tpid = composeItemData["cost_itm"][i]["itmid"]._uint;
				info_Item.cnt = composeItemData["cost_itm"][i]["cnt"]._uint;
				ItmAndEqpList.Add(info_Item);
			}
		}
		bool isEqpEnough = true;
		int index = 0;
		// A fixed slot shows the template first. It is then replaced by the first
		// `EquipmentPackIndexs` item with that tpid and labelled "1/cnt", or left as the template
		// with "0/cnt".
		if (nonEquipItem.Count > 0)
		{
			for (int mm = 0; mm < nonEquipItem.Count; mm++)
			{
				gbisNeedMateria[index].SetValue((int)nonEquipItem[mm].tpid);
				bool isShowLab = false;
				var e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
				while (e.MoveNext())
				{
					var currEquip = e.Current;
					if (currEquip.Value.info.tpid == nonEquipItem[mm].tpid)
					{
						gbisNeedMateria[index].SetValue(currEquip.Value);
						isShowLab = true;
						break;
					}
				}
				e.Dispose();


				if (isShowLab)
				{
					gbisNeedMateria[index].ShowSpecialNum("1/" + nonEquipItem[mm].cnt);
				}
				else
				{
					gbisNeedMateria[index].ShowSpecialNum("0/" + nonEquipItem[mm].cnt);
				}
				index++;
			}
			isEqpEnough = false;
		}

		// A selectable slot starts as the required template. When the bag holds that tpid, the
		// first slot is filled with that bag item and made clickable. Later slots keep the
		// template with the icon hidden and the empty marker shown. When the tpid isn't held, the
		// slot is likewise hidden and clickable to open the selector.
		if (matchItem.Count > 0)
		{
			for (int mm = 0; mm < matchItem.Count; mm++)
			{
				gbisNeedMateria[index].SetValue();
				gbisNeedMateria[index].SetValue((int)matchItem[mm].tpid);
				int numm = PlayerManager.bagPacks.GetItemCount((int)matchItem[mm].tpid);
				BagItem Item1 = PlayerManager.bagPacks.GetItemDataBytpid(matchItem[mm].tpid);
				if (Item1 != null && numm > 0)
				{

					if (mm > 0)
					{
						int NumFlag = 0;
						for(int b = 0;b < mm;b ++)
						{
							if(matchItem[mm].tpid == matchItem[b].tpid)
							{
								NumFlag ++;
							}
							gbisNeedMateria[index].SetIconShow(false);
							tfNeedMaterials.GetChild(index).GetChild(1).gameObject.SetActive(true);
						}
					}
					else
					{
						gbisNeedMateria[index].SetValue(PlayerManager.bagPacks.GetItemDataBytpid(matchItem[mm].tpid));
						gbisNeedMateria[index].posType = PositionType.None;
						tfNeedMaterials.GetChild(index).GetChild(1).gameObject.SetActive(false);
						gbisNeedMateria[index].SetIconShow(true);
						isEqpEnough = false;
						gbisNeedMateria[index].ActionOnClick = OnClickAddEqp;
					}
				}
				else
				{
					gbisNeedMateria[index].SetIconShow(false);
					tfNeedMaterials.GetChild(index).GetChild(1).gameObject.SetActive(true);
					isEqpEnough = false;
					gbisNeedMateria[index].ActionOnClick = OnClickAddEqp;
				}
				index++;
			}
		}

		// Stackable slots show the held count against the required count.
		if (ItmAndEqpList.Count > 0)
		{
			for (int i = 0; i < ItmAndEqpList.Count; i++)
			{
				gbisNeedMateria[index].SetValue((int)ItmAndEqpList[i].tpid);
				gbisNeedMateria[index].SetItemNum(PlayerManager.bagPacks.GetItemCount((int)ItmAndEqpList[i].tpid), (int)ItmAndEqpList[i].cnt);
				index++;
			}
		}
		// Turns on the overlays for each filled slot whose tpid appears in `composeMaterialConf`.
		// "fun" and "fastget" show theirs when the key exists, while "isBuy" follows its boolean
		// value.
		for (int m = 0; m < gbisNeedMateria.Length; m++)
		{
			if (gbisNeedMateria[m].bagItem != null)
			{
				if(composeMaterialConf.ContainsKey(gbisNeedMateria[m].bagItem.info.tpid.ToString()))
				{
					if(composeMaterialConf[gbisNeedMateria[m].bagItem.info.tpid.ToString()].ContainsKey("fun"))
					{
						tfNeedMaterials.GetChild(m).GetChild(2).gameObject.SetActive(true);
					}

					if(composeMaterialConf[gbisNeedMateria[m].bagItem.info.tpid.ToString()].ContainsKey("isBuy"))
					{
						tfNeedMaterials.GetChild(m).GetChild(3).gameObject.SetActive(composeMaterialConf[gbisNeedMateria[m].bagItem.info.tpid.ToString()]["isBuy"]._bool);
					}

					if(composeMaterialConf[gbisNeedMateria[m].bagItem.info.tpid.ToString()].ContainsKey("fastget"))
					{
						tfNeedMaterials.GetChild(m).GetChild(4).gameObject.SetActive(true);
					}
				}
			}
		}


		// `currentRecipe` must be updated before `OnClickMax`, which reads it. A multi-craft
		// recipe starts its counter at the most the bag allows.
		if (currentRecipe != recipe)
		{
			goCompMul.SetActive(comp_info.multi);
			currentRecipe = recipe;

			if (comp_info.multi)
			{
				OnClickMax();
			}
		}

		CheckEffect();
	}

	/// <summary>
	/// Prices above 100000 are shown as a scaled number with a unit suffix. Example: 250000 gives
	/// "2.5" + suffix.
	/// </summary>
	string _setPrice(int price)
	{
		// The comparison is strict, so exactly 100000 is shown unscaled. The division is in float,
		// so 123456 becomes "1.23456".
		if (price > 100000)
		{
			return ((float)price / 100000).ToString() + SystemManager.database.GetLanguagePark("lan_panel","compose12");
		}
		else
		{
			return price.ToString();
		}
	}

	/// <summary>
	/// The cap is the smallest whole number of crafts over all cost_itm entries: held / cnt. For
	/// example, 25 held of 10 and 7 held of 3 both give 2. Without cost_itm entries the cap stays
	/// -1, and the counter is set to -1.
	/// </summary>
	public void OnClickAdd()
	{
		if (currentRecipe == 0)
		{
			return;
		}

		int maxNum = -1;
		Cross.Variant costItm = getComposeItemData(currentRecipe);
		if (costItm.ContainsKey("cost_itm"))
		{
			for (int i = 0; i < costItm["cost_itm"].Count; i ++)
			{
				if (maxNum == -1)
				{
					maxNum = PlayerManager.bagPacks.GetItemCount((int)costItm["cost_itm"][i]["itmid"]._uint) / costItm["cost_itm"][i]["cnt"]._int32;
				}
				else
				{
					if (maxNum > (PlayerManager.bagPacks.GetItemCount((int)costItm["cost_itm"][i]["itmid"]._uint) / costItm["cost_itm"][i]["cnt"]._int32))
					{
						maxNum = PlayerManager.bagPacks.GetItemCount((int)costItm["cost_itm"][i]["itmid"]._uint) / costItm["cost_itm"][i]["cnt"]._int32;
					}
				}
			}
		}
		int num = Convert.ToInt32(labCompNum.text);
		num ++;
		if (num > maxNum)
		{
			labCompNum.text = maxNum.ToString();
		}
		else
		{
			labCompNum.text = num.ToString();
		}

		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
	}

	/// <summary>
	/// Lowers the counter by one, but never below 0.
	/// </summary>
	public void OnClickReduce()
	{
		int num = Convert.ToInt32(labCompNum.text);
		num --;
		if (num >= 0)
		{
			labCompNum.text = num.ToString();
		}
		else
		{
			labCompNum.text = "0";
		}

		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
	}

	/// <summary>
	/// Sets the counter to the cap computed as in `OnClickAdd`.
	/// </summary>
	public void OnClickMax()
	{
		if (currentRecipe == 0)
		{
			return;
		}

		int maxNum = -1;
		Cross.Variant costItm = getComposeItemData(currentRecipe);
		if (costItm.ContainsKey("cost_itm"))
		{
			for (int i = 0; i < costItm["cost_itm"].Count; i ++)
			{
				if (maxNum == -1)
				{
					maxNum = PlayerManager.bagPacks.GetItemCount((int)costItm["cost_itm"][i]["itmid"]._uint) / costItm["cost_itm"][i]["cnt"]._int32;
				}
				else
				{
					if (maxNum > (PlayerManager.bagPacks.GetItemCount((int)costItm["cost_itm"][i]["itmid"]._uint) / costItm["cost_itm"][i]["cnt"]._int32))
					{
						maxNum = PlayerManager.bagPacks.GetItemCount((int)costItm["cost_itm"][i]["itmid"]._uint) / costItm["cost_itm"][i]["cnt"]._int32;
					}
				}
			}
		}

		labCompNum.text = maxNum.ToString();
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
	}

	/// <summary>
	/// Checks gold, then the boost's cost_yb when the boost is on, then every slot. A slot whose
	/// template is set but whose icon is hidden stops the craft with a tip. Equipment-type slot
	/// items are sent by instance id.
	/// </summary>
	public void OnClickComp()
	{
		//开始合成
		List<uint> cost_eqps = new List<uint>();
		List<msg_modcnts> cost_itms = new List<msg_modcnts>();

		int rate_yb_id = 0;

		var file = getComposeItemData(currentRecipe);

		// check
		if (PlayerManager.characterInfo.gold < file["gold"]._int32)
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel","compose13"), PopTipMsgType.SYSMSG_TYPE_RB1, (int)PosType.PT_BEGIN, false);
			return;
		}

		if (utAddRate.value && PlayerManager.characterInfo.yb < file["rate_yb"][0]["cost_yb"]._int32)
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel","compose14"), PopTipMsgType.SYSMSG_TYPE_RB1, (int)PosType.PT_BEGIN, false);
			return;
		}

		for (int i = 0; i < gbisNeedMateria.Length; i ++)
		{
			if (gbisNeedMateria[i].bagItem != null)
			{
				if (!(gbisNeedMateria[i].isShowIcon) && gbisNeedMateria[i].bagItem != null)
				{
					UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel","compose15"), PopTipMsgType.SYSMSG_TYPE_RB1, (int)PosType.PT_BEGIN, false);
					return;
				}
			
				if (gbisNeedMateria[i].bagItem.type == BagItemType.Equement)
				{
					cost_eqps.Add(gbisNeedMateria[i].bagItem.info.id);
				}
			}
		}
		Cross.Variant composeItemData = getComposeItemData(currentRecipe);
		if (composeItemData.ContainsKey("cost_itm"))
		{
			for (int i = 0; i < composeItemData["cost_itm"].Count; i++)
			{
				int tpid = (int)composeItemData["cost_itm"][i]["itmid"]._uint;
				int cnt = composeItemData["cost_itm"][i]["cnt"]._int32;

				if (PlayerManager.bagPacks.GetItemCount(tpid) < cnt)
				{
					UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel","compose16"), PopTipMsgType.SYSMSG_TYPE_RB1, (int)PosType.PT_BEGIN, false);
					return;
				}
				else
				{
					int numTemp = 0;

					// Splits each required count across bag stacks in enumeration order. For
					// example, needing 10 with stacks of 4 and 8 sends (first stack, 4) and then
					// (second stack, 6).
					var e = PlayerManager.bagPacks.BagItemPackIndexs.GetEnumerator();
					while (e.MoveNext())
					{
						var currEquip = e.Current;
						if (currEquip.Value.info.tpid == tpid)
						{
							// A stack that covers the remaining cnt - numTemp sends just that
							// remainder.
							if (currEquip.Value.info.cnt >= cnt - numTemp)
							{
								msg_modcnts itmInfo1 = new msg_modcnts();

								itmInfo1.id = currEquip.Value.info.id;
								itmInfo1.cnt = (uint)(cnt - numTemp);

								cost_itms.Add(itmInfo1);
								break;
							}
							else
							{
								msg_modcnts itmInfo1 = new msg_modcnts();
								itmInfo1.id = currEquip.Value.info.id;
								itmInfo1.cnt = currEquip.Value.info.cnt;

								numTemp += (int)currEquip.Value.info.cnt;

								cost_itms.Add(itmInfo1);
							}
						}
					}
					e.Dispose();
				}
			}
		}

		// Only the first rate_yb entry's id is sent, and only when the boost checkbox is on; 0
		// means no boost.
		if (utAddRate.value)
		{
			rate_yb_id = file["rate_yb"][0]["id"]._int32;
		}
		itm_merge(currentRecipe, cost_eqps, cost_itms, null, rate_yb_id);

		GameManager.audioManager.PlayAndCacheSoundWithName("jm_zzqh_1");
	}

	/// <summary>
	/// Runs the same gold, yb, slot and stack-count checks as `OnClickComp` without sending
	/// anything. It turns `Effect` on only when all of them pass, so it must be re-run whenever
	/// those inputs change.
	/// </summary>
	public void CheckEffect()
	{
		List<uint> cost_eqps = new List<uint>();
		List<msg_modcnts> cost_itms = new List<msg_modcnts>();
		
		int rate_yb_id = 0;
		
		var file = getComposeItemData(currentRecipe);
		
		// check
		if (PlayerManager.characterInfo.gold < file["gold"]._int32)
		{
			Effect.SetActive(false);
			return;
		}
		
		if (utAddRate.value && PlayerManager.characterInfo.yb < file["rate_yb"][0]["cost_yb"]._int32)
		{
			Effect.SetActive(false);
			return;
		}
		
		for (int i = 0; i < gbisNeedMateria.Length; i ++)
		{
			if (gbisNeedMateria[i].bagItem != null)
			{
				if (!(gbisNeedMateria[i].isShowIcon) && gbisNeedMateria[i].bagItem != null)
				{
					Effect.SetActive(false);
					return;
				}
				
				if (gbisNeedMateria[i].bagItem.type == BagItemType.Equement)
				{
					cost_eqps.Add(gbisNeedMateria[i].bagItem.info.id);
				}
			}
		}
		Cross.Variant composeItemData = getComposeItemData(currentRecipe);
		if (composeItemData.ContainsKey("cost_itm"))
		{
			for (int i = 0; i < composeItemData["cost_itm"].Count; i++)
			{
				int tpid = (int)composeItemData["cost_itm"][i]["itmid"]._uint;
				int cnt = composeItemData["cost_itm"][i]["cnt"]._int32;
				
				if (PlayerManager.bagPacks.GetItemCount(tpid) < cnt)
				{
					Effect.SetActive(false);
					return;
				}
			}
		}
		Effect.SetActive(true);
	}

	/// <summary>
	/// `doCompMul` may send the next merge first. The callback registered through
	/// `SetEqpChangeBack` then rebuilds the current page's list.
	/// </summary>
	public void CompSuccess()
	{
		doCompMul();

		PlayerManager.bagPacks.SetEqpChangeBack(() => 
		                                        {
			InitPanelByName(currentPage);
		});
		GUIManager.effectManager.ShowEffect(SystemManager.database.GetLanguagePark("lan_panel","compose17"), true);
        GameDataManager.itemData.sort_pkg(0);
	}

	/// <summary>
	/// Chains the next multi-craft like `CompSuccess` but doesn't rebuild the list.
	/// </summary>
	public void CompFail()
	{
		doCompMul();
		GUIManager.effectManager.ShowEffect(SystemManager.database.GetLanguagePark("lan_panel","compose18"), false);
        GameDataManager.itemData.sort_pkg(0);
	}

	void doCompMul()
	{
		// Runs only when a recipe is selected, the counter is positive and the multi-craft widget
		// is visible, so single crafts never chain.
		if (currentRecipe > 0 && goCompMul.activeInHierarchy && Convert.ToInt32(labCompNum.text) > 0)
		{
			// The counter counts the merges still owed after the current one. For example, 3 leads
			// to 2 and a second send, then 1 and a third send, then 0, so three merges in total.
			if (labCompNum.text == "1")
			{
				labCompNum.text = "0";
			}
			else
			{
				labCompNum.text = (Convert.ToInt32(labCompNum.text) - 1).ToString();;
				OnClickComp();
			}
		}
	}

	/// <summary>
	/// Searches every category, so it finds a recipe from any page. It returns the first match, or
	/// null.
	/// </summary>
	compose_info GetCompose_confByRecipe(uint recipe)
	{
		for (int i = 0; i < _composeConf.Count; i++)
		{
			for (int j = 0; j < _composeConf[i].items.Count; j++)
			{
				for (int k = 0; k < _composeConf[i].items[j].info.Count; k++)
				{
					if (_composeConf[i].items[j].info[k].recipe == recipe)
					{
						return _composeConf[i].items[j].info[k];
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Refreshes the current recipe's panel only while the panel is active in the hierarchy.
	/// </summary>
	public void UpdatePanelShow()
	{
		if (this.gameObject.activeInHierarchy)
		{
			InitCompCenterPanelByRecipe(currentRecipe);
		}
	}

	/// <summary>
	/// Arms the inherited callback so it can reopen this panel. "showOri" opens the item-origin
	/// tooltip; any other "fun" value is passed to `UrlTrigger.Linkfun`.
	/// </summary>
	public void OnClickFun(GuiBagItem gbi)
	{
		Cross.Variant composeMaterialConf = LoadConfigManager.clientGeneralConfig.GetComposeMaterialConf();
		if (composeMaterialConf.ContainsKey(gbi.bagItem.info.tpid.ToString()) && !string.IsNullOrEmpty(composeMaterialConf[gbi.bagItem.info.tpid.ToString()]["fun"]._str))
		{
			string url = composeMaterialConf[gbi.bagItem.info.tpid.ToString()]["fun"]._str;
			needCallBack = true;
			cachePb = null;
			callback = () => {
				ShowPad(true);
			};
			if(url == "showOri")
			{
				UIToolTipManager.Instance.ShowItemOrigian(true, gbi.bagItem);
			}else
			{
				UrlTrigger.Linkfun(url);
			}
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
		}
	}
	
	/// <summary>
	/// Opens the shop purchase pad for the slot's tpid. The market type depends on what
	/// `IsMultiType` returns for that tpid.
	/// </summary>
	public void OnClickBuy(GuiBagItem gbi)
	{
		TempShop shopItemTemp = new TempShop();
		shopItemTemp.buyType = "shop";
		shopItemTemp.tpid = gbi.bagItem.info.tpid;
		shopItemTemp.npcid = 0;

		if (LoadConfigManager.svrMarketConfig.IsMultiType((int)gbi.bagItem.info.tpid) == 16)
		{
			shopItemTemp.mktp = 7;
		}
		else
		{
			shopItemTemp.mktp = 1;
		}
		
		shopItemTemp.gift_cid = -1;
		UIToolTipManager.Instance.ShowShopSecondPad(true, shopItemTemp);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
	}
	
	/// <summary>
	/// Arms the same reopen callback as `OnClickFun`, then follows the material's "fastget" link.
	/// </summary>
	public void OnClickFastGet(GuiBagItem gbi)
	{
		Cross.Variant composeMaterialConf = LoadConfigManager.clientGeneralConfig.GetComposeMaterialConf();
		if (composeMaterialConf.ContainsKey(gbi.bagItem.info.tpid.ToString()))
		{
			needCallBack = true;
			cachePb = null;
            callback = null;
			callback = () => {
				ShowPad(true);
			};
			UrlTrigger.Linkfun(composeMaterialConf[gbi.bagItem.info.tpid.ToString()]["fastget"]._str);
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
		}
	}

	public void OnClickAddEqp(GuiBagItem gbi)
	{
		ShowSelectItems(gbi);
	}

	/// <summary>
	/// Reacts only to toggles whose group equals the Stone value and only when a recipe is
	/// selected. It recomputes the rate label the same way as `InitCompCenterPanelByRecipe`.
	/// </summary>
	public void OnClickCheckBox()
	{
		if(UIToggle.current.group == (int)ComposeType.Stone)
		{
			if (currentRecipe == 0)
			{
				return;
			}

			Cross.Variant composeItemData = getComposeItemData(currentRecipe);
			if (UIToggle.current.value)
			{
				labRate.text = SystemManager.database.GetLanguagePark("lan_panel","compose10") + (composeItemData["rate_yb"][0]["rate"]._int32 + composeItemData["rate"]._int32) / 10 + "%";
			}
			else
			{
				labRate.text = SystemManager.database.GetLanguagePark("lan_panel","compose10") + composeItemData["rate"]._int32 / 10 + "%";
			}
		}
	}

	/// <summary>
	/// Index of the slot the selector fills, parsed from the clicked slot's parent name.
	/// `GetNeedItem` also uses it as the cost_eqp index.
	/// </summary>
	int selectItemPutInPosIndex;
	/// <summary>
	/// Lists up to 10 candidates from `EquipmentPackIndexs` first, then from `BagItemPackIndexs`. A
	/// candidate's tpid must be among the slot's allowed tpids. Items whose instance id already
	/// sits in any material slot are skipped, so one piece can't fill two slots.
	/// </summary>
	void ShowSelectItems(GuiBagItem gbi)
	{
		if (gbi == null || gbi.bagItem == null)
		{
			return;
		}

		bool isAdd = true;

		selectItemPutInPosIndex = Convert.ToInt32(gbi.transform.parent.name); 

		goDialogPanel.SetActive(true);
		if (gbisSelectItems == null)
		{
			gbisSelectItems = GuiBagItemTools.instance.CreateGuiBagItems(tfSelectTtems, 5, 75, 2, 79);
		}

		for (int i = 0; i < gbisSelectItems.Length; i ++)
		{
			gbisSelectItems[i].SetValue();
		}
		labSelectItemsName.text = UIUtility.GetItemColorbyQual((int)gbi.bagItem.GetBaseItemTempValue("qual"), false) + SystemManager.database.GetLanguagePark("itemname",gbi.bagItem.info.tpid.ToString());

		int num = 0;
		var e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
		while (e.MoveNext())
		{
			var currEquip = e.Current.Value;

			if (num == 10)
			{
				break;
			}
			List<uint> needItem = GetNeedItem(currentRecipe, selectItemPutInPosIndex);
			for (int i = 0; i < needItem.Count; i ++)
			{
				if (currEquip.info.tpid == needItem[i])
				{
					for (int j = 0; j < gbisNeedMateria.Length; j ++)
					{
						if (gbisNeedMateria[j].bagItem != null && gbisNeedMateria[j].bagItem.info.id == currEquip.info.id)
                        {
							isAdd = false;
						}
					}

					if (isAdd)
					{
						gbisSelectItems[num].SetValue(currEquip);
						gbisSelectItems[num].ActionOnClick = OnClickSelectItem;
						num ++;
					}
					isAdd = true;
					break;
				}
			}
		}
		e.Dispose();

		var e1 = PlayerManager.bagPacks.BagItemPackIndexs.GetEnumerator();
		while (e1.MoveNext())
		{
			var currEquip = e1.Current.Value;

			if (num == 10)
			{
				break;
			}

			List<uint> needItem = GetNeedItem(currentRecipe, selectItemPutInPosIndex);
			for (int i = 0; i < needItem.Count; i ++)
			{
				if (currEquip.info.tpid == needItem[i])
				{
					for (int j = 0; j < gbisNeedMateria.Length; j ++)
					{
						if (gbisNeedMateria[j].bagItem != null && gbisNeedMateria[j].bagItem.info.id == currEquip.info.id)
						{
							isAdd = false;
						}
					}
					
					if (isAdd)
					{
						gbisSelectItems[num].SetValue(currEquip);
						gbisSelectItems[num].ActionOnClick = OnClickSelectItem;
						num ++;
					}
					isAdd = true;
					break;
				}
			}	
		}
		e1.Dispose();
	}

	/// <summary>
	/// Collects the candidate tpids from the first "n_match_1" entry of cost_eqp[index]. The list
	/// is empty when the recipe has no such data.
	/// </summary>
	List<uint> GetNeedItem(uint recipe, int index)
	{
		List<uint> items = new List<uint>();
		Cross.Variant composeItemData = getComposeItemData(recipe);

		if (composeItemData.ContainsKey("cost_eqp") && composeItemData["cost_eqp"]._arr[index].ContainsKey("n_match_1"))
		{
			for (int i = 0; i < composeItemData["cost_eqp"]._arr[index]["n_match_1"][0]["match_chk"].Count; i ++)
			{
				items.Add(composeItemData["cost_eqp"]._arr[index]["n_match_1"][0]["match_chk"][i]["cfgchk"][0]["val"]._uint);
			}
		}
		return items;
	}

	/// <summary>
	/// Places the chosen item in the remembered slot, keeps the slot clickable to choose again,
	/// hides its empty marker, and closes the selector.
	/// </summary>
	public void OnClickSelectItem(GuiBagItem gbi)
	{
		if (gbi.bagItem == null)
		{
			return;
		}

		gbisNeedMateria[selectItemPutInPosIndex].SetValue(gbi.bagItem);
		gbisNeedMateria[selectItemPutInPosIndex].posType = PositionType.None;
		gbisNeedMateria[selectItemPutInPosIndex].ActionOnClick = OnClickAddEqp;
		tfNeedMaterials.GetChild(selectItemPutInPosIndex).GetChild(1).gameObject.SetActive(false);
		goDialogPanel.SetActive(false);
	}

	public void OnClickDialogClose()
	{
		goDialogPanel.SetActive(false);
	}

	/// <summary>
	/// Builds the help key from the page index and the recipe's type. For example, page 2 with type
	/// 1 gives "helpmod2_1". A recipe not found on the page gives type 0. "[br]" markers become
	/// newlines.
	/// </summary>
	public void OnClickRemark()
	{
		if (currentRecipe == 0)
		{
			return;
		}

		int index = GetGroupIndexByName(currentPage);
		uint type = 0;
		bool flag = false;
		for (int i = 0; i < _composeConf[index].items.Count; i ++)
		{
			for (int j = 0; j < _composeConf[index].items[i].info.Count; j ++)
			{
				if(_composeConf[index].items[i].info[j].recipe == currentRecipe)
				{
					type = _composeConf[index].items[i].info[j].type;
					flag = true;
					break;
				}
			}
			if(flag)
			{
				break;
			}
		}

		string tempStr = "helpmod" + GetGroupIndexByName(currentPage) + "_" + type;
		UIToolTipManager.Instance.ShowHelpTip(SystemManager.database.GetLanguagePark("compose", tempStr).Replace("[br]", "\n"));
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1"); 
	}

	/// <summary>
	/// `GetGroupIndexByName` stores its result in this field rather than in a local. An unknown
	/// name therefore returns whatever the previous call stored, or 0 at first.
	/// </summary>
	private int index = 0;
	int GetGroupIndexByName(string name)
	{
		if (name == "BtnStone")
		{
			index =(int)ComposeType.Stone;
		}
		else if (name == "BtnMount")
		{
			index = (int)ComposeType.Mount;
		}
		else if (name == "BtnArmor")
		{
			index = (int)ComposeType.Armor;
		}
		else if (name == "BtnInnerArmor")
		{
			index = (int)ComposeType.InnerArmor;
		}
		else if (name == "BtnEquipmentUp")
		{
			index = (int)ComposeType.Stength;
		}
		else if (name == "BtnOther")
		{
			index = (int)ComposeType.Identify;
		}
		else if (name == "BtnHiddenWeapon")
		{
			index = (int)ComposeType.Weapon;
		}
		else if (name == "BtnEquWuxun")
		{
			index = (int)ComposeType.BuffEquipment;
		}
		return index;
	}

    /// <summary>
    /// For each recipe, every tpid it can consume is recorded: all match_chk candidates of each
    /// "n_match_1" entry, each "cfgchk" value, and each cost_itm itmid. One `RecipePos` is added
    /// per occurrence, so a tpid listed twice in one recipe maps to it twice.
    /// </summary>
    public void FillItemAndRecipeInfo() 
	{
		RecipePos tempPos = null;
		for (int i = 0; i < _composeConf.Count; i ++)
		{
			for (int j = 0; j < _composeConf[i].items.Count; j ++)
			{
				for (int k = 0; k < _composeConf[i].items[j].info.Count; k ++)
				{
					uint recipe = _composeConf[i].items[j].info[k].recipe;
					Cross.Variant Item = getComposeItemData(recipe);
					
					if(!(Item != null))
						continue;

					if (Item.ContainsKey("cost_eqp"))
					{
						for (int w = 0; w < Item["cost_eqp"].Count; w ++)
						{
							if (Item["cost_eqp"]._arr[w].ContainsKey("n_match_1"))
							{
								for (int m = 0; m < Item["cost_eqp"]._arr[w]["n_match_1"].Count; m ++)
								{
									for (int n = 0; n < Item["cost_eqp"]._arr[w]["n_match_1"][m]["match_chk"].Count; n ++)
									{
										tempPos = new RecipePos();
										tempPos.recipe = recipe;
										tempPos.faIndex1 = i;
										tempPos.faIndex2 = j;
										tempPos.faIndex3 = k;

										uint itemNum = Item["cost_eqp"]._arr[w]["n_match_1"][m]["match_chk"][n]["cfgchk"][0]["val"]._uint;

										if (ItemAndRecipe.ContainsKey(itemNum))
										{
											ItemAndRecipe[itemNum].Add(tempPos);
										}
										else
										{
											ItemAndRecipe[itemNum] = new List<RecipePos>();
											ItemAndRecipe[itemNum].Add(tempPos);
										}
									}
								}
							}

							if (Item["cost_eqp"]._arr[w].ContainsKey("cfgchk"))
							{
								for (int n = 0; n < Item["cost_eqp"]._arr[w]["cfgchk"].Count; n ++)
								{
									tempPos = new RecipePos();
									tempPos.recipe = recipe;
									tempPos.faIndex1 = i;
									tempPos.faIndex2 = j;
									tempPos.faIndex3 = k;
									
									uint itemNum = Item["cost_eqp"]._arr[w]["cfgchk"][n]["val"]._uint;

									if (ItemAndRecipe.ContainsKey(itemNum))
									{
										ItemAndRecipe[itemNum].Add(tempPos);
									}
									else
									{
										ItemAndRecipe[itemNum] = new List<RecipePos>();
										ItemAndRecipe[itemNum].Add(tempPos);
									}
								}
							}
						}
					}

					if (Item.ContainsKey("cost_itm"))
					{
						for (int m = 0; m < Item["cost_itm"].Count; m ++)
						{
							tempPos = new RecipePos();
							tempPos.recipe = recipe;
							tempPos.faIndex1 = i;
							tempPos.faIndex2 = j;
							tempPos.faIndex3 = k;
							
							uint itemNum = Item["cost_itm"][m]["itmid"]._uint;
							
							if (ItemAndRecipe.ContainsKey(itemNum))
							{
								ItemAndRecipe[itemNum].Add(tempPos);
							}
							else
							{
								ItemAndRecipe[itemNum] = new List<RecipePos>();
								ItemAndRecipe[itemNum].Add(tempPos);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs `InitComposeData` on the `SystemManager` instance's coroutine runner instead of this
	/// component.
	/// </summary>
	public void InitAllSign()   
	{   
		SystemManager.instance.StartCoroutines(InitComposeData());
	}

	/// <summary>
	/// Clears the category and group flags, sets each recipe's flag from `CheckCanComp`, and raises
	/// its group and category flags on any true. All the work happens before the only yield.
	/// </summary>
	IEnumerator InitComposeData()
	{
		for (int i = 0; i < _composeConf.Count; i ++)
		{
			_composeConf[i].showSign = false;
			for (int j = 0; j < _composeConf[i].items.Count; j ++)
			{
				_composeConf[i].items[j].showSign = false;
				for (int k = 0; k < _composeConf[i].items[j].info.Count; k ++)
				{
					uint recipe = _composeConf[i].items[j].info[k].recipe;
					Cross.Variant item = getComposeItemData(recipe);

					bool canComp = CheckCanComp(item);

					// Armor and InnerArmor recipes beyond the `CheckOpen` cap are never flagged,
					// even when the materials are held.
					if (i == (int)ComposeType.Armor)
					{
						if (CheckOpen("zhanjia", (int)PosType.PT_CUIRASSCD) < k)
						{
							canComp = false;
						}
					}else if(i == (int)ComposeType.InnerArmor)
					{
						if(CheckOpen("neijia", (int)PosType.PT_PEACECD) < k)
						{
							canComp = false;
						}
					}
					_composeConf[i].items[j].info[k].showSign = canComp;
					if (canComp)
					{
						_composeConf[i].showSign = true;
						_composeConf[i].items[j].showSign = true;
					}
				}
			}
		}

		UpdatePanelSign();

		yield return null;
	}

	/// <summary>
	/// Returns the last digit of the last `EquipmentPackIndexs` tpid found in the comma-separated
	/// common-config list named by type. A tpid ending in 5 returns 5. It returns 2 when no item
	/// sits at pos or none is listed.
	/// </summary>
	int CheckOpen(string type, int pos)
	{
		bool isArmor = false;
		var e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
		while (e.MoveNext())
		{
			var currEquip = e.Current;
			if (currEquip.Value.GetBaseItemTempValue("pos")._int == pos)
			{
				isArmor = true;
			}
		}
		e.Dispose();

		if (!isArmor)
		{
			return 2;
		}

		string commStrCui = LoadConfigManager.clientGeneralConfig.GetCommonConf(type)._str;
		string[] commStrArrCui = commStrCui.Split(',');
		
		e = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
		string tempStrCui = string.Empty;
		while (e.MoveNext())
		{
			var currEquip = e.Current;
			string tpidStrCui = currEquip.Value.info.tpid.ToString();
			
			for (int t = 0; t < commStrArrCui.Length; t++)
			{
				if (tpidStrCui == commStrArrCui[t])
				{
					tempStrCui = tpidStrCui;
					break;
				}
			}
		}
		e.Dispose();
		if (!string.IsNullOrEmpty(tempStrCui))
		{
			string numStrCui = tempStrCui;
			int numCui = Convert.ToInt32(numStrCui.Remove(0, numStrCui.Length - 1));
			return numCui;
		}
		return 2;
	}

	/// <summary>
	/// Updates the flags of the recipes that use this tpid, then calls `InitAllSign`, which
	/// recomputes every flag again.
	/// </summary>
	public void InitPartSign(uint tpid)
	{
		if (_composeConf != null)
		{
			if (ItemAndRecipe.ContainsKey(tpid))
			{
				for (int i = 0; i < ItemAndRecipe[tpid].Count; i ++)
				{
					RecipePos tempPos = ItemAndRecipe[tpid][i];

					Cross.Variant Item = getComposeItemData(tempPos.recipe);

					bool canComp = CheckCanComp(Item);
					_composeConf[tempPos.faIndex1].items[tempPos.faIndex2].info[tempPos.faIndex3].showSign = canComp;
				}
			}

			InitAllSign();
		}
	}

	/// <summary>
	/// Category dots follow `tfLeftOption` child order, which must match `_composeConf`. Group and
	/// recipe dots are copied only for the current page, and the row counts are checked first
	/// because a page's list can hold fewer rows than its configuration.
	/// </summary>
	public void UpdatePanelSign()
	{
		if (this.gameObject.activeInHierarchy)
		{
			for (int i = 0; i < _composeConf.Count; i++)
			{
				tfLeftOption.GetChild(i).GetChild(1).gameObject.SetActive(_composeConf[i].showSign);
				if (currentPage != string.Empty)
				{
					if (i == GetGroupIndexByName(currentPage))
					{
						for (int j = 0; j < _composeConf[i].items.Count; j ++)
						{
							if(j < tfListFather.childCount)
							{
								tfListFather.GetChild(j).GetChild(2).gameObject.SetActive(_composeConf[i].items[j].showSign);
								for (int k = 0; k < _composeConf[i].items[j].info.Count; k ++)
								{
									if(k < tfListFather.GetChild(j).GetChild(1).GetChild(0).childCount)
									{
										tfListFather.GetChild(j).GetChild(1).GetChild(0).GetChild(k).GetChild(2).gameObject.SetActive(_composeConf[i].items[j].info[k].showSign);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public void UpdateOptionSign()
	{
		if (this.gameObject.activeInHierarchy)
		{
		}
	}

	/// <summary>
	/// A null recipe counts as craftable. Every "cfgchk" tpid must be met, either by an
	/// `EquipmentPackIndexs` item when cnt is 1 or by a bag count of at least cnt. "n_match_1"
	/// candidates are tallied per distinct tpid in `items` and `nums`, and every tally must then be
	/// met. Finally, every cost_itm count must be held.
	/// </summary>
	public bool CheckCanComp(Cross.Variant compitem)
	{
		if (compitem != null)
		{
			if (compitem.ContainsKey("cost_eqp"))
			{
				List<uint> items = new List<uint>();
				int[] nums = new int[4];
				bool isOk = false;
				int numCost = 0;
				for (int i = 0; i < compitem["cost_eqp"].Count; i++)
				{
					if (compitem["cost_eqp"]._arr[i].ContainsKey("n_match_1"))
					{
						for (int m = 0; m < compitem["cost_eqp"]._arr[i]["n_match_1"].Count; m++)
						{
							for (int n = 0; n < compitem["cost_eqp"]._arr[i]["n_match_1"][0]["match_chk"].Count; n ++)
							{
								uint equipitem = compitem["cost_eqp"]._arr[i]["n_match_1"][0]["match_chk"][n]["cfgchk"][0]["val"]._uint;
								
								// Candidates A, A, B give items [A, B] and nums [2, 1].
								if (items.Contains(equipitem))
								{
									nums[items.IndexOf(equipitem)] ++;
								}
								else
								{
									items.Add(equipitem);
									nums[items.Count - 1] = 1;
								}
							}
						}
					}			

					if (compitem["cost_eqp"]._arr[i].ContainsKey("cfgchk"))
					{
						for (int m = 0; m < compitem["cost_eqp"]._arr[i]["cfgchk"].Count; m++)
						{
							isOk = false;
							numCost = (int)compitem["cost_eqp"]._arr[i]["cnt"];
							int equipItem1 =  (int)compitem["cost_eqp"]._arr[i]["cfgchk"][m]["val"];

							var e1 = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
							while (e1.MoveNext())
							{
								var e = e1.Current;
								if (e.Value.info.tpid == equipItem1 && numCost == 1)
								{
									isOk = true;
									break;
								}
							}
							e1.Dispose();
							if (!isOk)
							{
								if (PlayerManager.bagPacks.GetItemCount(equipItem1) >= numCost)
								{
									isOk = true;
								}
							}

							if (!isOk)
							{
								return false;
							}
						}
					}
				}

				int fff = 0;
				for (int u = 0; u < items.Count; u ++)
				{
					isOk = false;
					var e1 = PlayerManager.bagPacks.EquipmentPackIndexs.GetEnumerator();
					while (e1.MoveNext())
					{
						var e = e1.Current;
						// Each `EquipmentPackIndexs` item of that tpid uses up one need. The tpid
						// counts as met when its need reaches exactly 0, so two A items meet a
						// need of 2.
						if (e.Value.info.tpid == items[u])
						{
                            nums[u]--;
                            if (nums[u] == 0){
                            	fff ++;
                            	isOk = true;
                            }
						}
					}
					e1.Dispose();
					if (!isOk)
					{
						// Otherwise, any bag stack of the tpid is enough if the total held count
						// covers the remaining need.
						var e2 = PlayerManager.bagPacks.BagItemPackIndexs.GetEnumerator();
						while (e2.MoveNext())
						{
							var e3 = e2.Current;
							if (e3.Value.info.tpid == items[u])
							{
                                if (PlayerManager.bagPacks.GetItemCount((int)e3.Value.info.tpid) >= nums[u])
								{
									fff ++;
									isOk = true;
									break;
								}
							}
						}
						e2.Dispose();
					}
				}
				// With no "n_match_1" candidates, `fff` and `items.Count` are both 0, and the
				// result rests on the `isOk` left by the last "cfgchk" check.
				if (!isOk || fff < items.Count)
				{
					return false;
				}
			}

			if (compitem.ContainsKey("cost_itm"))
			{
				for (int i = 0; i < compitem["cost_itm"].Count; i++)
				{
					int tpid = (int)compitem["cost_itm"][i]["itmid"]._uint;
					int cnt = compitem["cost_itm"][i]["cnt"]._int32;
					
					if (PlayerManager.bagPacks.GetItemCount(tpid) < cnt)
					{
						return false;
					}
				}
			}
		}

		return true;
	}
	
	public	Cross.Variant getComposeItemData(uint recipe)
	{
		// Looks up the server item configuration on every call; nothing here caches it.
		Cross.Variant info = LoadConfigManager.svrItemConfig.getComposeItemData(recipe);
		return info;
	}

	// 合成或强化
	public void itm_merge(uint id, List<uint> cost_eqps, List<msg_modcnts> cost_itms, List<msg_modcnts> rate_itms = null, int rate_yb_id = 0)
	{
		// Lists are set only when non-null, and the boost id only when non-zero. `cur_recipe` on
		// the bag packs is recorded before the message is sent.
		c2s_itm_merge msg = new c2s_itm_merge();
		msg.id = id;
		PlayerManager.bagPacks.cur_recipe = (int)id;
		if (cost_eqps != null)
		{
			msg.cost_eqps = cost_eqps;
		}
		if (cost_itms != null)
		{
			msg.cost_itms = cost_itms;
		}
		if (rate_itms != null)
		{
			msg.rate_itms = rate_itms;
		}
		if (rate_yb_id != 0)
		{
			msg.rate_yb_id = rate_yb_id;
		}

		NetworkManager.ClientHandle.Send(msg);
	}

	public void getComposeConf()
	{	
		// Loads only while `_composeConf` is null, so the camp, carr and sex read on the first
		// successful load decide the list from then on. A null configuration leaves it null, and
		// the next call tries again.
		if (_composeConf == null)
		{
			Cross.Variant conf = LoadConfigManager.clientGeneralConfig.get_compose_conf_atts(PlayerManager.characterInfo.camp, (uint)PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex);
			if (conf != null)
			{
				_composeConf = new List<compose_conf>();
				for (int i = 0; i < conf._arr.Count; i++)
				{
					compose_conf comp_conf = new compose_conf();
					comp_conf.attchk = conf[i]["attchk"];
					comp_conf.items = get_compose_conf_items(conf[i]["items"]);
					comp_conf.tp = conf[i]["tp"]._uint;
					
					if (conf[i].ContainsKey("tmchk"))  
					{
						comp_conf.tmchk = new compose_tmchk();
						// When several tmchk entries carry optm or cb_optm, the later entry
						// overwrites the earlier value.
						for (int j = 0; j < conf[i]["tmchk"]._arr.Count; j++)
						{
							if (conf[i]["tmchk"][j].ContainsKey("optm"))
							{
								comp_conf.tmchk.optm = conf[i]["tmchk"][j]["optm"]._int;
							}
							if (conf[i]["tmchk"][j].ContainsKey("cb_optm"))
							{
								comp_conf.tmchk.cb_optm = conf[i]["tmchk"][j]["cb_optm"]._int;
							}
						}
					}
					
					_composeConf.Add(comp_conf);
				}
			}
			else
			{
				_composeConf = null;
			}
		}
	}

	private	List<compose_items> get_compose_conf_items(Cross.Variant items)
	{
		List<compose_items> comp_items = new List<compose_items>();
		for (int i = 0; i < items._arr.Count; i++)
		{
			compose_items item = new compose_items();
			// Keys that are missing leave the new objects' defaults in place.
			if (items[i].ContainsKey("attchk"))
			{
				item.attchk = items[i]["attchk"];
			}
			item.id = items[i]["id"]._uint;
			item.name = items[i]["name"]._str;
			item.info = new List<compose_info>();
			for (int n = 0; n < items[i]["info"]._arr.Count; n++)
			{			
				compose_info info = new compose_info();
				Cross.Variant it = items[i]["info"][n];
				if (it.ContainsKey("itemid"))
				{
					info.itemid = it["itemid"]._uint;
				}
				if (it.ContainsKey("multi"))
				{
					info.multi = it["multi"]._bool;
				}
				if (it.ContainsKey("name"))
				{
					info.name = it["name"]._str;
				}
				if (it.ContainsKey("recipe"))
				{
					info.recipe = it["recipe"]._uint;
				}
				if (it.ContainsKey("type"))
				{
					info.type = it["type"]._uint;
				}
				if (it.ContainsKey("desc"))
				{
					info.desc = it["desc"]._str;
				}
				
				int n1 = 0;
				if (it.ContainsKey("itemchk"))
				{
					info.itemchk = new List<info_itemchk>();
					for (n1 = 0; n1 < it["itemchk"]._arr.Count; n1++)
					{
						info_itemchk itchk = new info_itemchk();
						Cross.Variant itItemChk = it["itemchk"];
						if (itItemChk.ContainsKey("cnt"))
						{
							itchk.cnt = itItemChk["cnt"]._uint;
						}
						if (itItemChk.ContainsKey("tpid"))
						{
							itchk.tpid = itItemChk["tpid"]._uint;
						}
						info.itemchk.Add(itchk);
					}
				}				
				if (it.ContainsKey("attchk"))   
				{
					info.attchk = it["attchk"];
				}
				item.info.Add(info);
			}
			comp_items.Add(item);
		}
		return comp_items;
	}

    /// <summary>
    /// Loads the configuration if needed and recomputes every sign. It returns true only when some
    /// category is flagged and its page i + 1 is open at the player's level.
    /// </summary>
    public override bool CheckRedPoint()
    {
        getComposeConf();
        if(_composeConf == null)
            return false;
        InitAllSign();
        for (int i = 0; i < _composeConf.Count; i++)
        {
            OpenSystemPageData libaoData = SystemManager.database.getOpenSystemPageDataById((int)SystemButtonKey.SBK_COMPOSE, i + 1);
            if (_composeConf[i].showSign && PlayerManager.characterInfo.level >= libaoData.OpenLevel)
                return true;
        }
        return false;
    }
}
