using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Globalization;
using MiniJSON;
using Newtonsoft.Json.Linq;

/// <summary>
/// Facilitates general purpose input and output messaging between 
/// Unity and Android through using a bidirectional JNI bridge.
/// This bridge is designed to be generic for use between Java and Unity (C#).
/// The Java call to this method is in GameEngineBindings.java.
/// NOTE: Exceptions must be wrapped for JNI to successfully catch exceptions.
/// </summary>
public class GameEngineBindings : MonoBehaviour {
	
	/**********************************
	 * VARIABLES FOR BIKE SIMULATOR
	 * *********************************/
	 
 	public float dPedalingForce = 0.0f;
 	public float dBrakeRearPercent = 0.0f;
 	public float dBrakeFrontPercent = 0.0f;
 	public float dSteeringAngle = 0.0f;
 	public float dTiltAngle = 0.0f;
	
	public Camera camera;
	public GameObject player;
	public GameObject playerWhAvr;
	public float shiftX;
	public GameControllerBindings controller;
	private Stopwatch stopwatch = new Stopwatch();
	private double lastUpdateTime;
	private bool checkEbove()
	{
		return false;
	}
	private const string CONFIG_XML_FILENAME = "config.xml";
	private const string CONNECTION_JAR_FILEPATH = "Assets/Plugins/unityConn.jar";
	private bool ebove;
	/// <summary>
	/// Turns the component off when config.xml does not switch the bike connection on, so Update
	/// never runs against an uninitialised bridge.
	/// </summary>
	void Start(){
		Application.RegisterLogCallback(UnityLogCallback);

        ebove = checkEbove();
        
        if (!isBikeConnectionOn()) {
			enabled = false;
			return; // without the bike connection the script is unusable
		}

        // The bridge must be initialised before the first Update calls updateJson.
        PluginBridge.Init();
		stopwatch.Start();
	}
	
	/// <summary>
	/// Registered with Application.RegisterLogCallback.
	/// Forwards exceptions with their message and stack trace.
	/// </summary>
	/// <param name="stackTrace">Stack trace.</param>
	private void UnityLogCallback(string message, string stackTrace, LogType type){
		// Only exceptions are forwarded; ordinary logs and warnings are dropped.
		if (type == LogType.Exception){
			string errStr = GetFormattedUnityErrorString(message, stackTrace);
			unityLogMessageToJava(errStr);
		}
	}
	
	private string GetFormattedUnityErrorString(string message, string stackTrace){
		return message + "\n-----Unity StackTrace-----" + stackTrace;
	}
	
    // Update is called once per frame
    private void Update() {
        SendGameData(camera.transform, player.transform, player.rigidbody);
    }
	
	// Serializes data into one string separated by commas, numbers with a dot whatever the locale
	private void SerializeArgs(ref StringBuilder str, params object[] args){
		foreach (object obj in args){
			str.Append(Convert.ToString(obj, CultureInfo.InvariantCulture));
			str.Append(",");
		}
	}
	
	/// <summary>
	/// Throws an exception if the raw JSON string is null or empty
	/// </summary>
	private void ThrowExceptionIfJSONInvalid(string jsonString){
		if (jsonString == null || jsonString.Length == 0){
			throw new UnityException("Not a valid JSON string.");
		}
	}
	
	/// <summary>
	/// Processes and executes the JSON commands send from the Android OS.
	/// The raw JSON looks something like: 
	/// 
	/// [
	///		{"type" : "ForceCommand", "data" : {
	///			"force" : "10"
	///		}},
	///		{"type" : "RotateCommand", "data" : {
	///			"euler" : "(0,0,0)"
	///		}}
	/// ]
	///
	/// </summary>
	/// <returns>The JSON update.</returns>
	private void ProcessJSONUpdate(string jsonString) {
		ThrowExceptionIfJSONInvalid(jsonString);
		
		IList<Command> commands = new List<Command>();
		
		// Commands are all built before any executes, so a malformed entry throws before any of
		// them run.
		IList dataArr = Json.Deserialize(jsonString) as IList;
		// A top-level value that is not an array makes dataArr null and this loop throws.
		foreach (var rawObject in dataArr){
			IDictionary obj = rawObject as IDictionary;
			Command cmd = CommandFactory.GetCommand(obj);

			if (cmd != null) {
				commands.Add(cmd);
			}
		}

		foreach (var cmd in commands){
			cmd.Execute();
		}
	}
	
