/*
 * Each frame, places this object ProjectorHeight above projectorPoint, facing straight down with
 * its up along that point's forward; OnEnable uses the parent's "ProjectorPoint" child when none
 * is assigned.
 */
using UnityEngine;

public class BlobShadowController: MonoBehaviour {
	
    public Transform projectorPoint;
	public float ProjectorHeight = 6.6f;
	
	private Transform myTransform;
	
	void OnEnable () {
	    if (!projectorPoint)
                projectorPoint = transform.parent.Find ("ProjectorPoint");
	}
	
	void Awake () {
		myTransform = transform;
	}
	void Update () {
		myTransform.position = projectorPoint.position + Vector3.up * ProjectorHeight;
		myTransform.rotation = Quaternion.LookRotation (-Vector3.up, projectorPoint.forward);
	}
}
