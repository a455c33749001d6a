/*
 * Acts as a shared hub of settings and session state: Start loads tuning values, player names,
 * votes and feature toggles from PlayerPrefs and fills in defaults, Update pushes live values into
 * the ScrRecord component each frame, and public methods switch features, views and look modes.
 * Each feature toggle is a method pair that sets a bool, sometimes activates an object, and saves
 * 1 for on or 2 for off. ScrRecordController is assigned in Start, and Update and the Set methods
 * read it.
 */
using UnityEngine;

public class VarBufferScr : MonoBehaviour {

	/// <summary>
	/// Taken from ScrPlayvb1 in Start; receives tuning and vibration values every frame.
	/// </summary>
	private ScrRecord ScrRecordController;
	public ScrPlay vb1Play;
	public GameObject ScrPlayvb1;
	public MouseLook vb3; 
	public MouseLook vb4;
	public float var1;
	public float var2;
	public CamReplay vbCamReplay;
	public lookAt_smooth VievCamScript;
	public Transform[] ViewLink;
	public bool Alpha;
	public float ScreenScale = 1.0f;
	public HBarLook RH1;
	public SixenseHandController RHHand1;
	public SixenseHandController RHHand2;
	public int spownpos1=1;
	public int oldspownpos1=1;
	public Transform outpos1;
	public Transform FPSpos1;
	public int out1;
	public bool walk;
	public float vibro1;
	public float vibro2;
	public bool showcameras;
	public int scorex1;
	public int difficulty1 = 1;
	public string difficulty2 = "";
	public int secret1;
	public int dividerx1 = 1;
	public int multiplierx1 = 1;
	public int main_start_lockerx1;
	public int finishtrig;
	public int nofinish;
	public float timer1;
	public float playerfinishtime;
	public float oldplayerfinishtime;
	public int nofile;
	public bool crashed1;
	public bool loaded1;
	public int setstop;
	public bool DisplayHiscores;
	public bool DisplayPublish;
	public bool DisplayRegister;

	public string playerName1 = "";
	public bool LogedIn;
	public int current_Player_level = 1;
  public float debug1;
	public float bunny;

	public bool twodmode;
	public bool setmoviemode;
	public bool moviemode;
	public bool ReplayMode = false;
	public bool ReplayModeIsSet = false;
	public int ReplayModeCamPlace = 0;  

	public GameObject PlayerRE; 

	public float maxvelocity = 1.0f;
	public float maxWvelocity;
	public string[] playerNames1 = {"Player1","Player2 olololo!!!!","Player3 lalalalfokdfdgjbdgjbdfrrrrreee","Player4"};
	public string[] replayNames1 = {"r1","r2","r3","r4"};
	public int[] votes = {0,0,0,0};
	public int[] insane = {0,0,0,0};
	public int votes_left;
	public int insane_left;
	public int SkyWalker; 
	public int FilmDirector;
	public MultiLoader multiLoader;
	public bool bool_test1;

	public float fork_spring1 = 100;
	public float fork_damping1 = 1;
	public float haldle_sens1 = 1;
	public float haldle_sens2 = 5;

	public int ccam = 1;
	public float CamTurn;
	public bool back_sens_x2;
	public bool save_cam_num;

	public GameObject RHydraInput;

	//Expreimental
	public bool grass_dynamics = true;
	public bool CLock = true;
	public bool RHydra = true;
	public bool DOF = true;
	public bool MBlur = true;
	public bool Opponent = false;
	public GameObject OpponentCar; //for opponent car activation 
	public bool DynamicO = false;
	public bool Tut1O = false;
	public bool PedalOn;

	public bool FPSCollide = false;
	public float FPSVelocity = 0.0f;
	public bool FPSOnFly = false;
	public bool FPSGoodLanding;

	public bool AutoGetOut;

