/*
 * Mirrors this camera's image left to right and reverses face culling only while this camera
 * renders.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
public class InvertCamera : MonoBehaviour {
	void OnPreCull(){
		camera.ResetWorldToCameraMatrix();
        camera.ResetProjectionMatrix();
        // Resetting first keeps the mirror scale from compounding on every frame; the negative x
        // scale flips triangle winding, which the backfacing switch below offsets.
        camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(new Vector3(-1,1,1));
  	}
  
	void OnPreRender(){
    	GL.SetRevertBackfacing(true); 
  	}
 
	void OnPostRender(){ 
    	GL.SetRevertBackfacing(false);
  	}
}
