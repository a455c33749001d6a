/*
 * Darkens the scene while the player is inside the trigger and restores it after exit. When
 * inbunker is 1, fog density, rtLight intensity and ambient colour are lowered each frame. When it
 * is 2, they are raised back toward fixed targets. These values are global RenderSettings, so
 * other scripts that write them in the same frame compete with this one.
 */
using UnityEngine;


public class Fog_bunker : MonoBehaviour 
{
public int inbunker;
	
	public double timer;
	public Light rtLight;

	void Update () 
	{
		if (inbunker == 1)
		{
            if (RenderSettings.fogDensity > 0.001)
			{
				RenderSettings.fogDensity =  RenderSettings.fogDensity -0.00002f;
			}
			
			if (rtLight.intensity > 0.5)
			{
				rtLight.intensity = rtLight.intensity - 0.05f;
			}
			
			if (rtLight.intensity < 0.5)
			{
				rtLight.intensity = 0.05f;
			}
			
			// Color is a struct, so the channels are stepped by 0.001 on a copy that is then
			// written back.
			var ambi = new Color(RenderSettings.ambientLight.r,RenderSettings.ambientLight.g,RenderSettings.ambientLight.b);
			
			if (RenderSettings.ambientLight.r > 0)
			{
				ambi.r = ambi.r - 0.001f;
			}
			
			if (RenderSettings.ambientLight.g > 0)
			{
				ambi.g = ambi.g - 0.001f;
			}
			
			if (RenderSettings.ambientLight.b > 0)
			{
				ambi.b = ambi.b - 0.001f;
			}
			
			RenderSettings.ambientLight = ambi;
		}
		
		else if (inbunker == 2)
		{
			timer = timer + 1;
			RenderSettings.fogDensity = Mathf.MoveTowards(RenderSettings.fogDensity, 0.002f, 0.00001f);
			
			if (rtLight.intensity < 1.8)
			{
				rtLight.intensity = rtLight.intensity + 0.01f;
			}
			
			var ambi = new Color(RenderSettings.ambientLight.r,RenderSettings.ambientLight.g,RenderSettings.ambientLight.b);
			
			if (RenderSettings.ambientLight.r < 0.1568)
			{
				ambi.r = ambi.r + 0.001f;
			}
			
			if (RenderSettings.ambientLight.g < 0.1921)
			{
				ambi.g = ambi.g + 0.001f;
			}
			
			if (RenderSettings.ambientLight.b < 0.2078)
			{
				ambi.b = ambi.b + 0.001f;
			}
			
			RenderSettings.ambientLight = ambi;
			
			// The exit phase ends at density 0.002 or after 2000 frames. For example, starting
			// from 0.001 at 0.00001 per frame, the density arrives after 100 frames.
			if (RenderSettings.fogDensity == 0.002 || timer > 2000)
			{
				inbunker = 0;
				timer = 0;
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
