/*
 * Keeps one shared manager that holds the scene's cameras and the rider and hand meshes, and
 * switches which camera is active. Setter components reach it through getInstance during Awake and
 * register cameras with setCamera, which destroys any earlier camera of the same type.
 * SetCameraMode deactivates every enabled camera except the VR rig's. When Start found a headset
 * and sensor, it then reparents the VR rig to a target; otherwise it activates one flat camera and
 * shows or hides the rider. Starting a level switches to the bike camera, and bikeReinstantiated
 * reapplies the last mode.
 */
using UnityEngine;

public class Camera_Menager : MonoBehaviour {
	
	public bool gameStatePlay = false;	
	public Camera c_bike;
	
	//OVR
	
	public GameObject BikeVRCameras;
	public Camera c_OVR_L;
	public Camera c_OVR_R;

	//non OVR
	public Camera camera_menu;	
	
	//VR Menu Camera
	public Camera camera_menu_OVR_L;
	public Camera camera_menu_OVR_R;	

	public Camera Third_Camera;
	public Camera Fun_Camera;
	
	public Camera camera_f;
	public Camera camera_movie;
	public Camera camera_dirt;
	public Camera camera_fp;
	public Camera camera_fp2;
	
	public GameObject Dummy;
	public GameObject RoootJoint;
	public GameObject BikeBody;
	public GameObject Biker;
	public GameObject Hands;
	
	public bool replaySetted =false;
	
	/// <summary>
	/// Shared reference returned by getInstance; Awake on any manager overwrites it with that
	/// manager.
	/// </summary>
	private static Camera_Menager msInstance;
	private static GameObject msCameraManagerGameObject;
	Camera[] allCameras;
	bool VRswitched = false;
	bool OVR = false;
	
	
	/// <summary>
	/// Static, so the last mode survives a change of manager instance and can be reapplied by
	/// bikeReinstantiated.
	/// </summary>
	private static CameraMode mCurrentCameraMode;
	
	/// <summary>
	/// When no manager exists yet, this creates a new GameObject carrying one, so a caller always
	/// receives an instance.
	/// </summary>
	public static Camera_Menager getInstance ()
	{
		if (msInstance == null)
		{
			msCameraManagerGameObject = new GameObject ("CameraManagerGameObject");
			msInstance = msCameraManagerGameObject.AddComponent<Camera_Menager>();
		}
		
		return msInstance;
	}
	
	void Awake()
	{
		msInstance = GetComponent<Camera_Menager>();
	}
	
