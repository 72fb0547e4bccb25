using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
		
/// <summary>
/// Ranks the player and up to eleven comp cars by waypoint progress every 0.3 s and, in timed
/// elimination, removes the last-placed car once per interval.
/// </summary>
public class GameManager : MonoBehaviour {
	
	
	//Delegate location in hierarchy of the label which displays the position of the player
	public GameObject positionCounterGo;
	private UILabel positionCounter;
	
	public GameObject placeLabelGo;
	private UILabel placeLabel;
	
	//Delegate location in hierarchy of the label which displays the elimination messages
	public GameObject elimMessagesGo;
	private UILabel elimMessages;
	
	//Current level number we are on
	private int currentLevelNr;
	
	//Delegate location in hierarchy, so we are able to use it's methods
	public JFinish finish;
	
	//Location in hierarchy of all the cars in the scene
	public GameObject playerCar;
	public GameObject compCar1;
	public GameObject compCar2;
	public GameObject compCar3;
	public GameObject compCar4;
	public GameObject compCar5;
	public GameObject compCar6;
	public GameObject compCar7;
	public GameObject compCar8;
	public GameObject compCar9;
	public GameObject compCar10;
	public GameObject compCar11;
	
	
	//Variables that will handle my waypointProgressTracker field wich is inside my Script (just a simple setup to make it easier modify)
	private WaypointProgressTracker waypointPT0;
	private WaypointProgressTracker waypointPT1;
	private WaypointProgressTracker waypointPT2;
	private WaypointProgressTracker waypointPT3;
	private WaypointProgressTracker waypointPT4;
	private WaypointProgressTracker waypointPT5;
	private WaypointProgressTracker waypointPT6;
	private WaypointProgressTracker waypointPT7;
	private WaypointProgressTracker waypointPT8;
	private WaypointProgressTracker waypointPT9;
	private WaypointProgressTracker waypointPT10;
	private WaypointProgressTracker waypointPT11;
	
	
	//Variables for storing the float of each car, that will be compared with eachother in order to define positions
	private float Player;
	private float compCar1Float;
	private float compCar2Float;
	private float compCar3Float;
	private float compCar4Float;
	private float compCar5Float;
	private float compCar6Float;
	private float compCar7Float;
	private float compCar8Float;
	private float compCar9Float;
	private float compCar10Float;
	private float compCar11Float;
	
	//Variable that stores the indexes of the cars stored in a arraylist ranked by their floats
	public static int PlayerIndex;
	public static int compCar1Index;
	public static int compCar2Index;
	public static int compCar3Index;
	public static int compCar4Index;
	public static int compCar5Index;
	public static int compCar6Index;
	public static int compCar7Index;
	public static int compCar8Index;
	public static int compCar9Index;
	public static int compCar10Index;
	public static int compCar11Index;
	
	
	//We add all our floats to a array list which we later can sort and check their place, to see their positions.
	private int currentPos = 12;
	private ArrayList myArrayList;
	
	private int nrOfCars;
	private GameObject[] compCars;
	
	private RaceCar myPlayer;
	private RaceCar mycompCar1;
	private RaceCar mycompCar2;
	private RaceCar mycompCar3;
	private RaceCar mycompCar4;
	private RaceCar mycompCar5;
	private RaceCar mycompCar6;
	private RaceCar mycompCar7;
	private RaceCar mycompCar8;
	private RaceCar mycompCar9;
	private RaceCar mycompCar10;
	private RaceCar mycompCar11;
	
	//Counter for knowing the length of my array
	private int myArrayListCount;
	
	//Time that player will have for each person eliminated in timed trial mode
	private float timedElimTime = 50f;
	
	//Bool to stop the elimination when race is finished
	private bool race_finished;
	
