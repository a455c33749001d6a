/*
 * Fades a looping brake sound in while the matching brake axis is fully pressed, the car is faster
 * than 2.4 and the wheel spins between 1 and 55. Otherwise it fades out.
 */
using UnityEngine;

public class brake : MonoBehaviour {
	
	public Rigidbody m_wheelBody;
	public Rigidbody m_car;
	public AudioClip[] m_audioBank;

	
	private float vol;

public bool backWheel;
// Use this for initialization
	void Start () {
		
		// Only the first clip in m_audioBank is used.
		audio.clip = m_audioBank[0];

		if(audio.isPlaying == false){
			audio.Play();
		}
	}
	
	void Update()
	{
		// backWheel picks the axis; only a value of exactly 1 counts as pressed.
		if((Input.GetAxis("BRAKE") == 1f && backWheel)||(Input.GetAxis("Front Brake") == 1f && !backWheel)){
		
		if(m_car.velocity.magnitude > 2.4f){
			
			if(m_wheelBody.angularVelocity.magnitude < 55){
				
				if(m_wheelBody.angularVelocity.magnitude > 1){
					
					vol =  Mathf.MoveTowards(vol,1f,(5.5f)*Time.deltaTime);
					
					} else {
					vol = Mathf.MoveTowards(vol,0f,(2.5f)*Time.deltaTime);
					}
			} else {
				vol = Mathf.MoveTowards(vol,0f,2.5f*Time.deltaTime);
				}
		} else {
			
			vol = Mathf.MoveTowards(vol,0f,2.5f*Time.deltaTime);
			}
		} else {
			// Letting go of the brake fades at 1.5 per second, slower than the 2.5 of the other
			// fade-outs.
			vol = Mathf.MoveTowards(vol,0f,1.5f*Time.deltaTime);
		}

		// Volume is set before the speed clamp, so the clamp shows on the next frame; e.g. at
		// speed 10 vol is capped at 0.28.
		audio.volume = vol;
		
		vol = Mathf.Clamp(vol,0f,m_car.velocity.magnitude*0.028f);
		
		// Looping turns on when the sound starts and off once vol hits 0, so the clip then ends on
		// its own.
		if(audio.isPlaying == false && vol > 0)
		{
			audio.Play();
			audio.loop = true;
		}
	
		if(vol == 0)
		{
			audio.loop = false;
		}
	}
	
}
