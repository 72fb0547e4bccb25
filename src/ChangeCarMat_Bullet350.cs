/*
 * Cycles the first two objects in game_objects through the materials in MatList. OnEnable fades
 * the panel in and reapplies the index saved under MatNumberBullet350, or 0 if none is saved.
 * PrevMaterial and NextMaterial step the index with wrap-around, apply the material and save the
 * index at once. OnDisable only hides the panel.
 */
using UnityEngine;

public class ChangeCarMat_Bullet350 : MonoBehaviour
{
    public GameObject container;
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;
    private Material CurrentMat;
    public Material[] MatList;
    /// <summary>
    /// Index into MatList for the applied material; kept within 0 to MatList.Length - 1 by the wrap
    /// logic.
    /// </summary>
    private int MatNumberBullet350;

    private void OnEnable()
    {
        TweenAlpha.Begin(container, 0.2f, 1f);
        this.meshRenderer0 = this.game_objects[0].GetComponent<MeshRenderer>();
        this.meshRenderer1 = this.game_objects[1].GetComponent<MeshRenderer>();
        this.MatNumberBullet350 = PlayerPrefs.GetInt("MatNumberBullet350", 0);
        // The saved index is used unchecked, so it must still fall inside MatList.
        this.CurrentMat = this.MatList[this.MatNumberBullet350];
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
    /// Stepping below zero wraps to the last entry: with 4 materials, index 0 becomes 3.
    /// </summary>
    public void PrevMaterial()
    {
        this.MatNumberBullet350--;
        if (this.MatNumberBullet350 < 0)
        {
            this.MatNumberBullet350 = this.MatList.Length - 1;
        }
        this.CurrentMat = this.MatList[this.MatNumberBullet350];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        // Saving on every step keeps the choice even though OnDisable writes nothing.
        PlayerPrefs.SetInt("MatNumberBullet350", this.MatNumberBullet350);
    }

    /// <summary>
    /// Stepping past the end wraps to the first entry: with 4 materials, index 3 becomes 0.
    /// </summary>
    public void NextMaterial()
    {
        this.MatNumberBullet350++;
        if (this.MatNumberBullet350 > this.MatList.Length - 1)
        {
            this.MatNumberBullet350 = 0;
        }
        this.CurrentMat = this.MatList[this.MatNumberBullet350];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        PlayerPrefs.SetInt("MatNumberBullet350", this.MatNumberBullet350);
    }
}
