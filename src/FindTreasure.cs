/*
 * Treasure panel: Creatitem builds bag item slots under topitemlist through GuiBagItemTools, and
 * ClosePanel hides the pad through ShowPad.
 */
using UnityEngine;

public class FindTreasure : PadBase
{
	public Transform topitemlist = null;

	public Transform buttomlist = null;

	public Transform leftlist = null;

	public Transform rightlist =null;


	void Creatitem()
	{
		GuiBagItemTools.instance.CreateGuiBagItems(topitemlist,3,75,1,75);
	}

	public void ClosePanel()
	{
		ShowPad (false);
	}
}
