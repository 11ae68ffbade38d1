// Stands in for the game's minimap widget (none is built in this host: instance stays null).
using UnityEngine;

namespace UIExtensions
{
	public class MiniMap : MonoBehaviour
	{
		public static MiniMap instance;

		void Awake() { instance = this; }

		public void RemoveIcon(int iid) { }
	}
}
