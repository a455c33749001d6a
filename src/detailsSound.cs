/*
 * Plays one random clip at a randomized volume each time the FORWARD axis reaches exactly 1; trig
 * blocks repeats until the axis drops.
 */
using UnityEngine;

public class detailsSound : MonoBehaviour {
	
	public AudioClip[] aclips;
	
	public float volVar;
	
	private bool trig;
	
	public float m_volume = 1f;
	
	AudioClip GetAudio()
	{
		
		return aclips[Random.Range(0, aclips.Length)];
	}
		
	void Start () {
		

	}
	void Update () 
	{
		if(Input.GetAxis("FORWARD") == 1F)
		{
			
			if(!trig)
			{
				audio.volume = Random.Range (1f - volVar, 1f) * m_volume;
				audio.PlayOneShot(GetAudio());
				trig = true;
			}
		}else{
			trig = false;
		}

	}
}
