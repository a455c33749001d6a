/*
 * Sets a wheel sound from the car's speed and spin while cp_grcollider.gr is 1, and lets volume
 * and pitch sink otherwise.
 */
using UnityEngine;

public class whell1sound : MonoBehaviour {
	
	public collision_play cp_grcollider;
	
	public Rigidbody carbody;
	
	private float old1;
	
	public float vol_mult = 1f;
	
	private float pitch1 = 1f;

	void Update () {
		
		float angularV = carbody.angularVelocity.magnitude;
		
		// Pitch is clamped to 0.8 to 1.2 before use, and each frame moves it by 0.01.
		pitch1 = Mathf.Clamp(pitch1,0.8f,1.2f);
		
		audio.pitch = pitch1;
		
		if(cp_grcollider.gr == 1F){
			
			if(carbody.velocity.magnitude > pitch1){
				pitch1 += 0.01f;
				
				}
			
			// Spin adds up to 0.4 once angular speed passes 2; e.g. angularV 3 adds 0.25.
			audio.volume = carbody.velocity.magnitude*0.0008f*vol_mult + Mathf.Clamp((angularV-2f)*0.25f,0f,0.4f);
			
			} else {
				if(audio.volume > 0){
				audio.volume -= 0.05f;
				}
				
				pitch1 -= 0.01f;
			}
	}
}
