using UnityEngine;

public class ShiftKinematics : MonoBehaviour {
	public Rigidbody RBody;
	private Vector3 init_pos;
	public float mult = 1.0f;
	// Use this for initialization
	void Start () {
		init_pos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate(){
		Vector3 tmpPos;
		
		// Offsets this object from its start position by 1% of the body's local-space velocity, so
		// 10 units per second gives 0.1.
		Vector3 tvel = transform.InverseTransformDirection(RBody.velocity)*0.01f * mult;
		tmpPos = init_pos + tvel;
    	

		transform.localPosition = tmpPos;
	}
}