	// Sends a list of data to Android for localisation and processing
	private void SendGameData(Transform camera, Transform playerTransform, Rigidbody playerPhysics) {
		// Serialize world data
		StringBuilder serialStrWorlddata = new StringBuilder();
		// The bridge reads these fields by position; their order and count must match on both
		// sides.
		SerializeArgs(ref serialStrWorlddata,
			playerTransform.position.x, playerTransform.position.y, playerTransform.position.z,
			playerTransform.localEulerAngles.x, playerTransform.localEulerAngles.y, playerTransform.localEulerAngles.z,
			playerTransform.forward.x, playerTransform.forward.y, playerTransform.forward.z,
			playerTransform.up.x, playerTransform.up.y, playerTransform.up.z
		);
		
		// Serialize physics data
		double currentTime = this.stopwatch.Elapsed.TotalMilliseconds;
		// Milliseconds since the previous send, measured with a stopwatch that keeps running while
		// the game is paused.
		double deltaTime = currentTime - lastUpdateTime;
		lastUpdateTime = currentTime;
		
		float velocity = playerPhysics.velocity.magnitude;
		// Speed is signed: negative when the bike moves against its own forward vector.
		if (Vector3.Dot(playerPhysics.velocity, playerPhysics.transform.forward) < 0) {
			velocity = -velocity;
		}
		 
		// The constant up vector, flag, empty string and 1 are sent as-is to keep the positional
		// layout.
		SerializeArgs(ref serialStrWorlddata,
			playerPhysics.velocity.x, playerPhysics.velocity.y, playerPhysics.velocity.z,
			playerPhysics.angularVelocity.x, playerPhysics.angularVelocity.y, playerPhysics.angularVelocity.z,
			playerTransform.position.x, playerTransform.position.y, playerTransform.position.z,
			0f, 1f, 0f,
			velocity, playerPhysics.angularVelocity.magnitude, true, String.Empty, playerPhysics.mass, 1f,
			deltaTime
		);

		// Serialize camera info
		SerializeArgs(ref serialStrWorlddata,
			camera.position.x, camera.position.y, camera.position.z,
			camera.localEulerAngles.x, camera.localEulerAngles.y, camera.localEulerAngles.z);

		// Getting info back
		string updateJsonResponse = null;
		updateJsonResponse = PluginBridge.updateJson(serialStrWorlddata.ToString());
		// A null or empty reply means nothing to apply this frame.
		if (updateJsonResponse != null && updateJsonResponse.Length > 0) {
			JObject o = JObject.Parse(updateJsonResponse);
			JToken oObjects = o["objects"];
			foreach(JToken row in oObjects) {
					string oType = (string)row["type"];
					string oCall = (string)row["call"];
					// A row without a "type" makes oType null and Equals then throws.
					if (oType.Equals("core_bike_data")) {
						processCoreBikeData(row);
					}
					else if (oType.Equals("Map")) {
						if (oCall.Equals("newUserDistance")) {
							processNewUserDistance(row);
						}
					}
			}
		}
	}


	private void processCoreBikeData(JToken row) {
		// The bridge sends dot decimals, read the same whatever the locale.
		float force = float.Parse((string)row["force"], CultureInfo.InvariantCulture);
		float brake_back = float.Parse((string)row["brake_back_percentage"], CultureInfo.InvariantCulture);
		float brake_front =  float.Parse((string)row["brake_front_percentage"], CultureInfo.InvariantCulture);
		float steering = float.Parse((string)row["visual_steering_angle"], CultureInfo.InvariantCulture);		
		float tilt = float.Parse((string)row["tilt_angle"], CultureInfo.InvariantCulture);

		controller.bikeObjectScript.ForwardForceFromBike(force);
		controller.bikeObjectScript.BrakeRearFromBike(brake_back);
		controller.bikeObjectScript.BrakeFrontFromBike(brake_front);
		controller.bikeObjectScript.SteerFromBike(steering);
		controller.bikeObjectScript.TiltFromBike(tilt);
	}

