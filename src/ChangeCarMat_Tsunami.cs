/*
 * Cycles a car's two meshes through MatList and keeps the choice in PlayerPrefs under
 * MatNumberTsunami. When enabled, it fades in the panel and reapplies the stored index, or 0 if
 * none is stored. The step methods wrap the index at both ends, apply the material and save it
 * immediately. When disabled, it only hides the panel.
 */
using UnityEngine;

public class ChangeCarMat_Tsunami : MonoBehaviour
{
    public GameObject container;
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;
    private Material CurrentMat;
    public Material[] MatList;
    /// <summary>
    /// Which MatList entry is applied; always wrapped into 0 to MatList.Length - 1 by the step
    /// methods.
    /// </summary>
    private int MatNumberTsunami;

    private void OnEnable()
    {
        TweenAlpha.Begin(container, 0.2f, 1f);
        this.meshRenderer0 = this.game_objects[0].GetComponent<MeshRenderer>();
        this.meshRenderer1 = this.game_objects[1].GetComponent<MeshRenderer>();
        // Indexed directly, so the stored value must still be inside MatList.
        this.MatNumberTsunami = PlayerPrefs.GetInt("MatNumberTsunami", 0);
        this.CurrentMat = this.MatList[this.MatNumberTsunami];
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
    /// Wraps downward: with 4 materials, index 0 becomes 3.
    /// </summary>
    public void PrevMaterial()
    {
        this.MatNumberTsunami--;
        if (this.MatNumberTsunami < 0)
        {
            this.MatNumberTsunami = this.MatList.Length - 1;
        }
        this.CurrentMat = this.MatList[this.MatNumberTsunami];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        // Immediate save, because OnDisable does not persist the index.
        PlayerPrefs.SetInt("MatNumberTsunami", this.MatNumberTsunami);
    }

    /// <summary>
    /// Wraps upward: with 4 materials, index 3 becomes 0.
    /// </summary>
    public void NextMaterial()
    {
        this.MatNumberTsunami++;
        if (this.MatNumberTsunami > this.MatList.Length - 1)
        {
            this.MatNumberTsunami = 0;
        }
        this.CurrentMat = this.MatList[this.MatNumberTsunami];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
        PlayerPrefs.SetInt("MatNumberTsunami", this.MatNumberTsunami);
    }
}
