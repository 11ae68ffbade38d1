/*
 * Fills one entry's name label, title sprite and head sprite. SetValue stores the three strings
 * and applies each one, and a setter leaves its widget unchanged when IsNullOrEmpty holds for the
 * stored value.
 */
using UnityEngine;

public class SchloolPrefab : MonoBehaviour {
	public UISprite head;
	public UISprite appellation;
	public UILabel name;

    private string _head;
    private string _appellation;
    private string _name;

    public void Sethead()
	{
		if (!_head.IsNullOrEmpty())
		{
			head.spriteName = _head;
		}
	}
	
	public void Setappellation()
	{
		if (!_appellation.IsNullOrEmpty())
		{
			appellation.spriteName = _appellation;
		}
	}
	
	public void Setname()
	{
		if (!_name.IsNullOrEmpty())
		{
			name.text = _name;
		}
	}
	
	public void SetValue(string name,string appellation,string head)
	{
		_name = name;
		_appellation = appellation;
		_head = head;
		Sethead();
		Setappellation();
		Setname();
	}
}
