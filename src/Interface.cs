/*
 * Runs the heads-up display and options menu for a bike-riding scene, and places and respawns the
 * bike. Start makes sure spawn slot 0 is filled from the scene. Each Update handles slow motion in
 * movie mode, the key bindings and the speed text, and on its first run puts the bike at the
 * stored spawn. OnGUI draws the fade overlay, crosshair, finish and stats panel, spawn and restart
 * buttons, and, when open, the DrawMenu options. PlayerPrefs key "spownpos" is shared state:
 * SetSpawnPosition, the SetSpawn buttons and DrawMenu write it, and Update and respawnBike read
 * it, with 100 meaning the saved custom pose.
 */
using UnityEngine;
using System;
using Core.Framework;

public class Interface : MonoBehaviour {

    /// <summary>
    /// Switched to the menu camera mode when Escape is pressed.
    /// </summary>
    public Camera_Menager cameraManager;

    /// <summary>
    /// Activated by Escape in Update.
    /// </summary>
    public GameObject Menu;
    /// <summary>
    /// Its Rigidbody is zeroed and its transform is moved by respawnBike.
    /// </summary>
    public GameObject mBikeBody;
    /// <summary>
    /// Source of the physics velocity used for both speed readouts.
    /// </summary>
    public bike_controller car1;
    /// <summary>
    /// Transform placed once, by the first Update, at the stored spawn.
    /// </summary>
    public Transform car1_position;
    /// <summary>
    /// Shared state object: most flags, counters and toggles read or changed here live on it.
    /// </summary>
    public VarBufferScr bfcar1;
    /// <summary>
    /// Its OnObject flag picks the large crosshair over the small dot.
    /// </summary>
    public DragRigidbody2 DragVb1;
    public TextMesh VeloText;
    public GUIStyle GREENStyle;
    public GUIStyle GREENFontStyle;     
    public Texture NEWS;
    public Texture NEWS2;
	/// <summary>
	/// Amount subtracted from the overlay alpha per OnGUI call, scaled by Time.deltaTime.
	/// </summary>
	public float fadeSpeed=0.2f;
    /// <summary>
    /// True while the four-row stats panel is shown; set by the pulsing finish button.
    /// </summary>
    public bool display_Playernames;
    /// <summary>
    /// Set on the first finish so that the finish button is raised only once.
    /// </summary>
    public bool display_Playernames_show_finish=false;

    /// <summary>
    /// True while the pulsing finish button waits to be clicked.
    /// </summary>
    public bool display_PrePlayernames;
    /// <summary>
    /// When true, DrawMenu lists the spawn points in place of the "Set START position" button.
    /// </summary>
    public bool sw_spown;
    public int spown_num=0;
    /// <summary>
    /// GUI depth used while drawing the fade overlay.
    /// </summary>
    private int drawDepth=-1000;
    /// <summary>
    /// Overlay opacity in 0..1; reset to 1 to start a new fade.
    /// </summary>
    private float alpha=1.0f;
    /// <summary>
    /// Direction of the fade; -1 makes the overlay fade out.
    /// </summary>
    private int fadeDir=-1;
    /// <summary>
    /// Spawn points indexed by the "spownpos" preference; slot 0 may be filled by Start.
    /// </summary>
    public Transform[] spown;
    /// <summary>
    /// Pose saved by the SetSpawn button while riding.
    /// </summary>
    public Transform spown_saved=null;
    /// <summary>
    /// Pose saved by the SetSpawn button while walking.
    /// </summary>
    public Transform spown_saved2=null;
    /// <summary>
    /// False until the first Update has placed the bike; it stays false if placement throws.
    /// </summary>
    public bool setpos1=false;
    /// <summary>
    /// Last speed in km/h computed in OnGUI; it keeps its old value while menus are hidden or after
    /// a finish.
    /// </summary>
    public double velocity1=0;
    /// <summary>
    /// Toggled by Tab; hides or shows most of the OnGUI output.
    /// </summary>
    private bool show_menus=true;
    /// <summary>
    /// While false, the stats panel offers "View your ride" in replay mode.
    /// </summary>
    public bool sw_movie_back=false;
    public bool vsyncswitch1=false;
	/// <summary>
	/// Pulsing alpha moved by AnimGUIColors between roughly 0.2 and 1.0.
	/// </summary>
	public float pong1=0f;
	/// <summary>
	/// Current direction of pong1, +1 or -1 per second.
	/// </summary>
	public float d_pong1=1.0f;
    /// <summary>
    /// Ramp from 0 to 20 that wraps; picks the highlighted square in the vote bars.
    /// </summary>
    public double run1=0;
    public double tab_show=0;

    /// <summary>
    /// Texture stretched over the whole screen for the fade.
    /// </summary>
    public Texture2D fadeOutTexture;
    /// <summary>
    /// Toggled by the MENU button; DrawMenu runs only while true.
    /// </summary>
    public bool menu_on1=false;
    public GUIStyle GUIStyle1;
    public GUIStyle GUIStyle21;
    /// <summary>
    /// GUIStyle21 to GUIStyle24 are the avatar button styles for stats rows 0 to 3.
    /// </summary>
    public GUIStyle GUIStyle22;
    public GUIStyle GUIStyle23;
    public GUIStyle GUIStyle24;
    public GUIStyle GUIStyle3;
    public GUIStyle GUIStyle5;

