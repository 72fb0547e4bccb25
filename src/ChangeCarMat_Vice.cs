/*
 * Lets the player flip through MatList materials for a car built from two meshes. OnEnable fades
 * the panel in and restores the index saved under MatNumberVice, with 0 as the default.
 * PrevMaterial and NextMaterial wrap the index, apply the material to both renderers and save at
 * once. OnDisable hides the panel.
 */
using UnityEngine;

public class ChangeCarMat_Vice : MonoBehaviour
{
    public GameObject container;
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;
    private Material CurrentMat;
    public Material[] MatList;
    /// <summary>
    /// Selected MatList index, held between 0 and MatList.Length - 1 by the wrap checks.
    /// </summary>
    private int MatNumberVice;

    private void OnEnable()
    {
        TweenAlpha.Begin(container, 0.2f, 1f);
        this.meshRenderer0 = this.game_objects[0].GetComponent<MeshRenderer>();
        this.meshRenderer1 = this.game_objects[1].GetComponent<MeshRenderer>();
        // Used as a raw array index, so it must still fit the current MatList.
        this.MatNumberVice = PlayerPrefs.GetInt("MatNumberVice", 0);
        this.CurrentMat = this.MatList[this.MatNumberVice];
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
    /// Wraps to the last entry below zero: with 2 materials, 0 becomes 1.
    /// </summary>
    public void PrevMaterial()
    {
        this.MatNumberVice--;
        if (this.MatNumberVice < 0)
        {
            this.MatNumberVice = this.MatList.Length - 1;
        }
        this.CurrentMat = this.MatList[this.MatNumberVice];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        // Saving on each step means the choice survives even though OnDisable does not store it.
        PlayerPrefs.SetInt("MatNumberVice", this.MatNumberVice);
    }

    /// <summary>
    /// Wraps to the first entry past the end: with 2 materials, 1 becomes 0.
    /// </summary>
    public void NextMaterial()
    {
        this.MatNumberVice++;
        if (this.MatNumberVice > this.MatList.Length - 1)
        {
            this.MatNumberVice = 0;
        }
        this.CurrentMat = this.MatList[this.MatNumberVice];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        PlayerPrefs.SetInt("MatNumberVice", this.MatNumberVice);
    }
}
