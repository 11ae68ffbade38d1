/*
 * Drives a dissolve material from an on-screen IMGUI panel: buttons toggle the light and outline
 * switches and cycle a dissolve mode, while Update animates "_DissloveAmount" by a timer that
 * grows by 0.1 per second.
 */
using UnityEngine;

public class DissloveControl : MonoBehaviour 
{
	
	public Material material;
	float time1;
	int OpenLight = 1;
	int OpenOutLine = 1;
	int OpenDisslove = 1; 
	void Start ()
    {
		material.SetInt("_OpenLight",OpenLight);
		material.SetInt("_OpenOutLine",OpenOutLine);
	}
	void Update () 
    {
		time1+=Time.deltaTime*0.1f;
		float Time1=time1;
	    // Mode 0 fades the amount down from 1 and mode 2 raises it from 0. After 5 seconds the
	    // amount is 0.5 in either mode. Mode 1 leaves it at the 0 set when the mode was entered.
	    if(OpenDisslove==0)
	    {
			material.SetFloat("_DissloveAmount",1-Time1);
		}
		if(OpenDisslove==2)
		{
			material.SetFloat("_DissloveAmount",Time1);
		}
	}
	/// <summary>
	/// Flips a 0/1 switch: 0 gives 1, and any other value gives 0.
	/// </summary>
	int reverseintTobool(int b)
    {
	    if(b==0)
	    {
			return 1;
		}
		return 0;
	}
	void OnGUI()
    {
	    if (GUI.Button(new Rect(10, 10, 100, 50),"开关灯效"))
	    {
			OpenLight=reverseintTobool(OpenLight);
			material.SetInt("_OpenLight",OpenLight);
		}
		if (GUI.Button(new Rect(10, 70, 100, 50),"开关轮廓特效"))
	    {
			OpenOutLine=reverseintTobool(OpenOutLine);
			material.SetInt("_OpenOutLine",OpenOutLine);
		}
		if (GUI.Button(new Rect(10, 120, 100, 50),"切换消隐特效"))
	    {
		    // Resets the timer so each new mode starts its sweep from the beginning; modes cycle
		    // 1, 2, 0, 1.
		    time1=0;
			OpenDisslove++;
			if(OpenDisslove>2)
			{
			  OpenDisslove=0;
			}
			if(OpenDisslove==1)
			{
			  material.SetFloat("_DissloveAmount",0);
			}
			GUI.Label(new Rect(120,70,50,50), OpenDisslove+"");
		}
		GUI.Label(new Rect(120,10,50,50), OpenLight+"");
		GUI.Label(new Rect(120,70,50,50), OpenOutLine+"");
		GUI.Label(new Rect(120,120,50,50), OpenDisslove+"");
	}
}
