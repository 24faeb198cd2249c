/*
 * Toggles the scene between its baked lightmaps and an alternate set from the inspector by
 * swapping the whole LightmapSettings.lightmaps array.
 */
using UnityEngine;

public class LightSwitch : MonoBehaviour { 
	
	[System.Serializable]
	public class LightmapTexture{
		public Texture2D lightmapDir;
		public Texture2D lightmapLight;
	}

	public Light light;
	public LightmapTexture[] lightmapTexturesOff;

	private bool on = true;
	private int index;
	
	private LightmapData[] lightmapOn;
	private LightmapData[] lightmapOff;

	private void Awake()
	{
		// Captured in Awake, so the lightmaps loaded with the scene count as the on state,
		// matching on = true.
		lightmapOn = LightmapSettings.lightmaps;
		lightmapOff = new LightmapData[lightmapOn.Length];
		
		for (int i = 0; i < lightmapTexturesOff.Length; i++)
		{
			lightmapOff[i] = new LightmapData();
			
			lightmapOff[i].lightmapDir = lightmapTexturesOff[i].lightmapDir;
			lightmapOff[i].lightmapColor = lightmapTexturesOff[i].lightmapLight;
		}
	}
	
	public void Switch()
	{
		on = !on;
		
		LightmapSettings.lightmaps = (on)? lightmapOn : lightmapOff;
	}
}
