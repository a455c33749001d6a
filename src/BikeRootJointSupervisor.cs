using UnityEngine;

/// <summary>
/// 
/// When Player1 switches role to Player2, the Bike Transform from Player1 Gets reinstantiated. It becomes a child of Player2 Transform
/// As the result the BikeJoint of Player2 will also point to the Transform. All these pointers break
/// 
/// Managed by PlayerManager
/// </summary>


public class BikeRootJointSupervisor : MonoBehaviour {

	Transform mParent;
	public Camera BikeCamera;
	public Camera ThirdCamera;
	public Camera FunCamera;
	public GameObject Dummy;

	// Use this for initialization
	void Start () {
		// Registered in Start, after Awake has already registered the cameras.
		PlayerManager.registerBikeReinstDelegate(BikeReinstantiated);
		mParent = transform.parent;
	}
	

	void BikeReinstantiated()
	{
		// After a role swap the reinstantiated bike lives under another parent, so this stale copy
		// removes itself.
		if (!transform.IsChildOf(mParent))
		{
			// Destroy is deferred to the end of the frame, so unregistering afterwards still runs.
			Object.Destroy(gameObject);
			PlayerManager.unregisterBikeReinstDelegate(BikeReinstantiated);
		}
	}

	public void OnDestroy()
	{
		PlayerManager.unregisterBikeReinstDelegate(BikeReinstantiated);

	}

	void Awake()
	{
		// Runs in Awake so the cameras are registered before other Start methods look them up;
		// needs a parent transform.
		Camera_Menager.getInstance().setCamera(CameraType.c_bike, BikeCamera);  
		Camera_Menager.getInstance().setCamera(CameraType.FunCamera, FunCamera);
		Camera_Menager.getInstance().setCamera(CameraType.ThirdCamera, ThirdCamera);
		Camera_Menager.getInstance().setOVRHelpers(Dummy, gameObject, transform.parent.gameObject); }
}