	//VR HM
	public GameObject Helmet1;
	public Camera HelmetCamera;
	public bool Helmet;
	public bool OVR;
	
	
	void Start () {
	
		ScrRecordController = ScrPlayvb1.GetComponent<ScrRecord>();

		// GetFloat returns 0 for a missing key, which the check below treats as no saved tuning.
		fork_spring1 = PlayerPrefs.GetFloat("fork_spring1");
		fork_damping1 = PlayerPrefs.GetFloat("fork_damping1");
		CamTurn = PlayerPrefs.GetFloat("CamTurn");

		if (PlayerPrefs.GetInt("back_sens_x2") == 1)
			back_sens_x2 = true;
		else
			back_sens_x2 = false;



		// A zero spring means nothing was saved, so spring and damping both get defaults,
		// replacing whatever damping was read.
		if (fork_spring1 == 0.0f)
		{
			fork_spring1 = 14.0f;
			fork_damping1 = 0.06f;
		}

		haldle_sens1 = PlayerPrefs.GetFloat("haldle_sens1");
		// Values below 0.5, including 0 from a missing key, fall back to 2.
		if (haldle_sens1 < 0.5)
			haldle_sens1 = 2.0f;

		// Reset to 5 on every start, whatever the inspector holds.
		haldle_sens2 = 5.0f;
		out1 = 0;


		// A missing key gives an empty string, replacing the initial names; the four slots line up
		// with the four-element votes and insane arrays.
		playerNames1[0] = PlayerPrefs.GetString("Player1_name");
		playerNames1[1] = PlayerPrefs.GetString("Player2_name");
		playerNames1[2] = PlayerPrefs.GetString("Player3_name");
		playerNames1[3] = PlayerPrefs.GetString("Player4_name");
		votes[0] = PlayerPrefs.GetInt("Player1_votes");
		votes[1] = PlayerPrefs.GetInt("Player2_votes");
		votes[2] = PlayerPrefs.GetInt("Player3_votes");
		votes[3] = PlayerPrefs.GetInt("Player4_votes");

		insane[0] = PlayerPrefs.GetInt("Player1_insane");
		insane[1] = PlayerPrefs.GetInt("Player2_insane");
		insane[2] = PlayerPrefs.GetInt("Player3_insane");
		insane[3] = PlayerPrefs.GetInt("Player4_insane");
		current_Player_level = PlayerPrefs.GetInt("Player_level");

		// Overrides both the field initializer and any inspector value.
		maxvelocity = 1.7f;

		// ReplayDump is a one-shot request saved by ReplayDump(); clearing it means the next load
		// starts normally, while IsReplayDump marks this session as a replay so ReplayDump() skips
		// dumping again.
		if (PlayerPrefs.GetInt("ReplayDump")==1)
		{
			ReplayMode = true;
			PlayerRE.SetActive(true);
			PlayerPrefs.SetInt("ReplayDump",0);
			setstop = 1;
			moviemode = true;

			PlayerPrefs.SetInt("IsReplayDump",1);
		}
		else
		{ 
			PlayerRE.SetActive(false);
			ReplayMode = false;
			PlayerPrefs.SetInt("ReplayDump",0);
			PlayerPrefs.SetInt("IsReplayDump",0);
		}

		//DOF dynamic
		if (PlayerPrefs.GetInt("DOF") == 1)
		{
			// Every toggle below reads 1 as on; 2, an unset 0 or any other value turns it off, and
			// the called method writes 1 or 2 back.
			DOFon();
		}
		
		else if (PlayerPrefs.GetInt("DOF") == 2)
		{
			DOFoff();
		}
		
		else
		{
			DOFoff();
		}

		//Motion Blur
		if (PlayerPrefs.GetInt("MBlur") == 1)
		{
			MBlurOn();
		}
		
		else if (PlayerPrefs.GetInt("MBlur") == 2)
		{
			MBlurOff();
		}
		
		else
		{
			MBlurOff();
		}

		//Opponent car ON-OFF
		if (PlayerPrefs.GetInt("Opponent") == 1)
		{
			OpponentOn();
		}
		
		else if (PlayerPrefs.GetInt("Opponent") == 2)
		{
			OpponentOff();
		}
		
		else
		{
			OpponentOff();
		}

		//Dynamic objects ON-OFF
		if (PlayerPrefs.GetInt("DynamicO") == 1)
		{
			DynamicObjectsON();
		}
		
		else if (PlayerPrefs.GetInt("DynamicO") == 2)
		{
			DynamicObjectsOFF();
		}
		
		else
		{
			DynamicObjectsOFF();
		}

		//Tutorial ON-OFF
		if (PlayerPrefs.GetInt("Tut1") == 1)
		{
			Tut1ON();
		}
		
		else if (PlayerPrefs.GetInt("Tut1") == 2)
		{
			Tut1OFF();
		}
		
		else
		{
			Tut1OFF();
		}

		//Pedal ON-OFF
		if (PlayerPrefs.GetInt("PedalOn") == 1)
		{
			PedalON();
		}
		
		else if (PlayerPrefs.GetInt("PedalOn") == 2)
		{
			PedalOFF();
		}
		
		else
		{
			PedalOFF();
		}



		//RHydra ON-OFF
		if (PlayerPrefs.GetInt("RHydra") == 1)
		{
			// The RHydra pair also activates or deactivates RHydraInput, so that object must be
			// assigned.
			RHydraON();
		}
		
		else if (PlayerPrefs.GetInt("RHydra") == 2)
		{
			RHydraOFF();
		}
		
		else
		{
			RHydraOFF();
		}
	    //RiftWings
		if (PlayerPrefs.GetInt("RiftWings") == 1)
		{
		    
		}

		else if (PlayerPrefs.GetInt("RiftWings") == 2)
		{
		  
		}
		//Helmet
		if (PlayerPrefs.GetInt("Helmet") == 1)
		{
			HelmetON();
		}

		else if (PlayerPrefs.GetInt("Helmet") == 2)
		{
			HelmetOFF();
		}

		else
		{
			HelmetOFF();
		}	

		// Sensor presence is checked only here; Update never refreshes OVR.
		if (OVRDevice.IsSensorPresent()) 
		{ 
			OVR=true; 
		}
		else
		{
			OVR=false;
		}	


	}

