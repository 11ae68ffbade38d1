/*
 * Drives one skill-use tip that slides in with a position tween, shows a sprite and label, and
 * hides again on click or Release.
 */
using UnityEngine;

public class UISkillUseSingleTip : MonoBehaviour {
	
    public TweenPosition tweenpos;
    public UISprite sprite;
    public UILabel label;
    public UIEventListener listener;

	public System.Action ondisable;
	
	/// <summary>
	/// Resets the tween first so a reused tip slides in from its start; the click wrapper runs the
	/// callback, then releases the tip.
	/// </summary>
	public void Initial( string spritename ,  string labeltxt ,  System.Action onclick  )
	{
       
        ResetTween();
		
		if(sprite!=null && label!=null && listener !=null)
		{
            if (GUIManager.Instance != null)
            {
                GUIManager.Instance._LoadTexture(spritename, sprite);
            }
			
			label.text  = labeltxt;

			if (onclick != null) 
			{
				listener.onClick = (GameObject o) => 
				{
					onclick();
					Release();
				};
			}
			

		}

		gameObject.SetActive (true);
		
		tweenpos.PlayForward ();
	}
	

    /// <summary>
    /// Calls ondisable, which the pool manager uses to mark this tip's slot free.
    /// </summary>
    public void Release()
    {
        listener.onClick = null;
 
        if(ondisable!=null)
        {
            ondisable();
        }
        
		ResetTween();
		this.gameObject.SetActive (false);

    }
	
	void OnDisable()
	{
	}
	
	void ResetTween()
	{
		transform.localPosition = tweenpos.from;
		tweenpos.ResetToBeginning();
	}
	
}
