using UnityEngine;

/// <summary>
/// The car prefabs, indexed as the garage numbers them (selectedCarPref).
/// </summary>
public class PlayerCars : MonoBehaviour {

	public Transform[] playerCars;
}