	private void processNewUserDistance(JToken row) {
		float new_user_distance = float.Parse((string)row["1"], CultureInfo.InvariantCulture);
		// Only the exact lowercase string "true" sets a flag; anything else, missing included, is
		// false.
		bool start = "true".Equals((string)row["2"]);
		bool reset = "true".Equals((string)row["3"]);

		controller.bikeObjectScript.PullBike(start, reset, new_user_distance);
	}
	
	private void SendGameMessage(string message, string serialisedPayload){
	}
	
	// Receives the error built in the Registerlog callback
	private void unityLogMessageToJava(string message){
	}




    // NOTE: THIS ACCESSES THE FILESYSTEM 
	public static bool isBikeConnectionOn()
	{
		try{
			using XmlReader xmlReader = XmlReader.Create(Application.dataPath + "/" + CONFIG_XML_FILENAME);
			XmlDocument doc = new XmlDocument();

			doc.Load (xmlReader);
			
			XmlNodeList xBikeConnectionNodes= doc.GetElementsByTagName("BikeConnection");
			// Exactly one BikeConnection node is required; none or several leave the connection
			// off.
			if (xBikeConnectionNodes.Count == 1)
			{
				UnityEngine.Debug.Log ("Found BikeConnection node");
				if(xBikeConnectionNodes.Item(0).Attributes["value"].Value == "On")
				{
					return true;
				}
				else if(xBikeConnectionNodes.Item(0).Attributes["value"].Value == "Off")
				{
					UnityEngine.Debug.Log ("Found BikeConnection node is off");
					return false;
				}
			}
			
		}
		catch (Exception e)
		{
			UnityEngine.Debug.Log(e.StackTrace);
			return false;
		}
		return false;
	}
	
