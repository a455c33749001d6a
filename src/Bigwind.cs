/*
 * Drives a looping wind sound from the speed of m_carbody: volume grows with speed cubed and pitch
 * follows volume.
 */
using UnityEngine;

public class Bigwind : MonoBehaviour {
	
	public Rigidbody m_carbody;
	
	private float volume;
	
	public Vector3 m_windVector3 = new Vector3(1f,0f,0f);
	
	private Vector3 m_3DWindVol = new Vector3(0f,0f,0f);
	
	public float m_volume = 1f;

	void Update () {
		
		Vector3 m_3DWind = m_carbody.transform.TransformDirection(Vector3.forward);
		
		m_3DWindVol = m_3DWind - m_windVector3;
		
		// At speed 10 with m_volume 1: 1000 × 2E-05 = 0.02 volume, which gives pitch 0.24.
		volume = m_carbody.velocity.magnitude*m_carbody.velocity.magnitude*m_carbody.velocity.magnitude*2E-05f*m_volume;
		
		audio.volume = volume;
		audio.pitch = volume*2f+0.2f;
		
		if(audio.isPlaying == false){
			audio.Play();
		}
	}
	

}
