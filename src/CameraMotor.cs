/*
 * Each frame moves and turns this object toward TargetTransform by steps proportional to the
 * remaining gap, so it slows as it closes in.
 */
using UnityEngine;

public class CameraMotor : MonoBehaviour {

	public Transform TargetTransform; //move towards this transform

	// Use this for initialization
	void Start () {
	
	}
	
	void Update() {
		float distance = Vector3.Distance(transform.position, TargetTransform.position) ;
		float angle = Quaternion.Angle(transform.rotation, TargetTransform.rotation) ; 
		
		// Step is distance times deltaTime: 10 units away at 0.02 s moves 0.2.
		transform.position =  Vector3.MoveTowards(transform.position, TargetTransform.position, Time.deltaTime * distance);  
		transform.rotation = Quaternion.RotateTowards(transform.rotation,TargetTransform.rotation, Time.deltaTime * angle);
	}
}
