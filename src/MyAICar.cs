using UnityEngine;

/// <summary>
/// The opponent's driver, switched on at GO by EnableMyAICar: it drives along its heading at its
/// speed.
/// </summary>
public class MyAICar : MonoBehaviour {

	public float speed = 20f;

	void Update(){
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
