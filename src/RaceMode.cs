/*
 * When the saved raceModePref is TestDrive, turns off every computer car and shows "-/-" as the
 * position; any other mode, including the default Race, changes nothing.
 */
using UnityEngine;

public class RaceMode : MonoBehaviour {
	
	public GameObject[] compCars;
    public GameObject positionCounterGo;

    UILabel positionCounter;

    void Start()
    {
        positionCounter = positionCounterGo.GetComponent<UILabel>(); 
        
        string raceModePref = PlayerPrefs.GetString("raceModePref", "Race");

        if(raceModePref == "TestDrive")
        {
            for (int i = 0; i < compCars.Length; i++)
            {
                compCars[i].SetActive(false);
            }

            positionCounter.text = "-/-";
        }
    }
}
