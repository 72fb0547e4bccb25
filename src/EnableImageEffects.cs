/*
 * Declares only an empty Start, so it has no runtime effect.
 */
using UnityEngine;

public class EnableImageEffects : MonoBehaviour {

	void Start () 
    {
	}	
}
