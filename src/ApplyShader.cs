/*
 * Gives every shared material on this renderer the shader found by its own current name,
 * collecting all the names before assigning any.
 */
using UnityEngine;

public class ApplyShader : MonoBehaviour {
	Material[] thisMaterial;
	string[] shaders;
	
	void Start () {
		thisMaterial = renderer.sharedMaterials;
		shaders = new string[thisMaterial.Length];
		for (var t=0;t<thisMaterial.Length;t++) {
			shaders[t] = thisMaterial[t].shader.name;
		}
		
		for (var i=0;i<thisMaterial.Length;i++) {
			thisMaterial[i].shader = Shader.Find(shaders[i]);
		}
	}
}
