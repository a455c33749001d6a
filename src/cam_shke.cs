/*
 * Shakes this object's rotation around par1's rotation while bodyis1 moves faster than 30, with
 * shake strength following the body's speed.
 */
using UnityEngine;

public class cam_shke : MonoBehaviour {

    public Quaternion originRotation;
    public double shake_decay;
    public double shake_intensity;
    public Transform par1;
    public Rigidbody bodyis1;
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
        // Each of x, y and z gets a random offset between minus the intensity and a much smaller
        // positive bound, while w is kept unchanged.
        transform.rotation=new Quaternion(
          par1.transform.rotation.x + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake1*shake_multiplier)),
          par1.transform.rotation.y + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake1*shake_multiplier)),
          par1.transform.rotation.z + Random.Range (-(float)shake_intensity, (float)(shake_intensity*.004*shake1*shake_multiplier)),
          par1.transform.rotation.w);
	
}

// Intensity steps 0.01 toward speed × 0.01 × shake1 and is then held between 0 and speed × 0.01.
// At speed 40 the cap is 0.4.
if(bodyis1.rigidbody.velocity.magnitude*.01*shake1>shake_intensity)
{
shake_intensity+=0.01;
}else
{
shake_intensity-=0.01;
}
shake_intensity= Mathf.Clamp((float)shake_intensity,0,bodyis1.rigidbody.velocity.magnitude*.01f);



// Speeds from 45 to 50 match no branch and keep the previous shake1.
if (bodyis1.rigidbody.velocity.magnitude<45){shake1=1.4;}
 else if (bodyis1.rigidbody.velocity.magnitude>60){shake1=2.8;}
 else if(bodyis1.rigidbody.velocity.magnitude>55){shake1=2.4;}
 else if (bodyis1.rigidbody.velocity.magnitude>50){shake1=2;}

	}
}
