using UnityEngine;

/// <summary>
/// Gives the attached mesh one material chosen at random from MatList each time the object starts.
/// </summary>
public class ChangeAdBannerMat : MonoBehaviour {

    MeshRenderer meshRenderer;
    Material CurrentMat;
    public Material[] MatList;

    int MatNumber;
    
    void Awake () {
        meshRenderer = gameObject.GetComponent<MeshRenderer>();
    }   

	void Start () {

        //-- Change ad banner material randomly
        // The int overload excludes the upper bound, so any index is valid; MatList must not be
        // empty.
        MatNumber = Random.Range(0, MatList.Length);
        CurrentMat = MatList[MatNumber];

        meshRenderer.material = CurrentMat;

	}

}
