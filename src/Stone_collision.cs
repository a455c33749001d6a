/*
 * Plays a random impact clip while this rigidbody stays in contact and moves fast enough, with a
 * cooldown kept in played.
 */
using UnityEngine;

public class Stone_collision : MonoBehaviour {
	
	private bool play1;
	
	public AudioClip[] aclips;

	private float played = 1f;
	
	private float multiplier = 1f;
	AudioClip GetAudio()
	{		return aclips[Random.Range(0, aclips.Length)];
	}

	void Update () {
	
		// played rises by 4 per second up to 5; a hit resets it to 2 to 3.5, so the next hit needs
		// 0.125 to 0.5 s.
		played += Time.deltaTime*4;
		played = Mathf.Clamp(played,0F,5F);
		
	}
	
	void OnCollisionStay (Collision collision) {
		
		double loudness = collision.impactForceSum.magnitude*0.02*rigidbody.mass*0.05;
		
		// With mass 10 the speed must pass 10, since 10 × 10 × 0.05 = 5.
		if(rigidbody.velocity.magnitude*rigidbody.mass*0.05*multiplier > 5F && played > 4F){
			
			audio.minDistance = Mathf.Clamp(rigidbody.mass*rigidbody.velocity.magnitude*0.0025F,2F,45F);
			
			audio.volume = (float)(loudness*multiplier);
			
			audio.pitch = Random.Range(0.35F,2F);
			
			audio.PlayOneShot(GetAudio());
			played = Random.Range(2F,3.5F);
		}
	
	}
}
