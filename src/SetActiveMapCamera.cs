/*
 * Polls every 0.4 seconds, starting after 0.3, until the player car exists, then enables the map
 * camera and stops polling.
 */
using UnityEngine;

public class SetActiveMapCamera : MonoBehaviour {
	
	public GameObject mapCamera;
	
	// Use this for initialization
	void Start () {
	  InvokeRepeating ("DoesPlayerExists", 0.3f, 0.4f);
	}

	
	void DoesPlayerExists(){
		
	  if (InstantiatePlayerCar.playerExists == true){
			mapCamera.SetActive(true);
			CancelInvoke("DoesPlayerExists");
		}
	}

}
