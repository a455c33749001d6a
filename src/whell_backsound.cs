using UnityEngine;

public class whell_backsound : MonoBehaviour {
	
	public Rigidbody m_carbody;
	public Rigidbody m_wheelBody;
	
	private float m_velocity;
	
	public float m_volume;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Volume follows body speed, while pitch follows wheel spin capped at 175, giving a pitch
		// range of 0.4 to 9.15.
		audio.volume = m_carbody.velocity.magnitude*0.005f*m_volume;
		
		m_velocity = m_wheelBody.angularVelocity.magnitude;
		
		m_velocity = Mathf.Clamp(m_velocity,0f,175f);
		
		audio.pitch = m_velocity*0.05f + 0.4f;
		
	}
}
