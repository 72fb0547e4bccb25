/*
 * Shows a GUI window titled CAR PAINT whose < and > buttons cycle a two-mesh car through MatList.
 * OnEnable applies the index saved under MatNumberRebel, or 0 if none is saved. Each click wraps
 * the index, saves it and starts a coroutine that applies the new material to both meshes 0.1
 * seconds later.
 */
using System.Collections;
using UnityEngine;

public class ChangeCarMat_Rebel : MonoBehaviour
{
    public GUISkin gameSkin;
    public GameObject[] game_objects;
    private MeshRenderer meshRenderer0;
    private MeshRenderer meshRenderer1;
    private Material CurrentMat;
    public Material[] MatList;
    /// <summary>
    /// Index into MatList, kept between 0 and MatList.Length - 1 by the button handlers.
    /// </summary>
    private int MatNumberRebel;

    private void OnEnable()
    {
        this.meshRenderer0 = this.game_objects[0].GetComponent<MeshRenderer>();
        this.meshRenderer1 = this.game_objects[1].GetComponent<MeshRenderer>();
        this.MatNumberRebel = PlayerPrefs.GetInt("MatNumberRebel", 0);
        // The saved index is not range-checked, so it must still be valid for MatList.
        this.CurrentMat = this.MatList[this.MatNumberRebel];
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
    }

    private void OnGUI()
    {
        GUI.skin = this.gameSkin;
        // OnGUI runs on every GUI event, so the window is rebuilt each time; the window ID 1 must
        // differ from other GUI.Window IDs in use.
        GUI.Window(1, new Rect(10f, 10f, 180f, 50f), this.WindowFunctionColor, "CAR PAINT");
    }

    private void WindowFunctionColor(int windowID)
    {
        GUI.skin = this.gameSkin;
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Space(1f);
        GUILayout.BeginHorizontal();
        // GUILayout.Button is true only for the event in which the click lands, so each click
        // moves the index once; below zero it wraps to the last entry.
        if (GUILayout.Button("<"))
        {
            this.MatNumberRebel--;
            if (this.MatNumberRebel < 0)
            {
                this.MatNumberRebel = this.MatList.Length - 1;
            }
            this.CurrentMat = this.MatList[this.MatNumberRebel];
            // The coroutine reads CurrentMat when it resumes, not now, so two clicks within 0.1
            // seconds both apply the later choice.
            this.StartCoroutine(this.Wait());
            PlayerPrefs.SetInt("MatNumberRebel", this.MatNumberRebel);
        }
        if (GUILayout.Button(">"))
        {
            this.MatNumberRebel++;
            // Past the end wraps to the first entry: with 4 materials, index 3 becomes 0.
            if (this.MatNumberRebel > this.MatList.Length - 1)
            {
                this.MatNumberRebel = 0;
            }
            this.CurrentMat = this.MatList[this.MatNumberRebel];
            this.StartCoroutine(this.Wait());
            PlayerPrefs.SetInt("MatNumberRebel", this.MatNumberRebel);
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        // Applies whatever CurrentMat holds after the delay to both meshes.
        this.meshRenderer0.material = this.CurrentMat;
        this.meshRenderer1.material = this.CurrentMat;
    }
}
