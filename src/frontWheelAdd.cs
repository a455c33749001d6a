/*
 * Plays a random clip at a randomized volume when a collider tagged TR enters the trigger and
 * nothing is playing; any trigger exit rearms it.
 */
using UnityEngine;

public class frontWheelAdd : MonoBehaviour {

	private bool trig1;
	
	public float volvar1; 
	
	public AudioClip[] aclips = new AudioClip[5];
	
	public float m_volume = 1f;

	
	AudioClip GetAudio()
		{
		
			return aclips[Random.Range(0, aclips.Length)];
		}
		
	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "TR" && audio.isPlaying == false && trig1 ==false){
		audio.volume = Random.Range (1f - volvar1, 1f) * m_volume;
		audio.PlayOneShot(GetAudio());
		trig1 = true;
		}	
	}

	void OnTriggerExit(Collider other) {
	
		trig1 = false;
	}
}
