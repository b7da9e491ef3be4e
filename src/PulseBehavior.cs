/*
 * Swells the object, white with a plain shader, to 1.9 times its scale, then shrinks it back while
 * fading toward the original colour, and restores scale, shader and texture.
 */
using UnityEngine;
using System.Collections;

public class PulseBehavior : MonoBehaviour {
	
	Transform _transform;
	Vector3 orginalSize;
	Shader orginalShader;
	Texture orginalTexture;
	Color orginalColor;
	bool done;
	
	void Start () {
		_transform = transform;
		orginalSize = _transform.localScale;
		orginalShader = _transform.renderer.material.shader;
		orginalColor = _transform.renderer.material.color;
		orginalTexture = _transform.renderer.material.mainTexture;
		renderer.material.shader= Shader.Find ("Custom/SuperSimpleNoCull");
		renderer.material.color = Color.white;
	}

	
	void Update(){
		if(_transform.localScale.x <orginalSize.x *1.9f && !done){
			
			// Grows 5 percent per 0.01 s of frame time, compounding from 1x to 1.9x in roughly
			// 0.13 seconds.
			_transform.localScale += (_transform.localScale)*5f*Time.deltaTime;
			if(_transform.localScale.x >=orginalSize.x * 1.9f){
				done = true;
				StartCoroutine(Srink());
			}
		}
	}
	
	IEnumerator Srink(){
		while(true){
			
			// The blend uses absolute scale: at x 1.8, t is 0.4; at 1.65 or less the original
			// colour is reached.
			renderer.material.color =Color.Lerp(Color.white,orginalColor,(1.9f -_transform.localScale.x)*4f);
			_transform.localScale /= 1.055f;
			if(_transform.localScale.x < orginalSize.x ){
				_transform.localScale = orginalSize;
				renderer.material.shader = orginalShader;
				renderer.material.mainTexture = orginalTexture;
				yield break;
			}
			yield return null;
		}
	}
	
	
}
