/*
 * Provides static helpers that replace the scene's lightmaps with one texture loaded from
 * Resources while turning fog off, or clear all lightmaps.
 */
using UnityEngine;

public class LMTools
{
	public static bool LoadLightmaps(string lightmapPath)
	{
		LightmapSettings.lightmaps = null;
		RenderSettings.fog = false;
		
		LightmapData[]  lightmaps = new LightmapData[1];
		lightmaps[0] = new LightmapData();
		
   		Texture2D tmpt2D = Resources.Load(lightmapPath) as Texture2D;
		// The loaded texture becomes lightmapFar of the single entry; the method returns true
		// whether or not the load found a texture.
		lightmaps[0].lightmapFar = Resources.Load(lightmapPath) as Texture2D;
		
		LightmapSettings.lightmaps = lightmaps;
		return true;
	}
	
	public static void ClearLightmaps()
	{
		LightmapSettings.lightmaps = null;
	}
}
