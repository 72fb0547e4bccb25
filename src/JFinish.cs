using UnityEngine;

/// <summary>
/// The finish line: counts the ports in order, completes a lap when the player's car crosses it
/// with every port passed, and ends the race by the rules of the chosen mode.
/// </summary>
public class JFinish : MonoBehaviour {

	//The player's car, taken from the object tagged Player once it is spawned
	public Rigidbody who;
	public JPort[] ports;
	public int laps = 3;
	public GameManager gameManager;
	public GameObject raceFinishMenu;

	private int nextPort;
	private int lap;
	private bool finished;

	void Start(){
		if(!who){
			who = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
		}
	}

	//True for the next port, which it then advances to, or for one already passed this lap
	public bool PassPort(int nr){
		if(!GameSettings.started || nr > nextPort){
			return false;
		}
		if(nr == nextPort){
			nextPort++;
		}
		return true;
	}

	void OnTriggerEnter(Collider colInfo){
		if(colInfo.attachedRigidbody != who || nextPort < ports.Length){
			return;
		}
		nextPort = 0;
		for(int i = 0; i < ports.Length; i++){
			ports[i].passed = false;
		}
		lap++;

		string raceMode = PlayerPrefs.GetString("raceModePref", "Race");
		if(raceMode == "Race" && lap >= laps){
			ApplyFinishTasks();
		}else if(raceMode == "Elimination" && PlayerPrefs.GetString("elimModePref", "EveryLapElim") == "EveryLapElim"){
			gameManager.EliminateCar();
			if(gameManager.CountCompCars() == 0){
				ApplyFinishTasks();
			}
		}
	}

	//Ends the race once: shows the final place and fades in the race finish menu
	public void ApplyFinishTasks(){
		if(finished){
			return;
		}
		finished = true;
		gameManager.StopUpdatePos();
		TweenAlpha.Begin(raceFinishMenu, 0.2f, 1);
	}
}
