using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class makes requests to Unity's game engine in response to
/// Android JNI calls. (through GameEngineBindings:Java) 
/// </summary>
public class GameControllerBindings : MonoBehaviour {

		public float forceScalar = 100;
		
		public GameObject playerRoot;
		public GameObject player;
		public GameObject bikeBody;
		public GameObject bikeHandles;
		public bike_controller bikeObjectScript;
		public Camera camera;
		private Vector3 resultantVelocity = new Vector3();
		private Vector3 direction = new Vector3();
		private float touchForceGenerator = 0f;
		private float turnAmount = 0f;
		
		public float maxSteeringDelta = 4f;
		private float steeringEulerAngle = 0f;
		

		private Dictionary<string, System.Object> debug = new Dictionary<string, System.Object>();
		
		void Awake(){
		}
	  

	// Use this for initialization
	void Start () {
		// Overrides any Inspector value for forceScalar once play starts.
		forceScalar = 10;
	}
	
	void OnGUI () {
		GUILayout.BeginArea(new Rect(10, 10, 2000, 4000));
		foreach (KeyValuePair<string,System.Object> d in debug){
			GUILayout.Label(d.Key + ": " + d.Value.ToString());
		}
		GUILayout.EndArea();
		
	}
	/*************************************************/
	/**************PROGRAMMER COMMANDS****************/
	/*************************************************/
	
	public bool GamePause(bool pause){
		// A time scale of zero freezes physics and Time.deltaTime-based movement until resumed
		// with one.
		if (pause){
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
			 
		}
		return true;
	}
	
	public bool GameReset(){
		// Reloads the scene at build index 1, discarding all runtime state of this object.
		Application.LoadLevel(1);
		
		return true;
	}
	
	public void SetMainListenerVolume(float volume){
		AudioListener.volume = volume;
	}
	
	/*********************************/
	/*      UPDATE FLOW LOGIC        */
	/*********************************/

	void Update () {
		if (Application.platform == RuntimePlatform.WindowsEditor || 
			Application.platform == RuntimePlatform.WindowsPlayer){
			WindowsUpdate();
		}
	}
	
	void WindowsUpdate(){
		/* KEYBOARD CONTROLS */
		if (Input.GetKeyDown(KeyCode.T))
		{
		}
	}
	
	
	// Removes an object if it exists within the debug object
    // Returns old debug object
    public System.Object RemoveDebugObject(string name){
        // Returns null when the name was not present.
        System.Object obj;
        if (debug.TryGetValue(name, out obj)){
            debug.Remove(name);
        }
		
        return obj;
    }
	
	// Sends a message to the root that contains the player bike game logic
	public void SendGameMessageToBike(string gameControllerMethod, System.Object arg){
	                  
		// RequireReceiver logs an error if no component on playerRoot has the named method.
		playerRoot.SendMessage(gameControllerMethod, arg, SendMessageOptions.RequireReceiver);
	}
	
	// Ensures safe transition between minimum and maximum
	// Warns if the value exceeds a max amount
	private float ClampIfOutOfBounds(string debugObject, float value, float minBound, float maxBound){
		// Records the violation in the debug overlay before clamping, so the last out-of-range
		// value stays visible.
		if (value < minBound){
			UpdateDebugObject(debugObject, "Too Low: " + value + " (BELOW MIN : " + minBound + ")");
			value = minBound;
		} else if (value > maxBound){
			UpdateDebugObject(debugObject, "Too High: " + value + " (ABOVE MAX : " + maxBound + ")");
			value = maxBound;
		}
		return value;
	}
	
    // Adds a new debug object to the data container
	public void AddDebugInfo(string name, System.Object data){
		// Dictionary.Add throws on a duplicate name; use UpdateDebugObject when the entry may
		// already exist.
		debug.Add(name, data);
	}
    
    // Updates an existing debug object or adds it if it doesn't exist
    public System.Object UpdateDebugObject(string name, System.Object data){
        System.Object obj;
        if (debug.TryGetValue(name, out obj)){
            debug[name] = data;
        } else{
            AddDebugInfo(name, data);
        }
        return obj;
		
    }
	