	void Start () {
		//Saves the delegate in hierarchy so we can use its methods
		positionCounter = positionCounterGo.GetComponent<UILabel>();
		placeLabel = placeLabelGo.GetComponent<UILabel>();
		elimMessages = elimMessagesGo.GetComponent<UILabel>();
		
		if(PlayerPrefs.GetString("raceModePref", "Race") != "TestDrive"){
			
			// FindGameObjectsWithTag returns only active objects, so eliminated (deactivated) comp
			// cars drop out of this count.
			nrOfCars = CountCompCars() + 1;
			
			//Shows the starting count, this value will change when any car is eliminated
			positionCounter.text = nrOfCars + "/"+ nrOfCars;
			
			//Makes sure its run after the start sequence
			InvokeRepeating("RaceHasStarted", 2f, 0.1f);
			
		}else if(PlayerPrefs.GetString("raceModePref", "Race") == "TestDrive"){
			
			//No need to update positions in testdrive
			positionCounter.text = "-/-";
		
		}
		
		//Gets float for each car using the waypointProgressTracker script
		playerCar = GameObject.FindWithTag("Player");
		waypointPT0 = playerCar.GetComponent<WaypointProgressTracker>();
		
		
		// Runs in every mode, TestDrive included, so all eleven compCar fields must be assigned.
		waypointPT1 = compCar1.GetComponent<WaypointProgressTracker>();
		waypointPT2 = compCar2.GetComponent<WaypointProgressTracker>();
		waypointPT3 = compCar3.GetComponent<WaypointProgressTracker>();
		waypointPT4 = compCar4.GetComponent<WaypointProgressTracker>();
		waypointPT5 = compCar5.GetComponent<WaypointProgressTracker>();
		waypointPT6 = compCar6.GetComponent<WaypointProgressTracker>();
		waypointPT7 = compCar7.GetComponent<WaypointProgressTracker>();
		waypointPT8 = compCar8.GetComponent<WaypointProgressTracker>();
		waypointPT9 = compCar9.GetComponent<WaypointProgressTracker>();
		waypointPT10 = compCar10.GetComponent<WaypointProgressTracker>();
		waypointPT11 = compCar11.GetComponent<WaypointProgressTracker>();
		
		
		
		currentLevelNr = Application.loadedLevel;
		
	}
	
	
	void RaceHasStarted(){
		
		if(GameSettings.started == true){
			TimedElimOptions();
			
			// Position updates begin 5 s after the start is detected. Cancelling the poll makes
			// this branch, and TimedElimOptions, run only once.
			InvokeRepeating("UpdatePosition", 5.0f, 0.3f);
			
			CancelInvoke("RaceHasStarted");
		}
	}
	
	
	private void TimedElimOptions(){
		
		if(PlayerPrefs.GetString("raceModePref", "Race") == "Elimination" && PlayerPrefs.GetString ("elimModePref", "EveryLapElim")=="TimedElim"){
			
			
			//Starts elimination function every x seconds
			InvokeRepeating("EliminateCar", 90f, timedElimTime + 10.0f);
			elimMessages.text = "First elimination in 90 seconds!";
			StartCoroutine(ClearMessageTextFirst());
		}
	}
		
	
	
