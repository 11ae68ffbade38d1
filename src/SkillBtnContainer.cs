/*
 * Serializable set of references and values for one skill button: its object, button, icon, lock
 * widgets, slot, type, skill id and state, which starts locked.
 */
using UnityEngine;
using System;

[Serializable]
public class SkillBtnContainer
{
	public GameObject skillGo;

	public SkillUIButton skillbtn;
	public UISprite skillicon;
	public GameObject skillLock;
	public UILabel locklable;
	public UISprite lockbg;

	public int skillPos; 
	public int skillType; 
	
	public int skillId;

	public bool isFlying = false;
	
	public UISprite canunlockAnimation;

    public SKillBtnState skillbtnState = SKillBtnState.Locked;
	
}
