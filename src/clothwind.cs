/*
 * Cloth wind sound whose volume grows with the car's speed cubed and whose pitch follows volume
 * from 0.5.
 */
using UnityEngine;

public class clothwind : MonoBehaviour {
	
	public Rigidbody m_carbody;
	
	private float m_vol1;
	public float m_volume;
	void Update () {
		
		m_vol1 = m_carbody.velocity.magnitude*m_carbody.velocity.magnitude*m_carbody.velocity.magnitude*2E-05f*m_volume;
		audio.volume = m_vol1;
		
		audio.pitch = m_vol1*0.7f+0.5f;
	}
}
