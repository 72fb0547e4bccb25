/*
 * Marks this numbered checkpoint passed when the finish's tracked rigidbody enters its trigger.
 */
using UnityEngine;

public class JPort : MonoBehaviour {

	public JFinish finish;
	public int nr;
	public bool passed = false;

//trigger enter behaviour
	void OnTriggerEnter(Collider colInfo) {
		if (colInfo.attachedRigidbody == finish.who) {
			passed = finish.PassPort(nr);
			}
		}
}
