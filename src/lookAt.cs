/*
 * Zooms camera aaa with the mouse wheel. A zoom velocity, aaafovplus, is added to the field of
 * view each physics step and eased back toward zero.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {

public Transform target;
public Camera aaa;
public double aaafovplus;
void Start () {

	}
	
	
	void FixedUpdate () {
	    
	
	
		Quaternion rotation = Quaternion.LookRotation (target.position - transform.position);
		double zoomStep=14f*Time.deltaTime;
			
			
			aaa.fieldOfView+=(float)aaafovplus;
			if (aaafovplus>-0.01 && aaafovplus<0.01)
			{
			aaafovplus=0;
			}
			// The zoom eases off before this step's scroll is added, so scrolling keeps it going.
			aaafovplus= Mathf.MoveTowards((float)aaafovplus,0,(float)zoomStep);
			// Scrolling down widens the view and scrolling up narrows it. The final clamp keeps
			// the field of view between 10 and 70.
			if (Input.GetAxis("Mouse ScrollWheel")<0&& aaa.fieldOfView<125)
			{
			aaafovplus+= zoomStep;
			
			}
			if (Input.GetAxis("Mouse ScrollWheel")>0&& aaa.fieldOfView>10)
			{
			aaafovplus-= zoomStep;
			}
			// The zoom velocity is capped at 2 degrees per step in either direction.
			aaafovplus= Mathf.Clamp((float)aaafovplus,-2,2);
			
			
			aaa.fieldOfView= Mathf.Clamp(aaa.fieldOfView,10,70);
		
			
	}
}
