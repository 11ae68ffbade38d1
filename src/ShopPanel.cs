// The game's missing shop pad (GUIManager.PadShop): opens on the tab it is asked for (tabs/<index>; 2 is the recharge tab) and,
// within it, the shop page SetTog names; the shop's goods and buying are the server's.
using UnityEngine;

public class ShopPanel : PadBase
{
	public int currentToggle;

	public void SetCurrentToggle(int index) { currentToggle = index; currentTog = null; }
	public string currentTog;
	public void SetTog(string tog) { currentTog = tog; if (isShow) ShowTab(); }

	public override void ShowPad(bool isShow, int index) { SetCurrentToggle(index); ShowPad(isShow); }

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (isShow) ShowTab();
	}

	// The asked tab's toggle turns on (its group turns the others off) and only its page shows, with the named shop page on.
	void ShowTab()
	{
		transform.Find("tabs/" + currentToggle).GetComponent<UIToggle>().value = true;
		foreach (Transform page in transform.Find("pages")) page.gameObject.SetActive(page.name == currentToggle.ToString());
		if (!string.IsNullOrEmpty(currentTog)) transform.Find("pages/" + currentToggle + "/" + currentTog).GetComponent<UIToggle>().value = true;
	}

	// A tab clicked: its page shows.
	public void OnClickTab()
	{
		if (!UIToggle.current.value || UIToggle.current.name == currentToggle.ToString()) return;
		SetCurrentToggle(int.Parse(UIToggle.current.name));
		ShowTab();
	}

	public void OnClickClose() { ShowPad(false); }
}
