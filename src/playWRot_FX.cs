/*
 * Spins wheel meshes and drives two particle systems from the motion of Core. Each Update measures
 * how far Core moved and turned since the last frame, turns the wheels by that distance, and
 * jitters a wheel and the body while vibro is set. It sets fx1 emission from speed, and fx2
 * emission from turning and from the change in speed. Trigger contact marks the bike as on the
 * ground, which both systems need, and both stay silent for the first 2 seconds.
 */
using UnityEngine;


public class playWRot_FX : MonoBehaviour {

	public Transform Wr1;
	public Transform Wr2;
	public Transform WheelF2Rnd;
	public Transform CoreORnd;
	public Transform Core;
	
	public double wheelAngle;

	public double velo2;
	public Vector3 oldpos1;
	
	public double acsel1;
	public double velo2Old;
	
	public double acselR;
	public double veloR;
	public double veloROld;
	
	
	public Quaternion oldrot1;
	
	public double a=1.0;
	public double b=1.0;
	public double c=1.0;
	public double d=1.0;
	
	
	public bool AddOnCollisionFX;
	double FXlock;
	
	public bool vibro = false;
	public int OnLand1=0;
	
	public bigwind2 gravel1;
	
	public  ParticleSystem fx1;
	public  ParticleSystem fx2;
	public Rigidbody bodySpine1;
	
	void Start() {

		OnLand1=0;
		wheelAngle=0;
		velo2=0;
		acsel1=0;
		velo2Old = 0;
		
		
	}

	void Update() {

		veloR = Quaternion.Angle(oldrot1,Core.rotation);
		oldrot1 = Core.rotation;

		velo2 = Vector3.Distance(oldpos1,Core.position);
		oldpos1 =Core.position;

		// Both measures are per frame, not per second: acsel1 is the change in distance moved from
		// one frame to the next.
		acsel1 = Mathf.Abs((float)velo2-(float)velo2Old);
		velo2Old = velo2;
		
		// Turns the wheels 150 degrees per unit moved; 0.02 units in one frame gives 3 degrees.
		wheelAngle = wheelAngle + (velo2*150.0f);
		
		
		if(wheelAngle <= 0.0f){wheelAngle=360.0f;}		
	
		Wr1.transform.localRotation = Quaternion.AngleAxis((float)wheelAngle, Vector3.right);		
		Wr2.transform.localRotation = Quaternion.AngleAxis((float)wheelAngle, Vector3.right);
		
		if(vibro)
		{
		
		WheelF2Rnd.localPosition = new Vector3(WheelF2Rnd.localPosition.x, (UnityEngine.Random.Range(-0.055f,0.025f)*(float)velo2), WheelF2Rnd.localPosition.z);
		
		CoreORnd.localEulerAngles = new Vector3(90+(UnityEngine.Random.Range(-1.055f,1.025f)*(float)velo2), CoreORnd.localEulerAngles.y,  CoreORnd.localEulerAngles.z);

		}

		

// FFX
		veloR = veloR / Time.timeScale;
		acsel1 = acsel1 / Time.timeScale;
		
		// A speed of exactly 1.0 leaves the emission flag as it was.
		if(velo2 > 1.0f){fx1.enableEmission = true;}
		if(velo2 < 1.0f){fx1.enableEmission = false;}

		fx1.emissionRate = Mathf.Clamp((float)velo2*1.5f, 0.0f, 0.4f);
		// The int overload of Random.Range returns 1 or 2. At velo2 0.3, the value 1.2 is clamped
		// to 2, giving a size of 2 or 4.
		fx1.startSize = Mathf.Clamp((float)velo2*4.0f, 2.0f, 4.0f) * UnityEngine.Random.Range(1,3);
		
		
		fx2.emissionRate = 0;
		
		// For example, veloR 5 gives a rate of 7, and veloR 4 gives 2.
		if(veloR > 4.5f){
		
		fx2.emissionRate = (float)veloR*1.4f;
		}
		else
		if(veloR > 3.5f){
		fx2.emissionRate = (float)veloR*0.5f;
		}
		
		if(acsel1 > 0.4f){
		
		fx2.emissionRate = fx2.emissionRate+((float)acsel1*14.4f);
		}

		if(AddOnCollisionFX)
		{
		fx2.emissionRate = fx2.emissionRate+((float)acsel1*84.4f);
		}
		
		
		if(OnLand1==0)
		{
		fx1.emissionRate = 0;
		}
		
		if(OnLand1==0)
		{
		fx2.emissionRate = 0;
		}
		
		// Cleared after one use, so the extra burst from entering a trigger lasts a single Update.
		AddOnCollisionFX = false;
		
		// FXlock counts scaled time up to 5 and stops there; it mutes both systems until it
		// reaches 2.
		if(FXlock<5){FXlock += Time.deltaTime;}
		
		if(FXlock<2)
		{
		fx1.emissionRate = 0;
		fx2.emissionRate = 0;
		}
		
		
	}
	
	void OnTriggerEnter( Collider other) {

		vibro = true;
		// Entering a trigger counts as touching the ground; this enables effects and jitter and
		// informs gravel1.
		OnLand1 = 1;
		gravel1.OnLand =true;
		AddOnCollisionFX = true;
		
	}
	
	void OnTriggerExit( Collider other) {
		vibro = false;
		OnLand1 = 0;
		gravel1.OnLand=false;
		
}
	
}
