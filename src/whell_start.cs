/*
 * Plays a start sound while Up arrow or keypad 8 is held, speed is below 30 and Space is up; past
 * 3 seconds playback jumps back to 2, repeating that last second.
 */
using UnityEngine;

public class whell_start : MonoBehaviour {
	
	public Rigidbody m_carbody;

	void Update () {
	
		if(Input.GetKey(KeyCode.Keypad8) || Input.GetKey(KeyCode.UpArrow)) {
			if(m_carbody.velocity.magnitude < 30 && !Input.GetKey(KeyCode.Space) && !audio.isPlaying){
			audio.Play();
				}
		} else {
			audio.Stop();
		}
		
		if(m_carbody.velocity.magnitude > 30){
			audio.Stop();
		}
		
		if(Input.GetKey(KeyCode.Space)){
			audio.Stop();
		}
	
		if(audio.time > 3){
		audio.time = 2;
		}
	}
}