	//Counts how many compCars are in the scene
	public int CountCompCars(){
		
		compCars = GameObject.FindGameObjectsWithTag("CompCar");
		
		return compCars.Length;
	}
	
	
	//Elimination setup
	//Method to update position of the player at every 0.3f, calcs floats of every car and stores in arrayList
	public void UpdatePosition(){
		Player = waypointPT0.progressDistance;
			
		compCar1Float = waypointPT1.progressDistance;
		compCar2Float = waypointPT2.progressDistance;
		compCar3Float = waypointPT3.progressDistance;
		compCar4Float = waypointPT4.progressDistance;
		compCar5Float = waypointPT5.progressDistance;
		compCar6Float = waypointPT6.progressDistance;
		compCar7Float = waypointPT7.progressDistance;
		compCar8Float = waypointPT8.progressDistance;
		compCar9Float = waypointPT9.progressDistance;
		compCar10Float = waypointPT10.progressDistance;
		compCar11Float = waypointPT11.progressDistance;
			
		//Greatest number gives better position
		myArrayList = new ArrayList();
		
		myPlayer = new RaceCar(Player, "Player");
		mycompCar1 = new RaceCar(compCar1Float, "compCar1");
		mycompCar2 = new RaceCar(compCar2Float, "compCar2");
		mycompCar3 = new RaceCar(compCar3Float, "compCar3");
		mycompCar4 = new RaceCar(compCar4Float, "compCar4");
		mycompCar5 = new RaceCar(compCar5Float, "compCar5");
		mycompCar6 = new RaceCar(compCar6Float, "compCar6");
		mycompCar7 = new RaceCar(compCar7Float, "compCar7");
		mycompCar8 = new RaceCar(compCar8Float, "compCar8");
		mycompCar9 = new RaceCar(compCar9Float, "compCar9");
		mycompCar10 = new RaceCar(compCar10Float, "compCar10");
		mycompCar11 = new RaceCar(compCar11Float, "compCar11");
		
		
		//Only adds the CompCars that still exist
		myArrayList.Add(myPlayer);
		if(compCar1.activeInHierarchy){
			myArrayList.Add(mycompCar1);
		}
		if(compCar2.activeInHierarchy){
			myArrayList.Add(mycompCar2);
		}
		if(compCar3.activeInHierarchy){
			myArrayList.Add(mycompCar3);
		}
		if(compCar4.activeInHierarchy){
			myArrayList.Add(mycompCar4);
		}
		if(compCar5.activeInHierarchy){
			myArrayList.Add(mycompCar5);
		}
		if(compCar6.activeInHierarchy){
			myArrayList.Add(mycompCar6);
		}
		if(compCar7.activeInHierarchy){
			myArrayList.Add(mycompCar7);
		}
		if(compCar8.activeInHierarchy){
			myArrayList.Add(mycompCar8);
		}
		if(compCar9.activeInHierarchy){
			myArrayList.Add(mycompCar9);
		}
		if(compCar10.activeInHierarchy){	
			myArrayList.Add(mycompCar10);
		}
		if(compCar11.activeInHierarchy){			
			myArrayList.Add(mycompCar11);
		}
		
		
		
		
		
		//Sorts the list in ascending ordering
		myArrayList.Sort();
		
		//The last element in the ascending list has the greatest number, so it is in place 1
		myArrayListCount = myArrayList.Count;
		
		
		// Position is Count minus index. With 8 cars and PlayerIndex 5, the player is 3rd, shown
		// as "3/8".
		PlayerIndex = myArrayList.IndexOf(myPlayer);
		
		compCar1Index = myArrayList.IndexOf(mycompCar1);
		compCar2Index = myArrayList.IndexOf(mycompCar2);
		compCar3Index = myArrayList.IndexOf(mycompCar3);
		compCar4Index = myArrayList.IndexOf(mycompCar4);
		compCar5Index = myArrayList.IndexOf(mycompCar5);
		compCar6Index = myArrayList.IndexOf(mycompCar6);
		compCar7Index = myArrayList.IndexOf(mycompCar7);
		compCar8Index = myArrayList.IndexOf(mycompCar8);
		compCar9Index = myArrayList.IndexOf(mycompCar9);
		compCar10Index = myArrayList.IndexOf(mycompCar10);
		compCar11Index = myArrayList.IndexOf(mycompCar11);
		
		if(PlayerIndex == myArrayListCount-1){
			
			currentPos = 1;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-2){
			
			currentPos = 2;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-3){
			
			currentPos = 3;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-4){
			
			currentPos = 4;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-5){
			
			currentPos = 5;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-6){
			
			currentPos = 6;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-7){
			
			currentPos = 7;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-8){
			
			currentPos = 8;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-9){
			
			currentPos = 9;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-10){
			
			currentPos = 10;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-11){
			
			currentPos = 11;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}else if(PlayerIndex == myArrayListCount-12){
			
			currentPos = 12;
			positionCounter.text = currentPos + "/"+ myArrayListCount;
			
		}
		
	}
	
	
	//Method that eliminates the car in last place
	public void EliminateCar(){
		
		// The indices come from the last UpdatePosition, up to 0.3 s old. The player is checked
		// first, and only while another car remains.
		nrOfCars = CountCompCars() + 1;
		
		if(PlayerIndex == 0 && nrOfCars > 1){	
			elimMessages.text = "You were eliminated!";
			
			finish.ApplyFinishTasks();
			race_finished = true;
			CancelInvoke("EliminateCar");
			
		}else if(compCar1.activeInHierarchy && compCar1Index == 0){
			compCar1.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar2.activeInHierarchy && compCar2Index == 0){
			compCar2.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar3.activeInHierarchy && compCar3Index == 0){
			compCar3.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar4.activeInHierarchy && compCar4Index == 0){
			compCar4.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar5.activeInHierarchy && compCar5Index == 0){
			compCar5.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar6.activeInHierarchy && compCar6Index == 0){
			compCar6.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";
			
		}else if(compCar7.activeInHierarchy && compCar7Index == 0){
			compCar7.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar8.activeInHierarchy && compCar8Index == 0){
			compCar8.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar9.activeInHierarchy && compCar9Index == 0){
			compCar9.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar10.activeInHierarchy && compCar10Index == 0){
			compCar10.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";

		}else if(compCar11.activeInHierarchy && compCar11Index == 0){
			
			compCar11.SetActive(false);
			elimMessages.text = "Comp Car was eliminated!";
		}
		
		// Recounted after the deactivation, so when only the player remains the race finishes with
		// the player as the sole car.
		nrOfCars = CountCompCars() + 1;
		
		// race_finished stops ApplyFinishTasks from running twice in the same call that eliminated
		// the player.
		if(nrOfCars == 1 && PlayerPrefs.GetString("elimModePref", "EveryLapElim") == "TimedElim" && !race_finished){
			finish.ApplyFinishTasks();	
			race_finished = true;
			CancelInvoke("EliminateCar");
		}
		
		// Runs even after the race has finished, so the elimination message is still cleared.
		StartCoroutine(ClearMessageText());
		
	
	}
	
