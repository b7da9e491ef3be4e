/*
 * Scrolls a texture on one of the renderer's materials by adding uvAnimationRate times RM.DT to
 * its offset each LateUpdate.
 */
using UnityEngine;

public class ScrollUVs : MonoBehaviour {
	
		public int materialIndex=0;
		public Vector2 uvAnimationRate = new Vector2(1, 0);
		
		public string textureName = "_MainTex";
		
       Vector2 uvOffset  = Vector2.zero;
	
	
	
	void LateUpdate() 
	{
			// The offset keeps accumulating while the renderer is hidden, so scrolling resumes at
			// the advanced position.
			uvOffset += (uvAnimationRate * RM.DT);
			if(renderer.enabled)
			{
					renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
			}
	}
}
