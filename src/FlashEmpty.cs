/*
 * Runs a flash when the player enters the trigger. The main tonemapper's white and middle grey are
 * driven frame by frame, and the audio pitch dips and recovers. At the end of each Update, two
 * other tonemappers copy the main one's values. When inflash is 1 the flash starts, when it is 2
 * the countdown runs, and when it is 0 the effect is idle.
 */
using UnityEngine;

public class FlashEmpty : MonoBehaviour 
{ 
	public Tonemapping ToneMap;
	public Tonemapping ToneMap2;
	public Tonemapping ToneMap3;
	public AudioSource Audio1;
	public float inflash;
	public float pitch1;
	public float flashup;
	public Transform FPSCpos;
	public Transform Mountains;
	public float timer = 100;  //time before can flash again
	
	void Update () 
	{
	if (inflash == 1)
	{
		flashup = 1;
		Audio1.pitch = 3;
		pitch1 = 2;
		ToneMap.middleGrey = 1;
		// timer counts frames. Once it drops below 100, FPSCpos is moved to Mountains every frame,
		// and once it drops below 1, middle grey is set to 0.
		timer = Random.Range(100, 200);
		if (timer > 400){timer = Random.Range(400, 5000);}
		inflash = 2;
	}
	
	if (inflash == 2)
	{
		if (timer > -2 )
		{
			timer--; 
			if (timer < 1)
			{
				ToneMap.middleGrey = 0;
			}
				
			if (timer < 100)
			{
				FPSCpos.position = Mountains.position;
			}

			if (flashup == 1)
			{
				ToneMap.white = Mathf.MoveTowards(ToneMap.white, 0, 0.05f);
			}
		}
	}
		
	
	if (timer < 0 && inflash != 1)
	{
		ToneMap.middleGrey = Mathf.MoveTowards(ToneMap.middleGrey, 0.19f, 0.01f);
		ToneMap.white = Mathf.MoveTowards(ToneMap.white, 0.94f, 0.005f);
	}
	
	if (ToneMap.white == 0.19)
	{
		inflash = 0;
		timer = 100;
	}
	
	if (pitch1 == 2 && Audio1.pitch > 0f)
	{
		Audio1.pitch -= 0.1f;
	}
	else if (Audio1.pitch < 0.1)
	{
		pitch1 = 1;
	}
	
	if (pitch1 == 1 && Audio1.pitch < 1.0f)
	{
		Audio1.pitch += 0.1f;
	}

	if (pitch1 == 1 && Audio1.pitch > 1.0f)
	{
		pitch1 = 0;
	}
	
	ToneMap2.middleGrey = ToneMap.middleGrey;
	ToneMap3.middleGrey = ToneMap.middleGrey;
	ToneMap2.white = ToneMap.white;
	ToneMap3.white = ToneMap.white;
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			inflash = 1;
		}
	}
		
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			inflash = 2;
		}
	}
}
