using UnityEngine;

public class Starting_Screen : MonoBehaviour {
	
	
	//Get progress bar go
	public GameObject progressBarGo;
	
	//private UIProgressBar variable
	private UIProgressBar progressBar;
	
	void Awake(){
			
		//Get progress bar component
		progressBar = progressBarGo.GetComponent<UIProgressBar>();
		
	}
 
	
	void Update () {
		
		// fill the bar
	 if(Application.GetStreamProgressForLevel(1) == 1f) {
      progressBar.value = 1f;
    }
    else {
      progressBar.value = Application.GetStreamProgressForLevel(1);
    }
    
    // Checked every frame, so level 1 loads as soon as it can be loaded.
    if(Application.CanStreamedLevelBeLoaded(1)) {
      Application.LoadLevel(1);
	  
		}
	}
}
