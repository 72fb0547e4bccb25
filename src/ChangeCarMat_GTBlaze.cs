/*
 * Lets the player cycle a two-mesh car through the materials in MatList. Enabling fades in the
 * panel and restores the index stored under MatNumberGTBlaze, defaulting to 0. PrevMaterial and
 * NextMaterial wrap the index, apply the new material to both meshes and save it immediately.
 * Disabling hides the panel.
 */
using UnityEngine;

public class ChangeCarMat_GTBlaze : MonoBehaviour
{
    public GameObject container;
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;
    private Material CurrentMat;
    public Material[] MatList;
    /// <summary>
    /// Current position in MatList; the wrap logic keeps it between 0 and MatList.Length - 1.
    /// </summary>
    private int MatNumberGTBlaze;

    private void OnEnable()
    {
        TweenAlpha.Begin(container, 0.2f, 1f);
        this.meshRenderer0 = this.game_objects[0].GetComponent<MeshRenderer>();
        this.meshRenderer1 = this.game_objects[1].GetComponent<MeshRenderer>();
        // Used without a range check, so MatList must still hold at least this many entries plus
        // one.
        this.MatNumberGTBlaze = PlayerPrefs.GetInt("MatNumberGTBlaze", 0);
        this.CurrentMat = this.MatList[this.MatNumberGTBlaze];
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
    /// Below zero wraps to the end: with 5 materials, index 0 becomes 4.
    /// </summary>
    public void PrevMaterial()
    {
        this.MatNumberGTBlaze--;
        if (this.MatNumberGTBlaze < 0)
        {
            this.MatNumberGTBlaze = this.MatList.Length - 1;
        }
        this.CurrentMat = this.MatList[this.MatNumberGTBlaze];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        // Stored at once, so OnDisable needs no save of its own.
        PlayerPrefs.SetInt("MatNumberGTBlaze", this.MatNumberGTBlaze);
    }

    /// <summary>
    /// Past the end wraps to the start: with 5 materials, index 4 becomes 0.
    /// </summary>
    public void NextMaterial()
    {
        this.MatNumberGTBlaze++;
        if (this.MatNumberGTBlaze > this.MatList.Length - 1)
        {
            this.MatNumberGTBlaze = 0;
        }
        this.CurrentMat = this.MatList[this.MatNumberGTBlaze];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        PlayerPrefs.SetInt("MatNumberGTBlaze", this.MatNumberGTBlaze);
    }
}
