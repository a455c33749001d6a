using UnityEngine;

/// <summary>
/// Sways the menu camera left and right along this object's right axis.
/// </summary>
public class DriftingMenuBehaviour : MonoBehaviour {

	public Camera MenuCamera;
	public float m_driftMaxSpeed		=  0.005f ; 		// max camera drift in units for second
	public float m_driftSlowingIncrement	= 0.001f;	
	private bool m_driftLeft			= true;	
	private float m_driftSpeed;
	/// <summary>
	/// Scales both limits; with defaults the speed limit is 0.005 × 0.0001 = 5e-7 units per frame.
	/// </summary>
	float k = 0.0001f; 

	public void Start () 
	{
	
	}
	
	public void Update ()
	{

		// Direction turns back toward zero once speed reaches either limit, so speed oscillates around zero.
		if (m_driftSpeed <= -m_driftMaxSpeed * k  || m_driftSpeed >= m_driftMaxSpeed * k)
		{
			m_driftLeft = m_driftSpeed > 0;
		}
		
		if (m_driftLeft)
		{
			m_driftSpeed -= m_driftSlowingIncrement * k  * Time.deltaTime ;
			// The upper bound is the value itself, so this clamp never changes it.
			m_driftSpeed = Mathf.Clamp (m_driftSpeed, float.MinValue, m_driftSpeed);
			//make my life easier by just using right unit vector
			MenuCamera.transform.position += transform.right * m_driftSpeed;
			return;
		}
		
		else 
		{
			m_driftSpeed += m_driftSlowingIncrement * k * Time.deltaTime  ;
			m_driftSpeed = Mathf.Clamp (m_driftSpeed, float.MinValue, m_driftSpeed);
			//make my life easier by just using right unit vector
			MenuCamera.transform.position += transform.right * m_driftSpeed;
			return;
		}
		
	}
	
}
