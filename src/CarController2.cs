using UnityEngine;

/// <summary>
/// The player's car; GameSettings chooses the speed units and plays the skid sound at GO.
/// </summary>
public class CarController2 : MonoBehaviour {

	public static bool mph;

	public AudioSource skidSound;

	//Plays at the volume of the car sound slider
	public void PlaySkidSound(){
		skidSound.volume = GameSettings.carSoundSlider.value;
		skidSound.Play();
	}
}
