/*
 * Turns this object toward target each frame, covering a share of the remaining angle set by
 * smoth1 times the frame time.
 */
using UnityEngine;

public class lookAt_maincam : MonoBehaviour {

public Transform target;
public double smoth1=15;
void Start () {
	
	
	}

void Update () {

		
		Quaternion rotation = Quaternion.LookRotation (target.position - transform.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime*(float)smoth1);
	
	
}
}