    // Records the game creation
	private void InitCreateGame(){
		try {
			controller.UpdateDebugObject("NEW init create...", true);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
    // Records the game start initialisation
	private void InitStartGame(){
		try {
			controller.UpdateDebugObject("NEW init start...", true);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
    // Records a new start
	private void StartGame(){
		try {
			controller.UpdateDebugObject("NEW start...", true);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}

	}
	
    // Pause the game by stopping time.
	private void PauseGame(){
		try {
			controller.GamePause(true);
			controller.UpdateDebugObject("NEW paused...", true);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}

    // Turn time back on.
	private void ResumeGame(){
		try {
			controller.GamePause(false);
			controller.UpdateDebugObject("NEW resumed...", true);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
    private void ExitGame(){
		try {
			controller.UpdateDebugObject("NEW exited...", true);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	//-------------------------------------------
	// PLAYER COMMANDS
	//-------------------------------------------

	// Sets the player position from map or GPS input
	private void SetPlayerPosition(string playerPositionVec3String){
		try {
			Vector3 res = ParseVector3FromJavaString(playerPositionVec3String);
			controller.SetPlayerPosition(res);
			controller.UpdateDebugObject("NEW pos", res);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	
	// Setting the player rotation eulers from map or GPS input.
	private void SetPlayerRotation(string eulerRotationVec3String){
		try {
			Vector3 euler = ParseVector3FromJavaString(eulerRotationVec3String);
			controller.SetPlayerRotation(euler);
			controller.UpdateDebugObject("NEW player euler", euler);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	// If heading or quaternion info is availible, use this
	private void SetPlayerOrientation(string quaternion){
		try {
			
			controller.SetPlayerOrientation(Quaternion.identity);
			controller.UpdateDebugObject("NEW player orientation", quaternion);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	
	private void SetPlayerLocalRotation(string eulerRotationVec3String){
		try {
			Vector3 euler = ParseVector3FromJavaString(eulerRotationVec3String);
			controller.RotatePlayer(euler);
			controller.UpdateDebugObject("NEW local euler", euler);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	private void SetPlayerLookAt(string lookatPositionVec3String){
		try {
			Vector3 lookatPos = ParseVector3FromJavaString(lookatPositionVec3String);
			controller.SetPlayerLookAt(lookatPos);
			controller.UpdateDebugObject("NEW player lookAt", lookatPos);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	//-------------------------------------------
	// CAMERA COMMANDS
	//-------------------------------------------
	
	private void SetCameraPosition(string cameraPositionVec3String){
		try {
			Vector3 camPos = ParseVector3FromJavaString(cameraPositionVec3String);
			controller.SetCameraPosition(camPos);
			controller.UpdateDebugObject("NEW cam pos...", camPos);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	private void SetCameraRotation(string eulerRotationVec3String){
		try {
			Vector3 euler = ParseVector3FromJavaString(eulerRotationVec3String);
			camera.transform.localEulerAngles = euler;
			controller.UpdateDebugObject("NEW cam euler...", euler);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	private void SetCameraLookAt(string lookatPositionVec3String){
		try {
			Vector3 lookatPos = ParseVector3FromJavaString(lookatPositionVec3String);
			controller.SetCameraLookat(lookatPos);
			controller.UpdateDebugObject("NEW cam lookAt...", lookatPos);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	// Sets a relative position and direction of camera
	private void SetCameraRelativePositionTarget(string relativePosition, string relativeDirection){
		try {
			Vector3 relPos = ParseVector3FromJavaString(relativePosition);
			Vector3 relDir = ParseVector3FromJavaString(relativeDirection);
			
			Vector3 pos = 
				relativePosition == null ? camera.transform.position : 
					new Vector3(player.transform.position.x + relPos.x,
					player.transform.position.y + relPos.y,
					player.transform.position.z + relPos.z);
			controller.SetCameraPosition(pos);
			
			Vector3 dir = 
				relativeDirection == null ? 
					new Vector3(
						player.transform.position.x - player.transform.forward.x*10,
						player.transform.position.y - player.transform.forward.y*10,
						player.transform.position.z - player.transform.forward.z*10
					) 
					: new Vector3(
					player.transform.position.x - (player.transform.forward.x + relDir.x)*10,
					player.transform.position.y - (player.transform.forward.y + relDir.y)*10,
					player.transform.position.z - (player.transform.forward.z + relDir.z)*10);
			controller.SetCameraLookat(dir);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	// Send a volume value from Java, in STRING format
	private void SetSoundVolumePercent(string volumeFloatString){
		try {
			float vol = float.Parse(volumeFloatString, CultureInfo.InvariantCulture);
			controller.SetMainListenerVolume(vol);
			controller.UpdateDebugObject("NEW volume", vol);
		} catch (Exception e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}


	// Records the avatar model requested for the player
	private void SetAvatar3DModel(string fileURI) {
		try {
			controller.UpdateDebugObject("NEW avatar...", fileURI);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	// Moves the player to the spawn point of the given track
	private void ChangeTrack(string trackName){
		try {
			controller.UpdateDebugObject("NEW track", trackName);
			
			
			Transform trans = controller.GetSpawnTransform(trackName);
			
			
			controller.SetPlayerPosition(trans.position);
			controller.SetPlayerOrientation(trans.rotation);
		} catch (UnityException e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", e);
		}
	}
	
	
	//------------------------------
	// MISC HELPER 
	//-----------------------------
	
	// Takes a raw string such as "(10.0,0.0,-15)" and converts it into a vec3
	public static Vector3 ParseVector3FromJavaString(string vec3String){
		try {
			// Drops the first and last character, so the input must be bracketed like "(1,2,3)".
			vec3String = vec3String.Substring(1, vec3String.Length-2); // remove brackets
			var vals = vec3String.Split(Convert.ToChar(","));
			return new Vector3(float.Parse(vals[0], CultureInfo.InvariantCulture), float.Parse(vals[1], CultureInfo.InvariantCulture), float.Parse(vals[2], CultureInfo.InvariantCulture));
		} catch (Exception e){
			throw new UnityException("ANDROID-UNITY BINDINGS EXCEPTION", 
				new UnityException("Vector3 String did not conform to format: '(F,F,F)' causing the exception: " + e.Message, e));
		}
	}

}
