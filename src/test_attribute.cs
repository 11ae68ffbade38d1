using UnityEngine;

/// <summary>
/// Its methods are empty and it has no effect.
/// </summary>
public class test_attribute : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