	// Warns if the value exceeds the minimum or maximum
	private void WarnIfOutOfBounds(string debugObject, float value, float minBound, float maxBound){
		if (value < minBound){
			UpdateDebugObject(debugObject, "Too Low: " + value + " (BELOW MIN : " + minBound + ")");
		} else if (value > maxBound){
			UpdateDebugObject(debugObject, "Too High: " + value + " (ABOVE MAX : " + maxBound + ")");
		}
	}
	
	
	/// <summary>
	/// Touches in the middle third accelerate and any other touch brakes; each braking touch adds
	/// 0.6, so two give 1.2.
	/// </summary>
	private void AndroidTabletUpdate(){
		float totalBrake = 0;
		
		/* TOUCH CONTROLS */
		
		if (Input.touchCount > 0){
			float middle = Screen.width / 3; // the width of a third of the tablet
			for (int i = 0; i < Input.touchCount; i++){
				
				// Generate Movement Vector and Speed re force - the middle third of the screen
				Touch touch = Input.GetTouch(i);
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
					float xPos = touch.position.x;
					if (xPos > middle && xPos < middle*2){
						UpdateDebugObject("Accel: ", touchForceGenerator);
						// The force keeps growing for as long as the field lives and is never
						// reset here.
						touchForceGenerator += 10.0f * forceScalar * Time.deltaTime;
						player.rigidbody.AddForce(player.transform.forward * touchForceGenerator);
					} else { // assume braking
						totalBrake += 0.6f;
					}
				}
			}
		}
		// Sent every call, so releasing all touches sends a brake of zero.
		SendGameMessageToBike("Brake", totalBrake);
		UpdateDebugObject("Braking: ", totalBrake);
		
		/* ACCELEROMETER SENSOR CONTROLS 
		 * - lerped to reduce shaking
		 */
		steeringEulerAngle = Mathf.Lerp(steeringEulerAngle, (Input.acceleration.x * 25), 1000 * Time.deltaTime);
		UpdateDebugObject("NEW steering angle: ", steeringEulerAngle);
	}
	
	/*************************************************/
	/***********GAME CHANGING COMMANDS****************/
	/*************************************************/
	
	/*
	 * Player properties within Unity
	 */
	public void SetPlayerStartPosition(Vector3 pos){
		playerRoot.transform.position = pos;
	}
	
	// Sets the player heading
	public void SetPlayerStartRotation(Vector3 euler){
		playerRoot.transform.localEulerAngles = euler;
	}
    
  
	public void SetPlayerPosition(Vector3 pos){
		player.transform.position = pos;
	}
	
	// Sets the player heading
	public void SetPlayerRotation(Vector3 euler){
		player.transform.localEulerAngles = euler;
	}
	
	// Sets camera position relative to player
	public void SetCameraPosition(Vector3 camPos){
		camera.transform.position = camPos;
	}
	
	public void SetCameraLookat(Vector3 lookatPos){
		camera.transform.LookAt(lookatPos);
	}
	
	public void RotatePlayer(Vector3 euler){
		UpdateDebugObject("NEW steering angle: ", euler.z);
		
		// Scales a 45-degree input to 25 degrees, for example 18 becomes 10, then clamps to plus
		// or minus 25.
		steeringEulerAngle = Mathf.Lerp(steeringEulerAngle, (euler.z/45 * 25), 1000 * Time.deltaTime);
		steeringEulerAngle = ClampIfOutOfBounds("Steering ", steeringEulerAngle, -25, 25);
	}
	
	// Sets the player heading
	public void SetPlayerOrientation(Quaternion view){
		playerRoot.transform.rotation = view;
	}
	
	public void SetPlayerLookAt(Vector3 lookatPos){
		playerRoot.transform.LookAt(lookatPos);
	}
    
	// Finds the spawn point by name, falling back to the tutorial spawn
	public Transform GetSpawnTransform(string spawnNiceName){
		// Falls back to the object named "TUTORIAL" and throws only if that is also absent.
		GameObject res = GameObject.Find(spawnNiceName);
		if (res == null){
			res = GameObject.Find("TUTORIAL");
		}
		if (res == null){
			throw new UnityException("Could not find default spawn position named: 'TUTORIAL' in the scene.");
		}
		
		return res.transform;
	}
	
		
	// Gets the tilt angle of the player
	public float GetTilt(){
		// Reports the local Y Euler angle, in the 0 to 360 range Unity returns.
		return player.transform.localEulerAngles.y;
	}
}
