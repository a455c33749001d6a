/*
 * Records contact data for this body. colla holds the impact force of the latest collision and
 * maxcolla the largest so far. gr is 1 while the body touches something and 0 after contact ends.
 * gr2 latches to 1 once an impact's relative speed exceeds 35. vcollground holds the first contact
 * normal while contact lasts.
 */
using UnityEngine;

public class collision_play : MonoBehaviour 
{
	public double colla = 0.001;
	public double maxcolla = 0.001;
	public float gr =0;
	public float gr2 =0;
	
	public Vector3 vcollground;
	
	public double Collision
	{
		get {return colla;}
		set {colla=value;}
	}
	
	void OnCollisionEnter(Collision collision)
	{
				
		ContactPoint contact1 = collision.contacts [0];
		Quaternion rotation1 = Quaternion.FromToRotation (Vector3.up, contact1.normal);
		Vector3 position1 = contact1.point;
		
		colla = collision.impactForceSum.magnitude;
		
		
		if(colla>maxcolla){maxcolla=colla;}
		
		
		if(collision.relativeVelocity.magnitude > 35f)
		{
		
				gr2 = 1f;

		}
				
		gr = 1f;
		
		
		
	}

	void OnCollisionExit(Collision collisionInfo)
	{
		
		gr = 0f;

	}

    
    void OnCollisionStay(Collision collisionInfo) 
    {
			vcollground = collisionInfo.contacts[0].normal;
    		gr = 1f;
    }
    
}
