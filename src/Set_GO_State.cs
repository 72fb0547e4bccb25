using UnityEngine;

/// <summary>
/// Holds no state, and both Unity callbacks do nothing.
/// </summary>
public class Set_GO_State : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
