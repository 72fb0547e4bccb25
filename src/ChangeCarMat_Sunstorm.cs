/*
 * Switches the first two objects in game_objects among the materials in MatList. OnEnable fades in
 * the panel and applies the index stored under MatNumberSunstorm, defaulting to 0. PrevMaterial
 * and NextMaterial wrap the index, update both meshes and store the index right away. OnDisable
 * hides the panel and saves nothing.
 */
using UnityEngine;

public class ChangeCarMat_Sunstorm : MonoBehaviour
{
    public GameObject container;
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;
    private Material CurrentMat;
    public Material[] MatList;
    /// <summary>
    /// Current MatList index; both step methods keep it within 0 to MatList.Length - 1.
    /// </summary>
    private int MatNumberSunstorm;

    private void OnEnable()
    {
        TweenAlpha.Begin(container, 0.2f, 1f);
        this.meshRenderer0 = this.game_objects[0].GetComponent<MeshRenderer>();
        this.meshRenderer1 = this.game_objects[1].GetComponent<MeshRenderer>();
        this.MatNumberSunstorm = PlayerPrefs.GetInt("MatNumberSunstorm", 0);
        // No range check is made here, so the stored index must match the current list.
        this.CurrentMat = this.MatList[this.MatNumberSunstorm];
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
    /// Going below zero lands on the last material: with 6 materials, 0 becomes 5.
    /// </summary>
    public void PrevMaterial()
    {
        this.MatNumberSunstorm--;
        if (this.MatNumberSunstorm < 0)
        {
            this.MatNumberSunstorm = this.MatList.Length - 1;
        }
        this.CurrentMat = this.MatList[this.MatNumberSunstorm];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        // The selection is saved per click, since disabling does not save it.
        PlayerPrefs.SetInt("MatNumberSunstorm", this.MatNumberSunstorm);
    }

    /// <summary>
    /// Going past the end returns to material 0: with 6 materials, 5 becomes 0.
    /// </summary>
    public void NextMaterial()
    {
        this.MatNumberSunstorm++;
        if (this.MatNumberSunstorm > this.MatList.Length - 1)
        {
            this.MatNumberSunstorm = 0;
        }
        this.CurrentMat = this.MatList[this.MatNumberSunstorm];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        PlayerPrefs.SetInt("MatNumberSunstorm", this.MatNumberSunstorm);
    }
}
