/*
 * Passes each image its camera renders through ditherMat, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DitherPost : MonoBehaviour {
	public Material ditherMat;
	
	void OnRenderImage(RenderTexture source, RenderTexture destination) {
		
		Graphics.Blit( source, destination, ditherMat );
		
		
	}
}