    /// <summary>
    /// Stores a spawn index for the next first-Update placement or respawn; 100 selects the saved
    /// custom pose instead of an array slot.
    /// </summary>
    public void SetSpawnPosition(uint spawnNum) {
       PlayerPrefs.SetInt("spownpos",(int)(spawnNum)); 
    }

    /// <summary>
    /// Fills spown[0] only when it is empty, and throws when the scene lacks the spawn object or
    /// the bike camera. The camera check runs only on that path, and spown needs at least one slot.
    /// </summary>
    void Start(){
        show_menus=true;

       
            if(spown[0] == null){
                GameObject spawnGameObject = GameObject.Find("PrimarySpawnPoint");
                
                if(spawnGameObject == null) {
                    throw new UnityException("Could not find the Primary Spawn Point Object in scene named 'PrimarySpawnPoint'");              
                }
                spown[0]=spawnGameObject.transform;


                if(GameObject.Find ("Camera_bike")==null){
                    throw new UnityException("Bicycle Camera not in the scene!");
                }

                Debug.Log("Primary Spawn Selected: "+spown[0]);
                Debug.Log("CameraPos: " + Camera.mainCamera.transform);
            }
       
        
    }

    /// <summary>
    /// Order matters: key handling runs before the one-time placement, and AnimGUIColors runs last
    /// so OnGUI sees this frame's pulse values.
    /// </summary>
    void Update() {
      // Slow motion works only in movie mode. Each branch changes the values a little every frame
      // while its input is held, and the last branch eases them back when nothing is held.
      if(bfcar1.moviemode){
            // C steps timeScale down 0.1 per frame to a floor of 0.05: from 1.0 it reaches 0.05 on
            // the 10th frame. fixedDeltaTime drops 0.001 per frame to 0.001.
            if(Input.GetKey(KeyCode.C)) {
                Time.fixedDeltaTime -= 0.001f;
                Time.fixedDeltaTime = Mathf.Clamp(Time.fixedDeltaTime, 0.001f, 0.01f);

        
                Time.timeScale -= 0.1f;
                Time.timeScale = Mathf.Clamp(Time.timeScale, 0.05f, 1.0f);
            }
          else 
          if(Input.GetAxis("SlowMo2") != 0) {
                // Fine slow motion: timeScale falls 0.005 per frame to 0.01, which takes 198
                // frames from 1.0.
                Time.fixedDeltaTime -= 0.00005f;
                Time.fixedDeltaTime = Mathf.Clamp(Time.fixedDeltaTime, 0.0001f, 0.01f);

                Time.timeScale -= 0.005f;
                Time.timeScale = Mathf.Clamp(Time.timeScale, 0.01f, 1.0f);
            }
             else 
          if(Input.GetAxis("SlowMo3") != 0) {
                // Coarse slow motion stops at 0.25: from 1.0 it takes three frames.
                Time.fixedDeltaTime -= 0.005f;
                Time.fixedDeltaTime = Mathf.Clamp(Time.fixedDeltaTime, 0.005f, 0.01f);
                Time.timeScale -= 0.25f;
                Time.timeScale = Mathf.Clamp(Time.timeScale, 0.25f, 1.0f);
            }
            
            else{
                // Recovery: fixedDeltaTime is back at its 0.01 ceiling in one frame, and timeScale
                // climbs 0.05 per frame, so from 0.05 it reaches 1.0 after 19 frames.
                Time.fixedDeltaTime += 0.01f;
                Time.fixedDeltaTime = Mathf.Clamp(Time.fixedDeltaTime, 0.0001f, 0.01f);
                Time.timeScale += 0.05f;
                Time.timeScale = Mathf.Clamp(Time.timeScale, 0.05f, 1.0f);
            }
      }

          // Return, Backspace and the Start button respawn the bike once per press.
          if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("360_Start") || Input.GetKeyDown(KeyCode.Backspace)) {
            // OnGUI also resets the fade alpha for Return and Backspace, so a respawn starts with
            // a fully opaque overlay.
            respawnBike();
        }

        if(Input.GetKeyDown(KeyCode.Escape)) {
         
            Menu.active=true;
            // Both Escape checks run in the same frame, so opening the menu also swaps the look
            // mode when the cursor is locked.
            cameraManager.SetCameraMode(CameraMode.MenuCamera);
        }

        if (Input.GetKeyDown ("p")) {
            GeneralManager.getInstance().pauseGame ();
        }
        if (Input.GetKeyDown ("r")) {
            GeneralManager.getInstance().resumeGame ();
        }

        if(Input.GetKeyDown (KeyCode.Tab))
        {
         // Tab swaps the look mode and hides or shows the GUI together.
         bfcar1.SwapLook();  
            show_menus=!show_menus;
            if(show_menus){tab_show=0;}
        }
        if(Input.GetKeyDown (KeyCode.Escape) && bfcar1.CLock==true)//unlock cursor when main menu is on
        {
            bfcar1.SwapLook();  
        }

        // Physics speed times 3.225, rounded: a magnitude of 10 gives 32.25 and shows "32 km/h".
        VeloText.text = (Mathf.Round(car1.BikeBodyPhx.velocity.magnitude * 3.225f)).ToString() + " km/h"; // speedometer0-40km/h