	void Update () {

		// Alpha is true only while RH1 reports exactly 1.
		Alpha=RH1.Alpha==1;




		// Widths from 1200 to 1500 leave ScreenScale as it was, so 1300 after a width of 1000
		// stays 0.8.
		if (Screen.width < 1200)
		{
			ScreenScale=0.8f;
		}

		if (Screen.width >1500)
		{
			ScreenScale=1.0f;
		}


		 crashed1=vb1Play.crashed1;
		// The session timer runs while finishtrig is 0 and is never reset in this component.
		if (finishtrig==0)
		    timer1=timer1+Time.deltaTime;
		// Vote counts from multiLoader are truncated to int.
		votes_left=(int)multiLoader.votes_left; insane_left=(int)multiLoader.insane_left; FilmDirector=multiLoader.FilmDirector;
		multiLoader.DisplayHiscoresExt=DisplayHiscores;
		
		// Pushed every frame so changes made through this component reach the recorder within one
		// frame.
		ScrRecordController.fork_spring1=fork_spring1;
		ScrRecordController.fork_damping1=fork_damping1;
		ScrRecordController.CamTurn=CamTurn;
		ScrRecordController.haldle_sens1=haldle_sens1;
		
		// vibro2 is clamped to 0..1 and then gets random jitter up to vibro1, so the sent value
		// can pass 1: vibro2 0.9 with vibro1 0.3 can give 1.2.
		vibro2=Mathf.Clamp(vibro2, 0.0f, 1.0f)+Random.Range(0.0f, vibro1);
		ScrRecordController.vibro1=vibro1;
		ScrRecordController.vibro2=vibro2;
		
		// Both decay toward zero at 27.5 per second, so a vibro1 of 1 fades in about 0.036 s.
		vibro1=Mathf.MoveTowards(vibro1, 0f, 0.5f*Time.deltaTime*55f);
		vibro2=Mathf.MoveTowards(vibro2, 0f, 0.5f*Time.deltaTime*55f);
		
	}

	/// <summary>
	/// The parameter shadows the timer1 field; only the recorder state changes.
	/// </summary>
	public void SetFinish1(int timer1){
		ScrRecordController.state1.finishtime=timer1;		
	}

	public void SetStartpos1(int spownposnew){
		ScrRecordController.state1.spownpos=spownposnew;		
	}

	public void SetNofinish(){
		nofinish=1;
	}
	
	/// <summary>
	/// Only crash positions above 90000 are replaced, using the recorder's current point count;
	/// smaller values stay.
	/// </summary>
	public void SetCrashpos1(){
		if (ScrRecordController.state1.crashpos>90000)
			ScrRecordController.state1.crashpos=ScrRecordController.numpoints;
	}

	/// <summary>
	/// view1 must be a valid ViewLink index; also sets out1 to 11.
	/// </summary>
	public void SetView(int view1){
		VievCamScript.link = ViewLink[view1];
		out1=11;
	}
	/// <summary>
	/// Points the replay camera at the chosen ViewLink entry and switches on replay and movie mode.
	/// </summary>
	public void SetViewMovie(int view1){
		vbCamReplay.Bike1 = ViewLink[view1];
		ReplayMode=true;
		moviemode = true; 
	}

