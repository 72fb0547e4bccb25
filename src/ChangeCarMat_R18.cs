/*
 * Steps the first two objects in game_objects through MatList and remembers the choice under
 * MatNumberR18. OnEnable fades the panel in and applies the saved index, or 0 if none exists.
 * PrevMaterial and NextMaterial wrap around the list, apply the result to both meshes and persist
 * it on each call. OnDisable hides the panel.
 */
using UnityEngine;

public class ChangeCarMat_R18 : MonoBehaviour
{
    public GameObject container;
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;
    private Material CurrentMat;
    public Material[] MatList;
    /// <summary>
    /// Index of the applied material, kept in 0 to MatList.Length - 1 by both step methods.
    /// </summary>
    private int MatNumberR18;

    private void OnEnable()
    {
        TweenAlpha.Begin(container, 0.2f, 1f);
        this.meshRenderer0 = this.game_objects[0].GetComponent<MeshRenderer>();
        this.meshRenderer1 = this.game_objects[1].GetComponent<MeshRenderer>();
        // Applied without bounds checking, so a saved index must still exist in MatList.
        this.MatNumberR18 = PlayerPrefs.GetInt("MatNumberR18", 0);
        this.CurrentMat = this.MatList[this.MatNumberR18];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
    }

    private void OnDisable()
    {
        if (this.container != null)
        {
            TweenAlpha.Begin(this.container, 0f, 0f);
        }
    }

    /// <summary>
    /// Wraps from the first entry to the last: with 3 materials, 0 becomes 2.
    /// </summary>
    public void PrevMaterial()
    {
        this.MatNumberR18--;
        if (this.MatNumberR18 < 0)
        {
            this.MatNumberR18 = this.MatList.Length - 1;
        }
        this.CurrentMat = this.MatList[this.MatNumberR18];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        PlayerPrefs.SetInt("MatNumberR18", this.MatNumberR18);
    }

    /// <summary>
    /// Wraps from the last entry to the first: with 3 materials, 2 becomes 0.
    /// </summary>
    public void NextMaterial()
    {
        this.MatNumberR18++;
        if (this.MatNumberR18 > this.MatList.Length - 1)
        {
            this.MatNumberR18 = 0;
        }
        this.CurrentMat = this.MatList[this.MatNumberR18];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        // Persisting on each step is what keeps the selection, since OnDisable saves nothing.
        PlayerPrefs.SetInt("MatNumberR18", this.MatNumberR18);
    }
}
