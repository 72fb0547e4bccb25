/*
 * Awake caches the MeshRenderers of the first two listed objects; Start, which runs after Awake,
 * reads the saved Vice material index and assigns that MatList entry to both.
 */
using UnityEngine;

public class ChangeCarMat_ViceGame : MonoBehaviour 
{
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;

    private Material CurrentMat;
    public Material[] MatList;

    private int MatNumberVice;

    void Awake () 
    {
         meshRenderer0 = game_objects[0].GetComponent<MeshRenderer>();
         meshRenderer1 = game_objects[1].GetComponent<MeshRenderer>();
    }

    void Start()
    {
		// Defaults to 0; a saved index of 1 needs at least two materials in MatList.
		MatNumberVice = PlayerPrefs.GetInt("MatNumberVice", 0);
		
        CurrentMat = MatList[MatNumberVice];	
            
        meshRenderer0.material = CurrentMat;
        meshRenderer1.material = CurrentMat;

    }
}
