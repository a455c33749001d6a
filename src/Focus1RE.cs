/*
 * Each frame after movement, measures this object's distance to FocusObj and scales it by 0.08, as
 * Focus1 does.
 */
using UnityEngine;

public class Focus1RE : MonoBehaviour {

	
	   private RaycastHit hit;
       
	   private Transform start;
	   
	
       public Transform FocusObj;
       public Vector3 pos1;
	   public float speed=1f;
	   public float distance=1f;

	void Start () {
	}
		

		void LateUpdate () {
		float ddis=Vector3.Distance(transform.position, FocusObj.position)*0.08f;
			}
		}