	//ClearsMessageText after certain time, and shows how much time until next elimination
	IEnumerator ClearMessageText(){
		
		// Timeline after each elimination: clear at 10 s, show the next-elimination notice at 11
		// s, clear again at 16 s.
		yield return new WaitForSeconds(10.0f);	
		elimMessages.text = string.Empty;
		
		// Wait a second before showing the time until the next elimination
		yield return new WaitForSeconds(1.0f);
		
		nrOfCars = CountCompCars() + 1;
		
		
			// The notice always reports timedElimTime, and appears only while cars remain and the
			// race is running.
			if(nrOfCars > 1 && PlayerPrefs.GetString ("elimModePref", "EveryLapElim")=="TimedElim" && !race_finished){
			elimMessages.text = "Next elimination in " + timedElimTime + " seconds";
		}
		
		yield return new WaitForSeconds(5.0f);
		// Clear elim message
		elimMessages.text = string.Empty;
		
	}
	
	// Clears elim message after x seconds
	IEnumerator ClearMessageTextFirst(){
		
		yield return new WaitForSeconds(10.0f);
		elimMessages.text = string.Empty;
		
	}
	
	//Shows the final place and stops Update Position
	//This is for finish script to be able to use Stop!
	public void StopUpdatePos(){
		if(currentPos==1)
		{
			placeLabel.text = "1 st";
		}	
		
		else if(currentPos==2)
		{
			placeLabel.text = "2 nd";
		}
		
		else if(currentPos==3)
		{
			placeLabel.text = "3 rd";
		}
		
		else if(currentPos==4)	
		{
			placeLabel.text = "4 th";
		}	
		
		else if(currentPos==5)	
		{
			placeLabel.text = "5 th";
		}	

		else if(currentPos==6)	
		{
			placeLabel.text = "6 th";
		}	

		else if(currentPos==7)	
		{
			placeLabel.text = "7 th";
		}	

		else if(currentPos==8)	
		{
			placeLabel.text = "8 th";
		}	
		
		else if(currentPos==9)	
		{
			placeLabel.text = "9 th";
		}	

		else if(currentPos==10)	
		{
			placeLabel.text = "10 th";
		}	

		else if(currentPos==11)	
		{
			placeLabel.text = "11 th";
		}	


		else if(currentPos==12)	
		{
			placeLabel.text = "12 th";
		}	
		
		//Finaly Stop Update
		CancelInvoke("UpdatePosition");
	}
	
}
