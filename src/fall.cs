/*
 * When any collider enters the trigger, plays a random clip at a random pitch from 0.25 to 3,
 * unless a sound is already playing.
 */
using UnityEngine;

public class fall : MonoBehaviour {

	public AudioClip[] m_audioBank;

	AudioClip GetAudio()
	{

		return m_audioBank[Random.Range(0, m_audioBank.Length)];
	}

	void Start () {

	
	}
	void Update () {
	
	}
	void OnTriggerEnter (Collider other) {
		if(audio.isPlaying == false){
			
			audio.pitch = Random.Range(0.25f,3f);
			audio.PlayOneShot(GetAudio());
		}	
		
	}
}
