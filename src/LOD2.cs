/*
 * Periodically compares this object's distance to the main camera with distanceLOD1. When the
 * distance moves to the other side, it toggles the renderers of its direct children one every 0.1
 * seconds rather than all at once. During that sweep the distance check is cancelled, and it
 * resumes with a new random delay once the last child is handled.
 */
using UnityEngine;

public class LOD2 : MonoBehaviour
{
    int childrenNum;
    int childrensNums;
    public float distanceLOD1 = 75f;
    public float updateInterval = 1f;
    bool render_on = true;
    bool globalSet = true;

    void Awake()
    {
        // to prevent all objects calling CheckLOD() on the same frame
        float random = Random.Range(0f, updateInterval);
        float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
        
        InvokeRepeating("CheckLOD", random, updateInterval);
    }

    void CheckLOD()
    {
        // check distance and turn on LOD if close enough, turn off LOD if too far
        float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
        if ((distance < distanceLOD1) && (render_on == false))
        {
            SetChildrenSlow(true);
            render_on = true;
        }
        else if ((distance >= distanceLOD1) && (render_on == true))
        {
            SetChildrenSlow(false);
            render_on = false;
        }
    }

    void SetChildren(bool set)
    {
        foreach (Transform child in transform)
        {
         	child.gameObject.SetActive(set);	   
		}
	}
	
    void SetChildrenSlow(bool set)
    {
		// Stops the repeating CheckLOD so no new sweep can start while one is running.
		CancelInvoke();
		globalSet = set;
		childrensNums = transform.childCount;
		childrenNum = 0;
		
		InvokeRepeating("SetChildrenInvoke", 0f, 0.1f);
	}
		
	void SetChildrenInvoke(){
		// Only the child's own renderer is toggled; children without one are skipped but still
		// counted.
		Renderer ren = transform.GetChild(childrenNum).gameObject.renderer;
		
		if(ren != null)
			ren.enabled = globalSet;
		
		childrenNum++;
		
		if(childrenNum == childrensNums){
			CancelInvoke();
			
					
			float random = Random.Range(0f, updateInterval);
			InvokeRepeating("CheckLOD", random, updateInterval);
			
		}
	}



}
