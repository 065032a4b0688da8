/*
 * Fades out every child renderer material whose shader name contains "WaveLight" by lowering its
 * _Alpha property once every interval seconds, so the fade takes about period seconds. When alpha
 * reaches zero, it deactivates the object, resets alpha to 1, swaps sharedMat_Init onto render if
 * one is set, and removes itself.
 */
using System.Collections.Generic;
using UnityEngine;


public class FishFadeOut : MonoBehaviour {
	
	public float period = 1.0f;
	public Renderer render;
	private Renderer[] renderers;
	private List<Material> matList;	
	public Material sharedMat_Init;
	
	
	float currAlpha = 1.0f;
	float step = 0.1f;
	float interval = 0.1f;
	
	void Start () {
		// Alpha lost per tick, for example period 1 and interval 0.1 give step 0.1, which is about
		// ten ticks to reach zero.
		step = (1.0f/period) *interval;
		matList = new List<Material>();
		
		renderers = gameObject.GetComponentsInChildren<Renderer>(true);
		for(int i=0; renderers!=null && i<renderers.Length; i++)
		{
			// Renderer.materials hands back this renderer's own material instances, so the _Alpha
			// changes stay on this object and do not touch shared materials.
			Material[] mats = renderers[i].materials;
			for(int j=0; mats!=null && j<mats.Length; j++){
				
				if(mats[j].shader.name.IndexOf("WaveLight")!=-1 || mats[j].shader.name.IndexOf("WaveLightTwoPass")!=-1)
				{
					matList.Add(mats[j]);
					mats[j].SetFloat("_Alpha",currAlpha);
				}
			}
		}

		Invoke("fadeOut",interval);
	}

	void fadeOut()
	{
		currAlpha -= step;
		if(currAlpha <= 0)
		{
			gameObject.SetActive(false);
			// Alpha is set back to 1 on every collected material before the component destroys
			// itself, so the object is opaque the next time it is activated.
			currAlpha = 1.0f;
			for(int i=0; matList!=null && i<matList.Count; i++)
			{
				matList[i].SetFloat("_Alpha",currAlpha);
			}
			
			if(render!=null){
				render.material = sharedMat_Init;
			}
			
			Destroy(this);
			
		}else{
			for(int i=0; matList!=null && i<matList.Count; i++)
			{
				matList[i].SetFloat("_Alpha",currAlpha);
			}
			
			Invoke("fadeOut",interval);
		}
	}
}
