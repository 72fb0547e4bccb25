/*
 * At Awake, spawns the car picked by the saved selectedCarPref from the PlayerCars list at the
 * configured position and yaw, raised by a vertical offset for that car. It then sets the static
 * playerExists flag that GameSettings polls to show the map camera, and clears the flag when
 * disabled.
 */
using UnityEngine;

public class InstantiatePlayerCar : MonoBehaviour {

    public float carPosY = 0.295f;
	public float carPosX;
    public float carPosZ;
    public float carRotY;

    Transform playerCar, player;
    public int selectedCarPref;
    Vector3 offset = new Vector3(0F, 0F, 0F);

    public static bool playerExists = false;

    public Transform player_cars;
    PlayerCars player_carsScript;

    void Awake() 
    {
        player_carsScript = player_cars.GetComponent("PlayerCars") as PlayerCars;
        selectedCarPref = PlayerPrefs.GetInt("selectedCarPref", 0);
        // The saved index goes straight into playerCars, so it must lie within that array's
        // bounds.
        playerCar = player_carsScript.playerCars[selectedCarPref];

        // Indices 5 to 12 lift the car by 0.3 to 0.7 units, and every other index uses no offset;
        // e.g. index 7 at the default carPosY of 0.295 spawns at Y 0.895.
        if(selectedCarPref == 0)
        {
            offset = new Vector3(0F, 0F, 0F);
        }
        else if(selectedCarPref == 1)
        {
            offset = new Vector3(0F, 0F, 0F);
        }
        else if(selectedCarPref == 2)
        {
            offset = new Vector3(0F, 0F, 0F);
        }
        else if(selectedCarPref == 3)
        {
            offset = new Vector3(0F, 0F, 0F);
        }
        else if(selectedCarPref == 4)
        {
            offset = new Vector3(0F, 0F, 0F);
        }
        else if(selectedCarPref == 5)
        {
            offset = new Vector3(0F, 0.4F, 0F);
        }
        else if(selectedCarPref == 6)
        {
            offset = new Vector3(0F, 0.3F, 0F);
        }
        else if(selectedCarPref == 7)
        {
            offset = new Vector3(0F, 0.6F, 0F);
        }
        else if(selectedCarPref == 8)
        {
            offset = new Vector3(0F, 0.6F, 0F);
        }
        else if(selectedCarPref == 9)
        {
            offset = new Vector3(0F, 0.6F, 0F);
        }
        else if(selectedCarPref == 10)
        {
            offset = new Vector3(0F, 0.7F, 0F);
        }
        else if(selectedCarPref == 11)
        {
            offset = new Vector3(0F, 0.6F, 0F);
        }
        else if(selectedCarPref == 12)
        {
            offset = new Vector3(0F, 0.6F, 0F);
        }
        else if(selectedCarPref == 13)
        {
            offset = new Vector3(0F, 0F, 0F);
        }
        else 
        {
            offset = new Vector3(0F, 0, 0F);
        }

        // Only the Y angle is set, so the car spawns level and turned by carRotY degrees.
        Instantiate(playerCar, new Vector3(carPosX, carPosY, carPosZ) + offset, Quaternion.Euler(0F, carRotY, 0F));

        playerExists = true;
    }

    void OnDisable()
    {
        // The static flag outlives the scene, so clearing it here keeps the next scene's polling
        // from seeing true before its own car spawns.
        playerExists = false;
    }
}
