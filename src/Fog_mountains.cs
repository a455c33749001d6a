/*
 * Drives TR1's grass waving strength and the global fog toward one set of targets while the player
 * is inside the trigger (inbunker 1), and toward another set after exit (inbunker 2). Each value
 * is stepped with MoveTowards every frame.
 */
using UnityEngine;

public class Fog_mountains : MonoBehaviour 
{
	public int inbunker;

	public Terrain TR1;
	public bool setWind = true;

	void Update () 
	{
		if (inbunker == 1)
		{
			TR1.terrainData.wavingGrassStrength = Mathf.MoveTowards(TR1.terrainData.wavingGrassStrength, 0.7f, 0.1f);

          RenderSettings.fogDensity=Mathf.MoveTowards(RenderSettings.fogDensity, 0.0002f, 0.0001f);
			RenderSettings.fogColor = new Color(Mathf.MoveTowards(RenderSettings.fogColor.r, 0.4784f, 0.01f), Mathf.MoveTowards(RenderSettings.fogColor.g, 0.5764f, 0.01f), Mathf.MoveTowards(RenderSettings.fogColor.b, 0.6627f, 0.01f), Mathf.MoveTowards(RenderSettings.fogColor.a, 1f, 0.01f));
		}
		
		else if (inbunker == 2)
		{
			TR1.terrainData.wavingGrassStrength = Mathf.MoveTowards(TR1.terrainData.wavingGrassStrength, 0.1f, 0.1f);

			RenderSettings.fogDensity=Mathf.MoveTowards(RenderSettings.fogDensity, 0.0005f, 0.00001f);
			// Unlike the per-channel steps of 0.01 above, Vector4.MoveTowards limits the whole
			// RGBA step to a length of 0.001.
			RenderSettings.fogColor = Vector4.MoveTowards(RenderSettings.fogColor, new Color(0.4784f, 0.4764f, 0.3627f, 1f), 0.001f);
			
			// Once density has reached 0.0005 the zone stops driving the fog.
			if (RenderSettings.fogDensity == 0.0005f)
			{
				inbunker = 0;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			inbunker = 1;
		}
	}
		
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			inbunker = 2;
		}
	}
}
