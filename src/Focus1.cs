/*
 * Each frame after movement, casts a ray forward from this object, takes a focus point at most 15
 * units ahead, eases the FocusObj marker toward it, and sets the focal size of both depth-of-field
 * effects from the marker's distance.
 */
using UnityEngine;

public class Focus1 : MonoBehaviour {

	
		public DepthOfFieldScatter dofLeft;
		public DepthOfFieldScatter dofRight;
		
	   private RaycastHit hit;
	   private Transform start;
       public Transform FocusObj;
       public Vector3 pos1;
	   public float speed=1f;
	   public float distance=1f;

	void Start () {
	start=transform;
	pos1=start.position;
		}
		

		void LateUpdate () {
		start=transform;
		Vector3 direction = transform.TransformDirection(Vector3.forward);
		
		
		
	
		// On a miss the hit point is set to the far end of the ray, so the focus falls back to 15
		// units ahead.
		if (Physics.Raycast(start.position, direction,out hit, 2000 )) {
			
			}else{
			hit.point=start.position+direction*2000;
			}
			
			if (Vector3.Distance(start.position,hit.point)>15)
			{
				pos1=start.position+(direction*15);
				
			
			}else{
			pos1=hit.point;
			
			}
			
		
		
		
		// A gap of more than 25 units snaps the marker to the point, so it does not crawl across
		// the scene at speed units per second.
		if (Vector3.Distance(FocusObj.position,pos1)>25)
		
		{
		FocusObj.position=pos1;
		}
		
		FocusObj.position=Vector3.MoveTowards(FocusObj.position,pos1,speed*Time.deltaTime);
		
		// Example: a marker 10 units away gives 0.8, distance eases toward that, and both focal
		// sizes become its square, 0.64.
		double ddis=Vector3.Distance(start.position, FocusObj.position)*0.08;

		distance=Mathf.MoveTowards(distance,(float)ddis,speed*Time.deltaTime);
		
		dofLeft.focalSize=distance*distance;
		 dofRight.focalSize=distance*distance;
		}
			
			
			
			
			

	}