	public void setCamera(CameraType cameraType, Camera cameraToSet)
	{
		Debug.Log("Setting camera of type: " + cameraType.ToString());
		// A null camera is ignored and the current one is kept.
		if (cameraToSet == null)
			return;
		
		
		Camera oldCamera = null;
		
		switch(cameraType)
		{
		case CameraType.c_bike:
			oldCamera = c_bike;
			c_bike = cameraToSet;
			break;
		case CameraType.c_OVR_L:
			oldCamera = c_OVR_L;
			c_OVR_L = cameraToSet;
			break;
		case CameraType.c_OVR_R:
			oldCamera = c_OVR_R;
			c_OVR_R = cameraToSet;
			break;
		case CameraType.camera_dirt:
			oldCamera = camera_dirt;
			camera_dirt = cameraToSet;
			break;
		case CameraType.camera_f:
			oldCamera = camera_f;
			camera_f = cameraToSet;
			break;
		case CameraType.camera_fp:
			oldCamera = camera_fp;
			camera_fp = cameraToSet;
			break;
		case CameraType.camera_fp2:
			oldCamera = camera_fp2;
			camera_fp2 = cameraToSet;
			break;
		case CameraType.camera_menu:
			oldCamera = camera_menu;
			camera_menu = cameraToSet;
			break;
		case CameraType.camera_movie:
			oldCamera = camera_movie;
			camera_movie = cameraToSet;
			break;
		case CameraType.FunCamera:
			oldCamera = Fun_Camera;
			Fun_Camera = cameraToSet;
			break;
		case CameraType.ThirdCamera:
			oldCamera = Third_Camera;
			Third_Camera = cameraToSet;
			break;
		// Any CameraType value not listed above logs an error and leaves every field unchanged.
		default:
			Debug.LogError("Camera type not found");
			return;
		};
		
     
     
     
		// The old camera is destroyed only when it differs from the new one, so registering the
		// same camera twice keeps it. It is deactivated first because Destroy takes effect only at
		// the end of the frame.
		if(oldCamera != cameraToSet && oldCamera != null && oldCamera.gameObject != null)
		{
			oldCamera.gameObject.SetActive(false);
			Destroy(oldCamera.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
		// Headset use is decided once here; every later branch on OVR uses this result.
		if(OVRDevice.IsSensorPresent() && OVRDevice.IsHMDPresent())
		{
			OVR=true;
			OVRDevice.ResetOrientation();
		}
		else
		{
			OVR =false;
			
			BikeVRCameras.SetActive(false);
		}
		
		// Starting a level calls playLevel, which switches to the bike camera.
		GeneralManager.registerPlayLevelDelegate(playLevel);
		SetCameraMode(CameraMode.MenuCamera);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(OVR)
		{
			if(VRswitched == false)
			{
				SetCameraMode(CameraMode.MenuCamera);
				VRswitched = true;
			}
		}	
	}
	
	public void SetCameraMode(CameraMode camMode)
	{
		mCurrentCameraMode = camMode;
		
		// Camera.allCameras lists only enabled cameras, so cameras that are already off are not
		// touched.
		allCameras = Camera.allCameras;
		
		foreach (Camera lCamera in allCameras)
		{
			// These three VR objects stay active through every mode change.
			if(lCamera.gameObject.name != "CameraLeftBikeOVR" && lCamera.gameObject.name != "CameraRightBikeOVR" && lCamera.gameObject.name != "OVRCameraController")
			{
				lCamera.gameObject.SetActive(false);
			}
		}
		
		if(OVR)
		{
			if(camMode == CameraMode.BikeCamera)
			{
				// Before bike mode is used with a headset, setOVRHelpers must have supplied Dummy,
				// RoootJoint and BikeBody.
				BikeVRCameras.transform.parent = Dummy.transform;
				BikeVRCameras.transform.position = Dummy.transform.position;
				BikeVRCameras.transform.rotation = Dummy.transform.rotation;
				
				OVRCameraController ovrController = (BikeVRCameras.GetComponent("OVRCameraController") as OVRCameraController);
				ovrController.FollowOrientation =  RoootJoint.transform;
				ovrController.BikeBodyPhx = BikeBody.rigidbody;
				
				OVRDevice.ResetOrientation();
				
				gameStatePlay = true;
			}
			else if(camMode == CameraMode.MenuCamera)
			{
				// GameObject.Find only finds an active object with this exact name.
				GameObject menuDummy = GameObject.Find("OVR_MENU_DUMMY");
				
				BikeVRCameras.transform.parent = menuDummy.transform;
				BikeVRCameras.transform.position = menuDummy.transform.position;
				BikeVRCameras.transform.rotation = menuDummy.transform.rotation;
				
				OVRCameraController ovrController = (BikeVRCameras.GetComponent("OVRCameraController") as OVRCameraController);
				ovrController.FollowOrientation =  menuDummy.transform;
				ovrController.BikeBodyPhx = menuDummy.rigidbody;
				
				OVRDevice.ResetOrientation();
				gameStatePlay = false;
			}
			else if(camMode == CameraMode.FlyCamera)
			{
				// The fly camera's object is made active with rendering off, so it serves only as
				// a moving parent for the VR rig.
				camera_fp2.enabled = false;
				camera_fp2.gameObject.SetActive(true);
				
				BikeVRCameras.transform.parent = camera_fp2.gameObject.transform;
				BikeVRCameras.transform.position = camera_fp2.gameObject.transform.position;
				BikeVRCameras.transform.rotation = camera_fp2.gameObject.transform.rotation;
				
				OVRCameraController ovrController = (BikeVRCameras.GetComponent("OVRCameraController") as OVRCameraController);
				GameObject fdummy = GameObject.Find("OVR_MENU_DUMMY");
				ovrController.FollowOrientation =  fdummy.transform;
				ovrController.BikeBodyPhx = fdummy.rigidbody;
				
				OVRDevice.ResetOrientation();
				
				gameStatePlay=false;
			}
			
			VRswitched = true;
		}
		else
		{
			// Without a registered bike camera, bike mode changes nothing here and leaves every
			// flat camera off.
			if ((c_bike != null) && (camMode == CameraMode.BikeCamera))
			{
				// A replay is seen through the movie camera, without the player's rider.
				(replaySetted ? camera_movie : c_bike).gameObject.SetActive(true);
				// Rider and hands are hidden during a replay and shown in live play.
				Biker.SetActive(!replaySetted);
				Hands.SetActive(!replaySetted);
				gameStatePlay = true;
			}
			else if(camMode == CameraMode.MenuCamera)
			{
				
				if(camera_menu != null && camera_menu.gameObject != null)
				camera_menu.gameObject.SetActive(true);
				Biker.SetActive(false);
				Hands.SetActive(false);
				gameStatePlay = false;
			}
			else if(camMode == CameraMode.ThirdCamera)
			{
				Third_Camera.gameObject.SetActive(true);
				Biker.SetActive(true);
				Hands.SetActive(true);
				gameStatePlay=true;
			}
			else if(camMode == CameraMode.FunCamera)
			{
				Fun_Camera.gameObject.SetActive(true);
				Biker.SetActive(true);
				Hands.SetActive(true);
				gameStatePlay = true;
			}
			else if(camMode == CameraMode.FPSCamera)
			{
				// The first-person and fly modes clear gameStatePlay, as the menu does.
				camera_fp.gameObject.SetActive(true);
				Biker.SetActive(false);
				Hands.SetActive(false);
				gameStatePlay = false;
			}
			else if(camMode == CameraMode.FlyCamera)
			{
				camera_fp2.gameObject.SetActive(true);
				Biker.SetActive(false);
				Hands.SetActive(false);
				gameStatePlay = false;
			}
		}
	}
	
	void playLevel()
	{
		SetCameraMode(CameraMode.BikeCamera);
	}
	
	public void bikeReinstantiated()
	{
		if(!OVR)
		{
			// Reapplies the stored mode, so a newly created bike's cameras and meshes are shown or
			// hidden to match it.
			SetCameraMode(mCurrentCameraMode);
		}
		else
		{
			SetCameraMode(mCurrentCameraMode);
		}
	}
	
	public void setHandsMeshGameObject(GameObject handsMeshGameObject)
	{
		Hands = handsMeshGameObject;
	}
	
	public void setBikerMeshGameObject(GameObject bikerGameObject)
	{
		Biker = bikerGameObject;
	}
	
	public void setVRCamerasController(GameObject VRCamerasControllerGameObject)
	{
	}
	
	public void DetachOVR()
	{
		if(OVR)
		{
			// Unparenting leaves the rig in place and stops it following its target; nothing
			// happens without a headset.
			BikeVRCameras.transform.parent = null;
		}
	}
	
	public void SetOVROrient(int locOVROrient)
	{
		// Unlike most VR code here, this runs whether or not a headset was found.
		OVRCameraController ovrController = (BikeVRCameras.GetComponent("OVRCameraController") as OVRCameraController);
		ovrController.OVROrient = locOVROrient;
	}
	
	public void setOVRHelpers(GameObject locDummy, GameObject locRoootJoint, GameObject locBikeBody)
	{
		Dummy = locDummy;
		RoootJoint =  locRoootJoint;
		BikeBody = locBikeBody;
	}
	
	
	public void setMenuVRCamerasController(GameObject menuVRCamerasControllerGameObject)
	{
	}
}
