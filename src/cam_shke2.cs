/*
 * Shakes this object's rotation around par1's rotation in the same way as cam_shke when bodyis1 is
 * faster than 30, and also from this object's own movement in FixedUpdate. Both updates write
 * shake_intensity. Update steps it toward a target based on speed, and FixedUpdate overwrites it
 * from the distance moved since the last physics step, so the last one to run decides the next
 * shake.
 */
using UnityEngine;

public class cam_shke2 : MonoBehaviour {


    public Quaternion originRotation;
    public double shake_decay;
    public double shake_intensity;
    public Transform par1;
    public Rigidbody bodyis1;

    public Vector3 oldpos1;
    public double velo2;
    public double shake1=1;
    public double shake_multiplier=1;
 

    void Start () {
	
	
    shake_intensity=0.00001;
    shake_decay=0.02;
	}
 	

	
	void Update () {
	
		// Shake rotation
        
	
	if (bodyis1.rigidbody.velocity.magnitude>30)
        {
        transform.rotation=new Quaternion(
          par1.transform.rotation.x + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake1*shake_multiplier)),
          par1.transform.rotation.y + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake1*shake_multiplier)),
          par1.transform.rotation.z + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake1*shake_multiplier)),
          par1.transform.rotation.w);
	
	}

	if(bodyis1.rigidbody.velocity.magnitude*.01*shake1>shake_intensity)
	{
    shake_intensity+=0.01;
	}else
	{
	shake_intensity-=0.01;
	}
    shake_intensity= Mathf.Clamp((float)shake_intensity,0,bodyis1.rigidbody.velocity.magnitude*.01f);



	if (bodyis1.rigidbody.velocity.magnitude<45){shake1=1.4;}
    else if (bodyis1.rigidbody.velocity.magnitude>60){shake1=2.8;}
    else if(bodyis1.rigidbody.velocity.magnitude>55){shake1=2.4;}
    else if (bodyis1.rigidbody.velocity.magnitude>50){shake1=2;}
	}



	void FixedUpdate ()
		{
		// velo2 is the distance moved per physics step, not per second. The first step measures
		// from whatever oldpos1 already holds.
		velo2=Vector3.Distance(oldpos1,transform.position);
		oldpos1=transform.position;
    // This shake leaves shake1 out of the positive bound.
    if (velo2>0.5)
        {
        transform.rotation=new Quaternion(
          par1.transform.rotation.x + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake_multiplier)),
          par1.transform.rotation.y + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake_multiplier)),
          par1.transform.rotation.z + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake_multiplier)),
          par1.transform.rotation.w);
	
	}
		// Example: moving 0.7 in one step with shake1 at 1.4 gives 0.2 × 0.01 × 1.4 = 0.0028.
		// Steps under 0.5 give a negative value, which the clamp turns into 0.
		double ddip=(velo2-0.5)*.01*shake1;
		shake_intensity=  Mathf.Clamp((float)ddip,0,1000);
		}
}
