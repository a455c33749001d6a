/*
 * Tilts this object about its local x axis in proportion to how far Wh1 and Wh2 have come closer
 * to it since Start, keeping its y and z angles.
 */
using UnityEngine; 

public class AvrFrameController : MonoBehaviour {
	public GameObject Wh1;
	public GameObject Wh2;
		
	float Dst1Init;
	float Dst2Init;
	public float scale = 1.0f;
	public float scale2 = 1.0f;
	// Use this for initialization
	void Start () {
		Dst1Init = Vector3.Distance(transform.position, Wh1.transform.position);
		Dst2Init = Vector3.Distance(transform.position, Wh2.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		float Dst1 = Dst1Init - Vector3.Distance(transform.position, Wh1.transform.position);
		float Dst2 = Dst2Init - Vector3.Distance(transform.position, Wh2.transform.position);
		
		Vector3 localRotation = transform.localEulerAngles;
		
		// Each unit of shrinkage adds 140 degrees: Wh1 0.1 closer and Wh2 unchanged gives 14, then
		// times scale.
		float FinalRotation = (Dst1 * 140) + (Dst2 * 140) ;
		
		localRotation.x = FinalRotation * scale;
		
		transform.localEulerAngles = localRotation;
		 
	}
}
