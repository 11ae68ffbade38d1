// Stands in for the game's screen effect player (GUIManager.effectManager): a success or failure effect shows its caption on a label.
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public UILabel label;
	public bool success;

	public void ShowEffect(string text, bool success)
	{
		this.success = success;
		label.text = text;
		label.gameObject.SetActive(true);
	}
}
