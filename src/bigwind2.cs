/*
 * Sets volume and pitch from how far this transform moved each physics step, with other curves for
 * chain and FPS, a mute for gravel off land, and silence for the first second.
 */
using UnityEngine;

public class bigwind2 : MonoBehaviour {
	private double vol1;
	private double vol2;
	private double vollock;

	public Vector3 oldpos1;
	
	public double velo2;
	
	public double volume1 = 1;
	public double volumeLim = 1;
	
	public double minvol1;

	public double pitch1 = 1;
	public double unic1 = 1;
	
	public bool chain;
	public bool gravel;
	public bool FPS;
	
	public bool OnLand;
	
	// Use this for initialization
	void Start () {
		
		// Per-instance factor from 0.9 to 1.1 that scales volume and pitch, so copies sound
		// slightly different.
		unic1 = Random.Range(0.9f,1.1f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// vollock counts up to about 2 seconds; while it is below 1, FixedUpdate forces silence.
		if(vollock < 2)
			vollock += Time.deltaTime;
	}
	
	void FixedUpdate () {
		
		// Distance per fixed step, not per second; on the first step oldpos1 still holds its
		// inspector value, and the vollock mute covers that.
		velo2 = Vector3.Distance(oldpos1, transform.position);
		oldpos1 = transform.position;
		
		// Base curve: a step of 0.1 with volume1 and unic1 at 1 gives 0.24 - 0.08 = 0.16.
		audio.volume = (float)velo2*2.4f*(float)volume1*(float)unic1-0.08f;
		audio.pitch = Mathf.Clamp((float)velo2*2.2f,0.5f,1.4f)*(float)unic1;
		
		// Later branches overwrite earlier ones, so FPS beats chain, and the gravel and vollock
		// mutes override both.
		if(chain){
			audio.volume = (float)velo2*2.4f*(float)volume1*(float)unic1;
			audio.pitch = Mathf.Clamp((float)velo2*5f,0.7f,50f)*(float)unic1;
		}
		
		if(FPS){
			audio.volume = Mathf.Clamp((float)velo2*2.4f*(float)velo2*(float)velo2*0.25f*(float)volume1,0f,1f);
			audio.pitch = Mathf.Clamp((float)velo2*2f,0.07f,50f)*(float)unic1;
		}
		
		if(gravel == true && !OnLand){
			audio.volume = 0f;
			}

		if(vollock < 1){
		audio.volume = 0;
		}
		
	}
}
