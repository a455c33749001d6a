/*
 * Each frame turns this object toward a rotation whose forward points from lookat1 toward it and
 * whose up points away from lookat1UP. Because the factor exceeds 1 for any frame longer than
 * about 0.00087 s, Slerp clamps it and the rotation snaps. Both targets must be set before the
 * first Update.
 */
using UnityEngine;

public class look_core : MonoBehaviour 
{
	private Transform m_lookat1;
	
	public Transform lookat1
	{
		get {return m_lookat1;}
		set {m_lookat1=value;}
	}
	
	private Transform m_lookat1UP;
	public Transform lookat1UP
	{
		get {return m_lookat1UP;}
		set {m_lookat1UP=value;}
	}

	void Update () {

		Quaternion rotation1 = Quaternion.LookRotation(transform.position - lookat1.position, transform.position - lookat1UP.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation1, Time.deltaTime * 1155f);
		
	}
}
