/*
 * Copies link's position onto this object every physics step.
 */
using UnityEngine;

public class lookAt_smooth : MonoBehaviour {

public Transform link;
void Start () {
	
	
	}
	
	void FixedUpdate () {
		transform.position = link.position;
		
		
	
}
}
