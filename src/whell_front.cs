/*
 * Crossfades layered wheel sounds by wheel spin: the last layer whose playVelocity is passed fades
 * toward full and the rest fade out. Each AudioContainer keeps its blend weight in volume. The
 * AudioSource volume multiplies that weight by spin, the layer multiplier, a ground mute and
 * m_volume. With groundOnly, staying off the ground long enough fades the mute to zero. When
 * aDetector.area is 0, every source stops.
 */
using UnityEngine;

public class whell_front : MonoBehaviour {

	public collision_play cp_grcollider;
	
	public Rigidbody m_carbody;
	public Rigidbody m_wheelBody;
	public AudioContainer[] asource;
	public AreaDetector aDetector; 
	float WH_vel;
	int playingLayer;
	
	
	public bool groundOnly;
	private float mute;
	
	public bool rndPitch;
	
	private float detach;
	
	public float rndSeed;
	
	public float m_volume = 1f;
	
	public float blendSpeed1 = 1f;
	public float blendSpeed2 = 1f;
	
	public float rndPitch2 = 1f;
	public float detachTrhld = 0.5f;
	
	void Start () {
		
		mute = 1f;
		
		for(int i = 0; i < asource.Length; i++){
			// Each source starts near rndSeed of its clip length; e.g. length 10 and rndSeed 0.5
			// give 1 to 9 seconds.
			float len1 = asource[i].audio.clip.length;
			float rl1 = Random.Range(len1*(rndSeed-0.4F),len1*(rndSeed+0.4F));
			asource[i].audio.time = Mathf.Clamp(rl1,0,len1);
		}
		
	}
	void Update () {
		
		if(aDetector.area != 0) {
			
			WH_vel = m_wheelBody.angularVelocity.magnitude;
			
			// playingLayer stays -1 when the spin is below every threshold, so all layers fade out.
			playingLayer = -1;
			
			// The last layer in array order whose threshold is passed wins, so sorting layers by
			// rising playVelocity selects the highest one reached.
			for(int i = 0; i < asource.Length; i++){
				
				if(WH_vel > asource[i].playVelocity){
					playingLayer = i;
				}
			}
			
			if(groundOnly){
				if(cp_grcollider.gr == 0F){
					
					// detach rises 1 per second while off the ground, so with detachTrhld 0.5
					// muting starts after half a second.
					detach = Mathf.MoveTowards(detach,10F,1f*Time.deltaTime);
				} else {
					detach = 0F;
				}
				
				if(detach > detachTrhld){
					mute = Mathf.MoveTowards(mute,0F,(15.55f)*Time.deltaTime);
				} else {
					// Unmuting speeds up with higher layers, since playingLayer + 1 multiplies the rate.
					mute = Mathf.MoveTowards(mute,1F,(25.55f)*Time.deltaTime*(playingLayer+1));
				}
			}
			
			for(int i = 0; i < asource.Length; i++){
				
				if(playingLayer == i){
					asource[i].volume = Mathf.MoveTowards(asource[i].volume,1f,(0.55f)*Time.deltaTime*blendSpeed1);
				} else {
					asource[i].volume = Mathf.MoveTowards(asource[i].volume,0f,(0.55f)*Time.deltaTime*blendSpeed2);
				}
				
				// E.g. weight 1, spin 50, volumeMult 1, mute 1 and m_volume 1 give 0.5.
				asource[i].audio.volume = asource[i].volume*(WH_vel*0.01f)*asource[i].volumeMult*mute*m_volume;
				
				
				// Pitch rises with spin: spin 100, pitchVariance 0.5 and pitchShift 1 give 1.25.
				asource[i].audio.pitch = WH_vel*0.005f*asource[i].pitchVariance + asource[i].pitchShift;
				
				if(rndPitch == true)
					asource[i].audio.pitch = WH_vel*0.005f*asource[i].pitchVariance + asource[i].pitchShift*rndPitch2;
				
				if(!asource[i].audio.isPlaying&&asource[i].audio.volume>0){
					
					// A stopped source with an audible volume starts again from a random time in
					// its clip.
					asource[i].audio.time = Random.Range(0F,asource[i].audio.clip.length);
					
					asource[i].audio.Play();
					
					if(rndPitch == true)
						rndPitch2 = Random.Range(1,8);
					}
					
				if(!asource[i].audio.isPlaying&&asource[i].audio.volume==0){
					asource[i].audio.Stop();
					}
			}
		} else {
			for(int i = 0; i < asource.Length; i++){
				if (asource[i].audio.isPlaying) {
					asource[i].audio.Stop ();
				}
			}
		}
	}
}