	/// <summary>
	/// Dumps the recording only when this session isn't already a replay, then saves the ReplayDump
	/// flag that Start checks and loads level 1.
	/// </summary>
	public void ReplayDump() {
		if (PlayerPrefs.GetInt("IsReplayDump")==0)
		    ScrRecordController.Dump();
		PlayerPrefs.SetInt("ReplayDump",1);
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Finds the first DynamicObjects in the scene and forwards the call.
	/// </summary>
	public void StoreBoxes(){
		(FindObjectOfType(typeof(DynamicObjects)) as DynamicObjects).StoreBoxes();
	}

	/// <summary>
	/// Straight-line distance from tr1 to FPSpos1.
	/// </summary>
	public float DistanceToFps(Transform tr1){
	 return Vector3.Distance (tr1.position, FPSpos1.position);
	}

	/// <summary>
	/// Flips CLock and copies the new value to both MouseLook components; FreeLook and HoldLook
	/// force false or true instead.
	/// </summary>
	public void SwapLook(){
		CLock=!CLock;
		if (CLock==false)
		{
			vb3.CLock = false;
			vb4.CLock = false;
		}
		
		if (CLock==true)
		{
			vb3.CLock = true;
			vb4.CLock = true;
		}
		
	}
	public void FreeLook(){
		CLock= false;
		vb3.CLock = false;
		vb4.CLock = false;
	}
	public void HoldLook(){
		CLock= true;
		vb3.CLock = true;
		vb4.CLock = true;
	}
	//////////Show Cameras//////////
	public void ShowCameras(){
		
		// Saves 1 or 0 under ShowCameras, unlike the 1/2 scheme of the toggles below.
		vbCamReplay.ShowCameras();
		showcameras=true;
		PlayerPrefs.SetInt("ShowCameras", 1);
	}
	
	public void HideCameras(){
		
		vbCamReplay.HideCameras();
		showcameras=false;
		PlayerPrefs.SetInt("ShowCameras", 0);
	}

	//REPLAY SETS

	//DOF
	public void DOFon()
	{
		// The DOF, MBlur, DynamicO, Tut1 and Pedal pairs change only their flag and the saved
		// value.
		DOF = true;
		PlayerPrefs.SetInt("DOF", 1);
	}
	
	public void DOFoff()
	{
		DOF = false;
		PlayerPrefs.SetInt("DOF", 2);
	}

	//MBlur
	public void MBlurOn()
	{
		MBlur = true;
		PlayerPrefs.SetInt("MBlur", 1);
	}
	
	public void MBlurOff()
	{
		MBlur = false;
		PlayerPrefs.SetInt("MBlur", 2);
	}
	
	//Opponent ON-OFF
	public void OpponentOn()
	{
		// The Opponent pair also activates or deactivates OpponentCar, so that object must be
		// assigned before Start.
		OpponentCar.SetActive(true);
		Opponent = true;
		PlayerPrefs.SetInt("Opponent", 1);
	}
	
	public void OpponentOff()
	{
		OpponentCar.SetActive(false);
		Opponent = false;
		PlayerPrefs.SetInt("Opponent", 2);
	}
	
	//Dynamic objects ON-OFF
	public void DynamicObjectsON()
	{
		DynamicO = true;
		PlayerPrefs.SetInt("DynamicO", 1);
	}
	
	public void DynamicObjectsOFF()
	{
		DynamicO = false;
		PlayerPrefs.SetInt("DynamicO", 2);
	}

	//Tutorial ON-OFF
	public void Tut1ON()
	{
		Tut1O = true;
		PlayerPrefs.SetInt("Tut1", 1);
	}
	
	public void Tut1OFF()
	{
		Tut1O = false;
		PlayerPrefs.SetInt("Tut1", 2);
	}
	
	//PEDAL ON_OFF
	public void PedalON()
	{
		PedalOn = true;
		PlayerPrefs.SetInt("PedalOn", 1);
	}
	
	public void PedalOFF()
	{
		PedalOn = false;
		PlayerPrefs.SetInt("PedalOn", 2);
	}

	//RHydra ON-OFF
	public void RHydraON()
	{
		RHydraInput.SetActive(true);
		RHydra = true;
		PlayerPrefs.SetInt("RHydra", 1);
	}
	
	public void RHydraOFF()
	{
		RHydraInput.SetActive(false);
		RHydra = false;
		PlayerPrefs.SetInt("RHydra", 2);
	}

	//Helmet
	public void HelmetON()
	{
		// Both helmet methods set the near clip plane to 0.03, so it is the same with the helmet
		// on or off.
		Helmet1.SetActive(true);
		Helmet = true;		
		HelmetCamera.nearClipPlane=0.03f;
		PlayerPrefs.SetInt("Helmet", 1);
	}
	
	public void HelmetOFF()
	{
		Helmet1.SetActive(false);
		Helmet = false;
		HelmetCamera.nearClipPlane=0.03f;
		PlayerPrefs.SetInt("Helmet", 2);
	}
}
