/*
 * Per-frame input handler for the ride. Keys 1 to 3 switch camera modes, Escape reopens the menu,
 * and Return, Backspace or the Start button dump the ghost recording and respawn the bike. G
 * toggles walking with a first-person controller, U flips the saved OVROrient preference, and 4
 * starts the fly camera animation. Alt+F4, or 600 seconds of accumulated scaled time, opens a web
 * page and quits. TrackSelector also reads spownPoints as the spawn points, indexed by track id.
 */
using UnityEngine;

public class SpownScriptTemp : MonoBehaviour
{
	/// <summary>
	/// Indexed by track id; each entry needs a TerrainActivator for TrackSelector.
	/// </summary>
	public Transform[] spownPoints;
	public GameObject Menu;

	public GameObject Cursor1;
	public Camera_Menager cameraManager;
	public GameObject FPSController;
	ScrRecord Ghost;
	public ScrPlay GhostPlay;
	/// <summary>
	/// Public, so a starting value set in the inspector counts toward the 600-second limit.
	/// </summary>
	public float TimerExit ;

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Alpha1) && cameraManager.gameStatePlay)
		{
			cameraManager.SetCameraMode(CameraMode.BikeCamera);
		}
		if (Input.GetKeyDown (KeyCode.Alpha2) && cameraManager.gameStatePlay)
		{
			cameraManager.SetCameraMode(CameraMode.FunCamera);
		}

		if (Input.GetKeyDown (KeyCode.Alpha3) && cameraManager.gameStatePlay)
		{
			cameraManager.SetCameraMode(CameraMode.ThirdCamera);
		}
		// Only opens the menu when it is closed, so a second press does nothing.
		if (Input.GetKeyDown (KeyCode.Escape) && Menu.active == false)
		{
			Menu.active=true;
			Cursor1.active=true;

			Camera_Menager.getInstance().SetCameraMode(CameraMode.MenuCamera);
		}
		// Return, Backspace and the Start button fire once per press.
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetButtonDown("360_Start") || Input.GetKeyDown(KeyCode.Backspace))
		{
			GameObject GhostAction = GameObject.Find("BikeRecorderController");
			ScrRecord lScrRecord = GhostAction.GetComponent<ScrRecord>();
			// The crash position is recorded and dumped before the respawn, then the recorder is
			// reset and ghost playback restarts.
			lScrRecord.SetCrashpos();
			lScrRecord.Dump();
			PlayerManager.getInstance().respawnBike();
			lScrRecord.setDefault();
			GhostPlay.Start2();
		} 
		TimerExit +=Time.deltaTime;

		// time2 makes the exit run once. Time.deltaTime is scaled, so time spent paused at a time
		// scale of zero does not count.
		if(TimerExit> 600 && time2==false){
			time2=true;
			Application.OpenURL("http://bike-game.example");
			Application.Quit();
		}

		if ( Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)){
			if ( Input.GetKeyDown(KeyCode.F4)){
				Application.OpenURL("http://bike-game.example");
				Application.Quit();
			}
		}
		
		if( Input.GetKeyDown(KeyCode.G)){
			if(walk==false){
				FPSController.SetActive(true);
				GameObject theBike = GameObject.Find ("BikeBody");
				// The walker appears 2 units above the active BikeBody found by name.
				FPSController.transform.position = theBike.transform.position + new Vector3(0, 2f, 0);
				Camera_Menager.getInstance().SetCameraMode(CameraMode.FPSCamera);
				walk=true;
			}else{
				FPSController.SetActive(false);
				Camera_Menager.getInstance().SetCameraMode(CameraMode.BikeCamera);
				walk=false;
			}
			(FindObjectOfType(typeof(VarBufferScr)) as VarBufferScr).walk = walk;
		}

		if (Input.GetKeyDown (KeyCode.U)) 
		{
			// Any value other than 1, including an unset preference, switches to 1.
			if (PlayerPrefs.GetInt("OVROrient") == 1) 
			{
				PlayerPrefs.SetInt("OVROrient", 0);
				Camera_Menager.getInstance().SetOVROrient(0);
			} else 
			{
				PlayerPrefs.SetInt("OVROrient", 1);
				Camera_Menager.getInstance().SetOVROrient(1);
			}
		}

		if (Input.GetKeyDown (KeyCode.Alpha4))
		{
			Camera_Menager.getInstance().SetCameraMode(CameraMode.FlyCamera);
			// FlyCamera needs an Animation component for this call.
			FlyCamera.animation.Play();
		}
	}

	public GameObject FlyCamera;
	bool time1;
	bool time2;
	bool walk;
}
