 /*
  * Shows the screen camera only while the rigidbody held in finish.who is inside this trigger.
  * Missing references are found by tag or by type at start, and unless startDisabled is false, the
  * camera is switched off after two seconds.
  */
 using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class Screen_Cam_Toggle : MonoBehaviour {

	public GameObject screenCamera;
	public JFinish finish;
	public bool startDisabled = true;
	// Use this for initialization
	void Start () {
		if (!screenCamera) {
			screenCamera = GameObject.FindGameObjectWithTag("ScreenCam");
		}
		if (!finish) {
			finish = FindObjectOfType(typeof(JFinish)) as JFinish;
		}
		if(startDisabled){
			StartCoroutine(StopCam());
		}

	}

	IEnumerator StopCam()
	{
		yield return new WaitForSeconds (2);
		screenCamera.SetActive(false);

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.attachedRigidbody == finish.who) {
			screenCamera.SetActive(true);
		}

	}

	void OnTriggerExit (Collider other)
	{
		if (other.attachedRigidbody == finish.who) {
			screenCamera.SetActive(false);
		}
	}

}
