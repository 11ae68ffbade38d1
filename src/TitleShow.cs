// Stands in for the game's title display widget; the files only hold a reference to it.
using UnityEngine;

public class TitleShow : MonoBehaviour
{
}