       // Runs until it succeeds once. A missing "spownpos" key reads as 0, so the first spawn
       // point is used.
       if(setpos1==false){
          if(PlayerPrefs.GetInt("spownpos")==100){
               // Value 100 restores the saved pose, raised 0.1 on y; the rotation is rebuilt from
               // the four stored quaternion components.
               car1_position.position = new Vector3(PlayerPrefs.GetFloat("spownSavedPosX"),PlayerPrefs.GetFloat("spownSavedPosY")+0.1f,PlayerPrefs.GetFloat("spownSavedPosZ"));
               car1_position.rotation = new Quaternion(PlayerPrefs.GetFloat("spownSavedRotX"),PlayerPrefs.GetFloat("spownSavedRotY"),PlayerPrefs.GetFloat("spownSavedRotZ"),PlayerPrefs.GetFloat("spownSavedRotW"));
               Debug.Log("Setting Car Position to: " + car1_position);
            }
            else
            {
                int idx = PlayerPrefs.GetInt("spownpos");
                // An index past the array end throws here, before the null check below.
                Transform spawn = spown[idx];
                
                // A null slot throws with every slot's name, or NULL, listed for diagnosis.
                if(spawn == null) {
                    string spawnNames = string.Empty;
                    for(int i = 0; i < spown.Length; i++) {
                        if(spown[i] != null) {
                            spawnNames += " " + spown[i].name;   
                        } else {
                            spawnNames += " NULL";
                        }
                    }


                    throw new UnityException("Could not find spawn point at index: " + idx + ". There are '" + spown.Length + "' registered spawn points: " + spawnNames);
                }
                car1_position.position = spawn.position;
                car1_position.rotation = spawn.rotation;
            }
            // Reached only on success, so a throw above makes every later frame try again.
            setpos1=true;
      }
      AnimGUIColors();
    }

    /// <summary>
    /// pong1 moves one unit per second and reverses below 0.2 or above 1.0, so it can overshoot by
    /// one frame's step. run1 gains 20 per second and wraps after passing 20, so the highlight
    /// sweeps the bars about once per second.
    /// </summary>
    private void AnimGUIColors()
    {
      pong1=pong1+d_pong1*Time.deltaTime;
      if(pong1<0.2){d_pong1=1.0f;}
      else
      if(pong1>1.0){d_pong1=-1.0f;}

      run1+=20*Time.deltaTime;
      if(run1>20.0){run1=0f;}
    }

    //OnGui method; all boxes with variables, movement and tranformation of the gui; when everything is new drawn; material setup
    void OnGUI() { 

        // The cursor is hidden while the mouse is still or the right button is held.
        if(((Input.GetAxis("Mouse X") == 0 && Input.GetAxis("Mouse Y") == 0) || (Input.GetMouseButton(1))))
        {
            Screen.showCursor = false;
        }

        // Button FOUR on the right Sixense controller restarts the fade from fully opaque.
        SixenseInput.Controller rightController = SixenseInput.GetController (SixenseHands.RIGHT);
        if (rightController != null && rightController.GetButton (SixenseButtons.FOUR)) {
            alpha=1.0f;
        }

        //fade camera
        if (Input.GetKeyDown (KeyCode.Backspace) || Input.GetKeyDown (KeyCode.Return)) {
            alpha = 1.0f;
        }
        // The overlay is skipped once alpha is 0.02 or less.
        alpha +=fadeDir*fadeSpeed*Time.deltaTime;
        alpha=Mathf.Clamp01(alpha);
        Color guiColor = GUI.color;
        GUI.color = new Color(guiColor.r, guiColor.g,
                              guiColor.b, alpha);
        GUI.depth = drawDepth;
        if (alpha > 0.02){
            GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fadeOutTexture);}
        
        //end fade

        GUI.color = new Color(guiColor.r, guiColor.g,
            guiColor.b, 1f);

        // Cursor lock and crosshair only while walking with the look lock on; otherwise the cursor
        // is freed.
        if(bfcar1.CLock && bfcar1.walk){//crosshair

         Screen.lockCursor = true;  //lock cursor in the center of the screen

         if(DragVb1.OnObject)
         GUI.Box(new Rect(Screen.width/2-14,Screen.height/2-14,24,24),"",GREENFontStyle);  //draw crosshair
         else
          GUI.Box(new Rect(Screen.width/2-4,Screen.height/2-4,8,8),"",GUIStyle5);  //draw crosshair
        }else{
         Screen.lockCursor = false;     
        }

       

         // All GUI after this is scaled by ScreenScale. The fade and crosshair above are drawn
         // first, so they use unscaled screen coordinates.
         GUI.matrix = Matrix4x4.TRS(  Vector3.zero, Quaternion.identity, new Vector3 (bfcar1.ScreenScale, bfcar1.ScreenScale, 1f)  );


        // A finish raises the pulsing button once; the show_finish flag keeps it from coming back
        // after it is clicked.
        if(!display_PrePlayernames&&bfcar1.finishtrig==1&&!display_Playernames_show_finish)
          {
                  display_Playernames_show_finish=true;
                  display_PrePlayernames=true;
          }

        // The box widens with speed: 30 km/h gives 80 pixels. It is drawn before velocity1 is
        // refreshed below, so it shows the value from the previous call.
        Rect velocity_box=new Rect(Screen.width*0.04f, Screen.height*0.81f, (float)velocity1+50, 40);
        float velkm = (Mathf.Round((float)velocity1 * 1));
        GUI.Button(velocity_box, velkm.ToString() + " km/h");
            if(show_menus && bfcar1.finishtrig==0){
            Color myColor=Color.white;
            velocity1 = car1.BikeBodyPhx.velocity.magnitude * 3.225f;
      
            myColor=new Color((float)velocity1*0.04f, 2-(float)velocity1*0.015f*2, 0f);
            // Resets the base color to white so the alpha variants below start from white.
            GUI.color=Color.white;
            guiColor = GUI.color;
            }

        // This block runs to the end of the menu and debug drawing; only the landing and crash
        // messages below are drawn outside it.
        if(show_menus==true){
            if(display_PrePlayernames){
          GUI.color = new Color(guiColor.r, guiColor.g,
            guiColor.b, pong1);
            var text="FINISH!\npress to show stats";
            // When nofinish is 1 the button drops the FINISH line.
            if(bfcar1.nofinish==1){text="press to show stats";}
            if (GUI.Button(new Rect(450, 40, 150, 80),
            new GUIContent(text, "Press this button to look your stats."),GREENStyle)) {
              display_Playernames=true;  
              bfcar1.DisplayHiscores=true;
              display_PrePlayernames=false;
            }

             GUI.color = new Color(guiColor.r, guiColor.g,
             guiColor.b, 1f);
          }

        // One row per player, four in all: name box, avatar button for viewing that ride, a vote
        // button and an "insane" button.
        if(display_Playernames){//replays buttons
            GUI.Box(new Rect(0, 38, 644, 348),"",GUIStyle5);
            GUILayout.BeginArea(new Rect(2, 40, 640, 450));
            GUIStyle box = GUI.skin.box;

            for (int i=0;i<4;i++)
            {
            box.alignment=TextAnchor.MiddleCenter;
           GUILayout.BeginHorizontal("box", new GUILayoutOption[0]);
           GUILayout.Box(bfcar1.playerNames1[i],GUIStyle5,new GUILayoutOption[]{GUILayout.Width(400),GUILayout.Height(75)});
           // Picks row i's avatar style; after the loop, box holds GUIStyle24.
           switch(i)//player avatar
           {
           case 0: box=GUIStyle21;break;
           case 1: box=GUIStyle22;break;
           case 2: box=GUIStyle23;break;
           case 3: box=GUIStyle24;break;
           }

           if (GUILayout.Button(new GUIContent("","View Player "+(i+1).ToString()+" ride"),box,new GUILayoutOption[]{
                 GUILayout.Width(75),GUILayout.Height(75)})) {
                 // The ride view is chosen by replay mode, and setstop is raised either way.
                 if(!bfcar1.ReplayMode){
                 bfcar1.SetView(i);}
                  if(bfcar1.ReplayMode){bfcar1.SetViewMovie(i);}
                  bfcar1.setstop=1;
                   }

           if (GUILayout.Button(new GUIContent("","Vote for Player "+(i+1).ToString()),GUIStyle1,new GUILayoutOption[]{
                 GUILayout.Width(75),GUILayout.Height(75)})){          
                   // Votes are 1-based: row 0 sends 1.
                   bfcar1.multiLoader.vote1=i+1; bfcar1.multiLoader.UploadVote();
                   }

            if (GUILayout.Button(new GUIContent("","Player "+(i+1).ToString()+" is INSANE!"),GUIStyle3,new GUILayoutOption[]{
                 GUILayout.Width(75),GUILayout.Height(75)})){
                   bfcar1.multiLoader.vote1=i+1; bfcar1.multiLoader.UploadInsane();
                   }
           GUILayout.EndHorizontal(); 
            }

           if(bfcar1.ReplayMode&&sw_movie_back==false){

           // Uses the last avatar style left in box. View index 4 is the player's own ride after
           // the four rows, and movie mode is turned off.
           if (GUILayout.Button(new GUIContent("","View your ride "),box,new GUILayoutOption[]{
                 GUILayout.Width(75),GUILayout.Height(75)})) {
                  bfcar1.SetViewMovie(4);
                  bfcar1.setstop=1;
                  bfcar1.moviemode=false;}

           }

                GUILayout.EndArea();

            for (int i=0;i<4;i++)//vote and respect array
             {GUILayout.BeginArea(new Rect(0, 40+(i*88), 700,  400));
            GUILayout.BeginHorizontal();       
            // Square count is the fourth root of the vote count, clamped to 0..20 and rounded: 81
            // votes give 3 squares and 16 give 2.
            float votes=Mathf.Round(Mathf.Clamp(Mathf.Sqrt(Mathf.Sqrt(bfcar1.votes[i])),0,20));
             for (int j = 0; j < votes; j++) {
            // The last square pulses with pong1, the others sit at 0.4 alpha, and the square
            // matching run1 is drawn fully opaque.
            if(j==(votes-1))
            {
              GUI.color = new Color(guiColor.r, guiColor.g,
                                     guiColor.b, pong1);
             }else
             {
             GUI.color = new Color(guiColor.r, guiColor.g,
                                   guiColor.b, 0.4f);
             }

             if(Mathf.Round((float)run1)==j){GUI.color = new Color(guiColor.r, guiColor.g,
                                   guiColor.b, 1f);}

             GUILayout.Box(new GUIContent("","Votes: "+bfcar1.votes[i].ToString()),GUIStyle1,new GUILayoutOption[]{
                 GUILayout.Width(12+j), GUILayout.Height(12+j)});
                GUI.color = new Color(guiColor.r, guiColor.g,
                            guiColor.b, 1f);
             }
            GUILayout.EndHorizontal();     
            GUILayout.EndArea();

            GUILayout.BeginArea(new Rect(0, 100+(i*88), 700,  400));
            GUILayout.BeginHorizontal();       
            // Same scale doubled: 16 insane votes give 4 squares, and the cap of 20 needs 10000.
            float insane=Mathf.Round(Mathf.Clamp((Mathf.Sqrt(Mathf.Sqrt(bfcar1.insane[i])))*2,0,20));
             for (int j = 0; j < insane; j++) {
            if(j==(insane-1))
            {
              GUI.color = new Color(guiColor.r, guiColor.g,
                                     guiColor.b, pong1);
            }else
             {
             GUI.color = new Color(guiColor.r, guiColor.g,
                                   guiColor.b, 0.4f);
             }

            if(Mathf.Round((float)run1)==j){GUI.color = new Color(guiColor.r, guiColor.g,
                                   guiColor.b, 1f);}

             GUILayout.Box(new GUIContent("","Insane rate: "+bfcar1.insane[i].ToString()),GUIStyle3,new GUILayoutOption[]{
                 GUILayout.Width(12+j), GUILayout.Height(12+j)});
             GUI.color = new Color(guiColor.r, guiColor.g,
                                   guiColor.b, 1f);
            }
            GUILayout.EndHorizontal();     
            GUILayout.EndArea();
             }

            // Shows the tooltip of whichever control the mouse is over, such as a vote count.
            GUI.Label(new Rect(10, 385, 100, 40), GUI.tooltip);

              Color colors1=GUI.color;
            // The remaining vote and insane counters pulse while above zero and dim to 0.4 at
            // zero.
            if(bfcar1.votes_left>0)
            { GUI.color = new Color(colors1.r, colors1.g,colors1.b, pong1);}
            else
            {GUI.color = new Color(colors1.r, colors1.g,colors1.b, 0.4f);}
            GUI.Button(new Rect(540, 0, 40, 40),bfcar1.votes_left.ToString(),GUIStyle1);

             if(bfcar1.insane_left>0)
            { GUI.color = new Color(colors1.r, colors1.g,colors1.b, pong1);}
            else
            {GUI.color = new Color(colors1.r, colors1.g,colors1.b, 0.4f);}
            GUI.Button(new Rect(580, 0, 40, 40),bfcar1.insane_left.ToString(),GUIStyle3);
             GUI.color = new Color(colors1.r, colors1.g,colors1.b, 1f);
        }//display_playnames

        if(bfcar1.walk){
         // Holding key 1 also triggers it, and because GetKey is polled, every OnGUI call writes
         // again while it is held. Writing 100 to "spownpos" makes respawns use this pose.
         if(GUI.Button(new Rect(550, 0, 100, 40),
            new GUIContent("SetSpawn", "Your next respawn will be here"),GREENFontStyle) ||   Input.GetKey ("1")){
                  PlayerPrefs.SetFloat("spownSavedPosX",spown_saved2.position.x);
                  PlayerPrefs.SetFloat("spownSavedPosY",spown_saved2.position.y);
                  PlayerPrefs.SetFloat("spownSavedPosZ",spown_saved2.position.z);
                  PlayerPrefs.SetFloat("spownSavedRotX",spown_saved2.rotation.x);
                  PlayerPrefs.SetFloat("spownSavedRotY",spown_saved2.rotation.y);
                  PlayerPrefs.SetFloat("spownSavedRotZ",spown_saved2.rotation.z);
                  PlayerPrefs.SetFloat("spownSavedRotW",spown_saved2.rotation.w);
                  PlayerPrefs.SetInt("spownpos",100);
    
          }
         }
        
        // Fork, handlebar and camera settings are saved before the reload so the reloaded scene can read them
        // back.
        if(GUI.Button(new Rect(150, 0, 100, 40),"RESTART",GREENFontStyle)){
          PlayerPrefs.SetFloat("fork_spring1", bfcar1.fork_spring1);
          PlayerPrefs.SetFloat("fork_damping1", bfcar1.fork_damping1);
          PlayerPrefs.SetFloat("CamTurn", bfcar1.CamTurn);
          PlayerPrefs.SetFloat("haldle_sens1", bfcar1.haldle_sens1);
          LevelLoadManager.Instance.LoadLevel(Level.Alpine);
        }

        // Riding shows full REPLAY and SetSpawn buttons and saves spown_saved. Walking shows a
        // short RE button instead and saves spown_saved2 through the walking SetSpawn above.
        if(!bfcar1.walk)
        {

          if(GUI.Button(new Rect(350, 0, 100, 40),
             new GUIContent("REPLAY", "Replay last ride. You cant upload your ride after replay! Save before."),GREENFontStyle)){
                   bfcar1.ReplayDump();
             }

         if(GUI.Button(new Rect(450, 0, 100, 40),
            new GUIContent("SetSpawn", "Your next re-spawn will be here"),GREENFontStyle) ||   Input.GetKey ("1")){
                  PlayerPrefs.SetFloat("spownSavedPosX",spown_saved.position.x);
                  PlayerPrefs.SetFloat("spownSavedPosY",spown_saved.position.y);
                  PlayerPrefs.SetFloat("spownSavedPosZ",spown_saved.position.z);
                  PlayerPrefs.SetFloat("spownSavedRotX",spown_saved.rotation.x);
                  PlayerPrefs.SetFloat("spownSavedRotY",spown_saved.rotation.y);
                  PlayerPrefs.SetFloat("spownSavedRotZ",spown_saved.rotation.z);
                  PlayerPrefs.SetFloat("spownSavedRotW",spown_saved.rotation.w);
                  PlayerPrefs.SetInt("spownpos",100);
    
          }
          }else{
           if(GUI.Button(new Rect(350, 0, 40, 40),
             new GUIContent("RE", "Replay last ride. You cant upload your ride after replay! Save before."),GREENFontStyle)){
                   bfcar1.ReplayDump();
             }
          }

          if(bfcar1.walk){
          // StoreBoxes is called, and the NoDefaultObjects preference is set to 1; ResetObjects
          // sets it back to 0.
          if(GUI.Button(new Rect(390, 0, 140, 20),"StoreObjects",GREENStyle)){
               bfcar1.StoreBoxes();
               PlayerPrefs.SetInt("NoDefaultObjects", 1);
             }

          if(GUI.Button(new Rect(390, 20, 140, 20),"ResetObjects",GREENStyle)){
               PlayerPrefs.SetInt("NoDefaultObjects", 0);
             }
          }


        GUI.color=Color.green;

        // Green color and depth 1 apply to the MENU button and everything DrawMenu draws.
        GUI.depth=1;
        if (GUI.Button(new Rect(0, 0, 100, 40), 
                       "MENU",GREENFontStyle)) {
            menu_on1=!menu_on1;

            // Clicking the button flips menu_on1 to open or close the menu.
            tab_show=-40;

        }// when the user clicks the button; the menu is switched open or closed

        if(menu_on1){
        DrawMenu();//draws the Menu when is active
        }

        DrawDebug();

        if(bfcar1.moviemode) 
            GUI.Box(new Rect(15, Screen.height-105, 100, 70),"MOVIE MODE",GREENFontStyle);

        }//show_men

        // Drawn even while menus are hidden, as two copies at about 30% and 69% of screen width.
        if (bfcar1.FPSGoodLanding){
            GUI.Box(new Rect(Screen.width/3.35f,Screen.height/2-7,200,40),"GOOD LANDING! "+bfcar1.maxWvelocity.ToString("F2")+"km/h");
            GUI.Box(new Rect(Screen.width/1.45f,Screen.height/2-7,200,40),"GOOD LANDING! "+bfcar1.maxWvelocity.ToString("F2")+"km/h");
        }if (bfcar1.FPSCollide){
            GUI.Box(new Rect(Screen.width/3.35f,Screen.height/2-7,149,40),"CRASH!");
            GUI.Box(new Rect(Screen.width/1.45f,Screen.height/2-7,149,40),"CRASH!");
        }

    }

    /// <summary>
    /// Draws the options panel: spawn selection, VSync, camera and sensitivity toggles, effect
    /// switches, sliders, quality levels and the news button.
    /// </summary>
    void DrawMenu() {

        GUI.Box(new Rect(0,0,500,500),"");
        if(sw_spown) {
           GUILayout.BeginArea(new Rect(10, 200, 200, 400));
           for(int i = 0 ; i < spown.Length ; i++) {
               // Choosing a spawn stores its index and reloads the level.
               if(GUILayout.Button(spown[i].name)) {
                   PlayerPrefs.SetInt("spownpos", i);
                   LevelLoadManager.Instance.LoadLevel(Level.Alpine);
                   sw_spown = false;
               }
           }     
           // Shows the stored spawn index.
           GUILayout.Button(PlayerPrefs.GetInt("spownpos").ToString());
           GUILayout.EndArea(); 
        } else if (GUI.Button(new Rect(10, 200, 150, 40),"Set START position")) {
            sw_spown=!sw_spown;
        }

        if (GUI.Button(
                       new Rect (0,
                                 450,
                                 100,
                                 40),("VSync" +QualitySettings.vSyncCount.ToString()) )) {
            // Clicks toggle only between 0 and 1; any other VSync count is left unchanged.
            if(QualitySettings.vSyncCount==1){QualitySettings.vSyncCount=0;}
            else
                if(QualitySettings.vSyncCount==0){QualitySettings.vSyncCount=1;}
        }
        // Two buttons share one spot and swap the flag; the stored value always matches the new
        // state, 0 when it is turned off and 1 when it is turned on.
        if(bfcar1.save_cam_num){
        if (GUI.Button(
                       new Rect (10,
                                 100,
                                 120,
                                 15), "save_cam_num")) {
            bfcar1.save_cam_num=!bfcar1.save_cam_num;
            PlayerPrefs.SetInt("save_cam_num", 0);
        }}
        if(!bfcar1.save_cam_num){
        if (GUI.Button(
                       new Rect (10,
                                 100,
                                 120,
                                 15), "default_cam_num")) {
            bfcar1.save_cam_num=!bfcar1.save_cam_num;
            PlayerPrefs.SetInt("save_cam_num", 1);
        }}

        if(bfcar1.back_sens_x2){
        if (GUI.Button(
                       new Rect (10,
                                 125,
                                 120,
                                 15), "back_sens_x2")) {
            bfcar1.back_sens_x2=!bfcar1.back_sens_x2;
            PlayerPrefs.SetInt("back_sens_x2", 0);
        }}
        if(!bfcar1.back_sens_x2){
        if (GUI.Button(
                       new Rect (10,
                                 125,
                                 120,
                                 15), "back_sens_low")) {
            bfcar1.back_sens_x2=!bfcar1.back_sens_x2;
            PlayerPrefs.SetInt("back_sens_x2", 1);
        }}

        // Each pair below shows the current state as its label, red for off and green for on, and
        // a click calls the opposite switch.
        if(bfcar1.showcameras==false){
        if (GUI.Button(
                       new Rect (180,
                                 225,
                                 100,
                                 15), "show cameras")) {
            bfcar1.ShowCameras();
        }}

         if(bfcar1.showcameras==true){
        if (GUI.Button(
                       new Rect (180,
                                 225,
                                 100,
                                 15), "hide cameras")) {
            bfcar1.HideCameras();
        }}

         if(bfcar1.DOF==false){
        GUI.color=Color.red;
        if (GUI.Button(
                       new Rect (500,
                                 225,
                                 150,
                                 15), "DOF BLUR OFF")) {
            bfcar1.DOFon();
        }}
        if(bfcar1.DOF==true){
        GUI.color=Color.green;
        if (GUI.Button(
                       new Rect (500,
                                 225,
                                 150,
                                 15), "DOF BLUR ON")) {
            bfcar1.DOFoff();
        }}

        if(bfcar1.MBlur==false){
        GUI.color=Color.red;
        if (GUI.Button(
                       new Rect (500,
                                 245,
                                 150,
                                 15), "MOTION BLUR OFF")) {
            bfcar1.MBlurOn();
        }}
        if(bfcar1.MBlur==true){
        GUI.color=Color.green;
        if (GUI.Button(
                       new Rect (500,
                                 245,
                                 150,
                                 15), "MOTION BLUR ON")) {
            bfcar1.MBlurOff();
        }}

        if(bfcar1.Opponent==false){
        GUI.color=Color.red;
        if (GUI.Button(new Rect (500,275,150,15), "Add BOT Rider")) {
            bfcar1.OpponentOn();
        }}
        if(bfcar1.Opponent==true){
        GUI.color=Color.green;
        if (GUI.Button(
                       new Rect (500,
                                 275,
                                 150,
                                 15), "Remove BOT Rider")) {
            bfcar1.OpponentOff();
        }}


        if(bfcar1.DynamicO==false){
        GUI.color=Color.red;
        if (GUI.Button(new Rect (500,295,150,15), "DynamicObjectsOFF")) {
           bfcar1.DynamicObjectsON();
        }}
        if(bfcar1.DynamicO==true){
        GUI.color=Color.green;
        if (GUI.Button(new Rect (500,295,150,15), "DynamicObjectsON")) {
           bfcar1.DynamicObjectsOFF();
        }}

        if(bfcar1.Tut1O==false){
        GUI.color=Color.red;
        if (GUI.Button(new Rect (500,365,150,15), "TutorialOFF")) {
            bfcar1.Tut1ON();
        }}
        if(bfcar1.Tut1O==true){
        GUI.color=Color.green;
        if (GUI.Button(new Rect (500,365,150,15), "TutorialON")) {
            bfcar1.Tut1OFF();
        }}

        if(bfcar1.PedalOn==false){
        GUI.color=Color.red;
        if (GUI.Button(new Rect (500,380,150,15), "PedalOff")) {
            bfcar1.PedalON();
        }}
        if(bfcar1.PedalOn==true){
        GUI.color=Color.green;
        if (GUI.Button(new Rect (500,380,150,15), "PedalOn")) {
            bfcar1.PedalOFF();
        }}


        if(bfcar1.Helmet==false){
        GUI.color=Color.red;
        if (GUI.Button(new Rect (500,400,150,15), "HelmetOff")) {
            bfcar1.HelmetON();
        }}
    
         if(bfcar1.Helmet==true){
        GUI.color=Color.green;
        if (GUI.Button(new Rect (500,400,150,15), "HelmetOn")) {
            bfcar1.HelmetOFF();
        }}

         if(bfcar1.RHydra==false){
        GUI.color=Color.red;
        if (GUI.Button(new Rect (500,320,150,40), "RazerHYDRAoff")) {
            bfcar1.RHydraON();
        }}
        if(bfcar1.RHydra==true){
        GUI.color=Color.green;
        if (GUI.Button(new Rect (500,320,150,40), "RazerHYDRAon")) {
            bfcar1.RHydraOFF();
        }}

        GUI.color=Color.green;
        
        // Sliders write straight into the shared object: handlebar 0.5..3.0, camera turn -15..15,
        // fork spring 5..280 and damping 0.05..5.8. RESTART saves these four values.
        bfcar1.haldle_sens1 = GUI.HorizontalSlider(new Rect(225, 50,100, 8), bfcar1.haldle_sens1, 0.5f, 3.0f);

        GUI.Label(new Rect(350, 50, 150, 30), "HndlbarSENS: "+(bfcar1.haldle_sens1).ToString("F1")); 

        GUI.Label(new Rect(350, 70, 700, 200), "CameraTurn"); 
        bfcar1.CamTurn = GUI.HorizontalSlider(new Rect(225,70,100,8),bfcar1.CamTurn, -15F, 15F);

        
        GUI.Label(new Rect(350, 100, 700, 200), "FORK:"); 
        bfcar1.fork_spring1 = GUI.HorizontalSlider(new Rect(225, 125,100, 8), bfcar1.fork_spring1, 5f, 280f);
        GUI.Label(new Rect(350, 125, 100, 30), "Spring: "+bfcar1.fork_spring1); 

        bfcar1.fork_damping1 = GUI.HorizontalSlider(new Rect(225, 155,100, 8), bfcar1.fork_damping1, 0.05f, 5.8f);
        GUI.Label(new Rect(350, 155, 100, 30), "Damper: "+(bfcar1.fork_damping1).ToString("F2")); 

        if (GUI.Button(new Rect(350, 175, 100, 40),
            "Default")) {
              // Default fork settings: spring 45 and damping 0.1.
              bfcar1.fork_spring1 = 45.0f;
              bfcar1.fork_damping1 = 0.1f;
        }

        GUILayout.BeginArea(new Rect(0, 505, 140, 1450));
        string[] names = QualitySettings.names;
        GUILayout.BeginVertical(new GUILayoutOption[0]);

        for(int i = 0; i < names.Length; i++)
        {
          // One button per configured quality level; true also applies the more expensive changes.
          if(GUILayout.Button(names[i],new GUILayoutOption[0]))
            QualitySettings.SetQualityLevel(i,true);
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
        
         if (GUI.Button(new Rect(10, Screen.height-45, 550, 40), 
            "MTBFreeride v.045. ©Jane Roe, 2014, Sample Games.",GREENFontStyle)){
            Application.OpenURL("http://mtbfreeride.example/");//web site
        }

        GUI.color=new Color(1f,1f,1f);

    // A missing key reads as 0, so the first news button shows: it selects spawn 7, sets both
    // flags to 1 and reloads. After that the second button selects spawn 0 and sets both flags to
    // 2, and once they are 2 neither button is drawn.
    if (PlayerPrefs.GetInt("RiftWings") != 1)
    {

      if(GUI.Button(new Rect(240, 240, 256,256),NEWS)){
        PlayerPrefs.SetInt("spownpos", 7);
        PlayerPrefs.SetInt("RiftWings", 1);
        PlayerPrefs.SetInt("Helmet", 1);
        LevelLoadManager.Instance.LoadLevel(Level.Alpine);
      }
    }else if (PlayerPrefs.GetInt("RiftWings") == 1)
      {

      if(GUI.Button(new Rect(240, 240, 256,256),NEWS2)){
        PlayerPrefs.SetInt("spownpos", 0);
        PlayerPrefs.SetInt("RiftWings", 2);
        PlayerPrefs.SetInt("Helmet", 2);
        LevelLoadManager.Instance.LoadLevel(Level.Alpine);
      }
      }



    }


    void DrawDebug() {
      // Shows two values from the shared object to two decimals.
      GUI.Label(new Rect(50, 425, 100, 30), "debug: "+bfcar1.var1.ToString("F2"));
      GUI.Label(new Rect(50, 445, 100, 30), "debug: "+bfcar1.var2.ToString("F2"));

     }


    /// <summary>
    /// Zeros the bike body's velocities first so it does not keep its momentum after the move.
    /// Sleep is called on this component's own GameObject rigidbody.
    /// </summary>
    void respawnBike() {
        Rigidbody tmpRigidbody = mBikeBody.GetComponent<Rigidbody> ();
        tmpRigidbody.velocity=new Vector3(0,0,0);
        tmpRigidbody.angularVelocity=new Vector3(0,0,0);
        rigidbody.Sleep ();
        Debug.Log("Respawning after start/restart pressed");
        int spawnIdx = PlayerPrefs.GetInt("spownpos");

        //hack: I stored all my custom respawns values at 100
        if(spawnIdx == 100){
          mBikeBody.transform.position = new Vector3(PlayerPrefs.GetFloat("spownSavedPosX"),PlayerPrefs.GetFloat("spownSavedPosY")+3.37f,PlayerPrefs.GetFloat("spownSavedPosZ"));
          mBikeBody.transform.rotation = new Quaternion(PlayerPrefs.GetFloat("spownSavedRotX"),PlayerPrefs.GetFloat("spownSavedRotY"),PlayerPrefs.GetFloat("spownSavedRotZ"),PlayerPrefs.GetFloat("spownSavedRotW"));
          Debug.Log("Setting Car Position to: " + car1_position);
        }
        // The index is then checked against the array as well. When 100 is at or past the array
        // length, the saved pose stays and only a log line is written. A valid index moves the
        // bike to that slot but resets the rotation to identity, while Update copies the spawn's
        // rotation.
        if(spown.GetLength(0) <= spawnIdx) {
            Debug.Log("Spawn point not set!");
        } else {
            Debug.Log("Setting bike position x to: " + spown[spawnIdx].position.x);
            Debug.Log("Setting bike position y to: " + spown[spawnIdx].position.y);
            Debug.Log("Setting bike position z to: " + spown[spawnIdx].position.z);
            mBikeBody.transform.position = new Vector3 (spown [spawnIdx].position.x, spown [spawnIdx].position.y, spown [spawnIdx].position.z);
            mBikeBody.transform.rotation = Quaternion.identity;
        }
    }
}
