using UnityEngine;

/// <summary>
/// The car's gearbox; GameSettings chooses automatic or manual shifting for every car.
/// </summary>
public class Drivetrain : MonoBehaviour {

	public static bool automatic = true;
}
