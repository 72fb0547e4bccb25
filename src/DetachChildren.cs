/*
 * Releases its children to the scene root, then destroys its own object.
 */
using UnityEngine;

public class DetachChildren : MonoBehaviour
{
	void Start ()
	{
		transform.DetachChildren();
		Destroy (gameObject);
	}
}
