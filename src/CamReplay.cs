/*
 * Drives a replay camera that jumps between fixed camera spots gathered from box colliders under
 * CamPlaces2. In replay mode, Start hides the live cars and input and builds two parallel arrays
 * with one entry per collider: the collider's own transform, used for distance checks, and a child
 * named "Box" (or else the collider itself), used for the camera pose. It then turns off the
 * renderers under this object. Outside replay mode the object deactivates itself. Each frame
 * UpdateCam moves the camera to the chosen spot and picks the spot nearest Bike1 unless a saved
 * choice is kept; the arrow keys step through the spots, and FixedUpdate eases the rotation toward
 * the chosen spot.
 */
using UnityEngine;

public class CamReplay : MonoBehaviour 
{
	public VarBufferScr bfcar1;
	public GameObject CamPlaces2;
	public GameObject Car;
	public GameObject Car1;
	public GameObject Car2;
	
	public GameObject RHInput;
	
	private Transform CamTarget;
	private Transform[] CamPlaces;
	private Transform[] CamPlacesLocator;
	
	public Transform cameraR;
	public Transform Bike1;
	
	private int camNum =0;
	
	/// <summary>
	/// The starting value is the search ceiling: a spot 150000 units or more from the bike is never
	/// picked.
	/// </summary>
	public float MinDistance = 150000;
	public bool walkIsSet = false;
	// Use this for initialization
	void Start () {
	
	
	if(bfcar1.ReplayMode)
	{
	
		gameObject.SetActive(true);
		Camera_Menager.getInstance().replaySetted = true;
		Car.SetActive(false);
		Car1.SetActive(false);
		Car2.SetActive(false);
		RHInput.SetActive(false);
		
		
		var cplaces = CamPlaces2.GetComponentsInChildren<BoxCollider>(true);
				
				CamPlaces=new Transform[cplaces.Length];
				CamPlacesLocator=new Transform[cplaces.Length];
				
			for (var ii=0; ii<cplaces.Length; ii++){
			
				
				// The locator is the collider's own transform, used only by the nearest-spot
				// search in UpdateCam.
				CamPlacesLocator[ii]=cplaces[ii].GetComponent<Transform>().transform;
			
				var children = cplaces[ii].GetComponentsInChildren<Transform>();
				foreach(Transform child in children){
					// GetComponentsInChildren includes the collider itself, and the last transform
					// named "Box" that is found wins.
					if(child.name == "Box"){
						CamPlaces[ii]=child;
						}
					}
					
				// Falls back to the collider's transform when no "Box" child exists, so every slot
				// holds a transform.
				if(!CamPlaces[ii])
					{
						CamPlaces[ii]=cplaces[ii].GetComponent<Transform>().transform;
						
					}
				
				
			}
				
			
			var renderers = gameObject.GetComponentsInChildren<Renderer>(true); // include inactive objects
				 
            foreach(Renderer rend in renderers)
            {
                rend.renderer.enabled = false;
            }
				
			
				
				
			// The spots are hidden once the arrays are filled; their stored transforms still
			// supply positions and rotations.
			CamPlaces2.SetActive(false);
				}
			else {
				gameObject.SetActive(false);
			}
			
		// PlayerPrefs.GetInt returns 0 for a missing key, so both options are off unless they were
		// saved as 1.
		if(PlayerPrefs.GetInt("ShowCameras") == 1){
    				ShowCameras();
    	}	
    	
    	if(PlayerPrefs.GetInt("save_cam_num") ==1){
    				camNum =PlayerPrefs.GetInt("Cam_Num",camNum); 
    	}			
    	
		
	}
	
	void Update()
	{
		UpdateCam();
		if(Input.GetKeyDown(KeyCode.RightArrow)) {camNum++;PlayerPrefs.SetInt("Cam_Num",camNum); }
		if(Input.GetKeyDown(KeyCode.LeftArrow)) {camNum--;PlayerPrefs.SetInt("Cam_Num",camNum);}
		// Wraps around: Left from spot 0 gives -1, which becomes the last index, and Right past
		// the end returns to 0.
		if(camNum<0) {camNum=CamPlaces.Length-1;}
		if(camNum>CamPlaces.Length-1) {camNum=0;}		
		camNum = Mathf.Clamp(camNum,0,CamPlaces.Length-1);
	}
	
	
	void FixedUpdate() {
				
		camNum = Mathf.Clamp(camNum,0,CamPlaces.Length-1);
		
		
		// With a 0.02 s step the factor is 1.1, which Slerp clamps to 1, so the rotation
		// effectively snaps to the spot.
		cameraR.transform.rotation = Quaternion.Slerp(cameraR.transform.rotation, CamPlaces[camNum].transform.rotation, Time.deltaTime*55.0f);
		cameraR.position = new Vector3(CamPlaces[camNum].position.x, CamPlaces[camNum].position.y+5, CamPlaces[camNum].position.z);
		
	}
	
 public void UpdateCam() 
	{
	
	
	// walkIsSet makes this block run once, on the first frame that walk is true.
	if(bfcar1.walk && !walkIsSet)
	{
	
	if(bfcar1.FilmDirector==1)
	{
	
    var renderers = gameObject.GetComponentsInChildren<Renderer>(true); // include inactive objects
				 
            foreach(Renderer rend in renderers)
            {
                rend.renderer.enabled = true;
            }
            
            
     }
     
 	walkIsSet=true;
 	}
	
	
	// The camera sits 5 units above the spot, as in FixedUpdate.
	cameraR.position = new Vector3(CamPlaces[camNum].position.x, CamPlaces[camNum].position.y+5, CamPlaces[camNum].position.z);
	

	// With save_cam_num on, the spot the arrow keys chose holds.
	if(bfcar1.ReplayMode && PlayerPrefs.GetInt("save_cam_num") != 1){
	
	
	 		// Reset every frame so the search starts fresh; with the strict comparison, a tie
	 		// keeps the lower index.
	 		MinDistance =150000; 	
	        for (int k1=0; k1<CamPlaces.Length; k1++) {
				if (Vector3.Distance(CamPlacesLocator[k1].position,Bike1.position) < MinDistance){
					MinDistance = Vector3.Distance(CamPlacesLocator[k1].position,Bike1.position);
	                // The chosen index is also written back to the shared buffer.
	                bfcar1.ReplayModeCamPlace = k1;
	                camNum = k1;                  
            }
        }
        
        }
        
	}
	
	public void ShowCameras() 
	{
    var renderers = gameObject.GetComponentsInChildren<Renderer>(true); // include inactive objects
				 
            foreach(Renderer rend in renderers)
            {
                rend.renderer.enabled = true;
            }
	}
	
	public void HideCameras() 
	{
    	var renderers = gameObject.GetComponentsInChildren<Renderer>(true); // include inactive objects
				 
            foreach(Renderer rend in renderers)
            {
                rend.renderer.enabled = false;
            }
	}
}
