/*
 * Makes the light's intensity drift toward random targets within pulse of its starting value,
 * choosing a new target and step size each time the current target is reached.
 */
using UnityEngine;

public class SunIntensity : MonoBehaviour {
	 public float pulse = 0.4f;
	 public float speed = 1.0f;
	 
	 public float sunInit = 1.0f;
	 public float sun = 1.0f;
	 public float x = 1.0f;
	 public float y = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		sunInit = light.intensity;
		sun = sunInit + pulse;
		x = sunInit + pulse;
	}
	
	// Update is called once per frame
	void Update () 
	{
		     if(sun == x)
		        NewValues();
		    sun = Mathf.MoveTowards(sun, x, y);
		    light.intensity = sun;
	}
	
	void NewValues(){
		     x = Random.Range(sunInit-pulse, sunInit+pulse);
		     y = Random.Range(0.001f*speed, 0.002f*speed);
	}
}
