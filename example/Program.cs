// The start: does the host's part (Unity's, the editor scene's and the devices') and no more. It builds the
// objects of each level in code, wired as the scene would wire them, and turns input lines into frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// roots holds the parentless objects built since the last Activate, which sleep until it wakes
	/// them. made holds every object built since then, and Activate scans it for empty art fields.
	/// Activate clears both, so each build touches only its own objects.
	/// </summary>
	static List<GameObject> roots = new List<GameObject>(), made = new List<GameObject>();

	/// <summary>
	/// Reads script lines from the file named by the first argument, or from standard input. Each
	/// action line, once done, runs exactly one frame. The exceptions are wait, show, unknown
	/// actions and failed lines, which skip that frame. Returns 1 when no data folder is found,
	/// otherwise 0.
	/// </summary>
	static int Main(string[] args)
	{
		string data = FindData();
		if (data == null) { Console.WriteLine("No Data/config.xml found above this folder; set MTB_DATA to the data folder."); return 1; }
		Host.SetDataPath(data);
		Host.SetPrefsPath(Path.Combine(data, "prefs.txt"));
		RegisterLevels();
		// The server is made once, before any level is built, so every later BuildGame can point
		// MultiLoader's ServerUrl at its Url.
		rideServer = new ReplayServer(Path.Combine(Path.GetTempPath(), "mtb-ride-server"));   // the rides stay for the next run
		BuildLogo();

		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		// The loop ends at the end of input, or after a frame in which Host reports that quitting
		// was asked for; any lines left after that are never read.
		while ((line = input.ReadLine()) != null && !Host.QuitRequested)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Blank and # lines were skipped, so w always has at least one word.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// rest is everything after the action word, and name is the words between the action
			// and the last word. For "axis Mouse X 0.5" that gives rest = "Mouse X 0.5" and name =
			// "Mouse X", so names with spaces work.
			string rest = line.Substring(w[0].Length).Trim(), name = string.Join(" ", w.Skip(1).Take(w.Length - 2));
			try
			{
				// The action word is matched without regard to case.
				switch (w[0].ToLowerInvariant())
				{
					// wait runs its own frames and then continues, skipping the single frame at
					// the loop's end, so "wait 3" advances only what Host.RunFrames(3) runs.
					case "wait": Host.RunFrames(int.Parse(w[1])); continue;
					case "press": Host.Press(Key(w[1])); break;
					case "release": Host.Release(Key(w[1])); break;
					case "axis": Host.SetAxis(name, Num(w[w.Length - 1])); break;
					// Only the word "1" holds the button; any other last word lets it go.
					case "button": Host.SetButton(name, w[w.Length - 1] == "1"); break;
					case "mouse": Host.SetMouse(Num(w[1]), Num(w[2])); break;
					case "mousebutton": Host.SetMouseButton(int.Parse(w[1]), w[2] == "1"); break;
					case "click": Host.Click(rest); break;
					case "enter": case "exit":
						// Both names are single words here, and both objects must be active for
						// Need to find them. The target receives the trigger message with the
						// zone's Collider as its argument.
						GameObject target = Need(w[1]), zone = Need(w[2]);
						target.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", zone.GetComponent<Collider>());
						break;
					case "push": case "spin":   // push OBJECT X Y Z sets a body's velocity, spin its angular velocity
						// The object name is every word between the action and the three numbers.
						// For "push Bike Body 0 0 5" the name is "Bike Body" and the motion is (0,
						// 0, 5).
						var body = Need(string.Join(" ", w.Skip(1).Take(w.Length - 4))).GetComponent<Rigidbody>();
						var motion = new Vector3(Num(w[^3]), Num(w[^2]), Num(w[^1]));
						if (w[0] == "push") body.velocity = motion; else body.angularVelocity = motion;
						break;
					case "collide": case "uncollide":   // collide OBJECT [SPEED]: OBJECT lands on the ground (normal up) and stays on it until uncollide
						// A single contact with its normal pointing up. Relative velocity and
						// impact force are both (0, SPEED, 0), so "collide BikeBody 7" gives (0,
						// 7, 0); without SPEED they are zero. collide sends Enter and then Stay
						// before the frame runs, and objects without those methods are passed
						// over.
						var hit = new Collision { contacts = new[] { new ContactPoint { normal = Vector3.up } } };
						hit.relativeVelocity = hit.impactForceSum = new Vector3(0, w.Length > 2 ? Num(w[2]) : 0, 0);
						foreach (string m in w[0] == "collide" ? new[] { "OnCollisionEnter", "OnCollisionStay" } : new[] { "OnCollisionExit" }) Need(w[1]).SendMessage(m, hit, SendMessageOptions.DontRequireReceiver);
						break;
					// The argument is the remaining words joined by single spaces, or null when
					// there are none.
					case "send": Need(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
					case "gui":
						// Prints the texts Host gathered, then the current text of every GUIText
						// in the scene.
						foreach (string t in Host.GuiTexts) Console.WriteLine("gui: " + t);
						foreach (GUIText t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText))) Console.WriteLine("guitext: " + t.text);
						break;
					// show continues rather than breaking, so looking at an object never advances
					// time.
					case "show":   // show OBJECT: what the editor's inspector shows, its place and its components' plain values
						var shown = Need(rest);
						Console.WriteLine(shown.name + ": position " + shown.transform.position + ", rotation " + shown.transform.rotation.eulerAngles);
						foreach (Component c in shown.GetComponents<Component>())
						{
							// Fields are the public instance ones of a plain type. Properties are
							// only those declared on the component's own type, plus "enabled", and
							// they must be plain and take no index.
							var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => Plain(f.FieldType)).Select(f => f.Name + "=" + f.GetValue(c))
								.Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => (p.DeclaringType == c.GetType() || p.Name == "enabled") && Plain(p.PropertyType) && p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + p.GetValue(c)));
							Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
						}
						continue;
					// The player index name is parsed without regard to case; an unknown name
					// throws ArgumentException, which the catch below reports.
					case "pad": Host.ConnectPad(Enum.Parse<XInputDotNetPure.PlayerIndex>(w[1], true)); break;
					case "slider": Host.SetSlider(int.Parse(w[1]), Num(w[2])); break;
					case "hydra":   // hydra HAND BUTTON 0|1: connects that hand's controller and holds or lets go a button
						var hand = Enum.Parse<SixenseHands>(w[1], true);
						// Uses the hand's controller if SixenseInput already has one; otherwise
						// Host connects it first. The button word is then set or cleared as a flag
						// bit, leaving the other held buttons as they were.
						var pad = SixenseInput.GetController(hand) ?? Host.ConnectHydra(hand);
						var held = Enum.Parse<SixenseButtons>(w[2], true);
						pad.Buttons = w[3] == "1" ? pad.Buttons | held : pad.Buttons & ~held;
						break;
					// An unknown action is reported and runs no frame.
					default: Console.WriteLine("unknown action: " + line); continue;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
			{
				Console.WriteLine("cannot do '" + line + "': " + e.Message);
				continue;
			}
			// The one frame after an action lets scripts see the change in their next Update.
			Host.RunFrames(1);
		}
		if (Host.QuitRequested) Console.WriteLine("quit requested");
		if (Host.Exceptions.Count > 0) Console.WriteLine(Host.Exceptions.Count + " exception(s) logged");
		// The result is 0 even when exceptions were logged; only the count is printed.
		return 0;
	}

	// The project's time settings (a physics step of 0.01 s), applied at start as Unity does; levels 0 and 1
	// are both the game level.
	public static void RegisterLevels()
	{
		Time.fixedDeltaTime = 0.01f;
		// Host calls BuildGame for either index, so each load of level 0 or 1 builds the whole
		// scene again and reassigns the static references below.
		Host.RegisterLevel(0, BuildGame);
		Host.RegisterLevel(1, BuildGame);
	}

	// MTB_DATA, else the first Data folder holding config.xml above the current folder or the program.
	static string FindData()
	{
		string env = Environment.GetEnvironmentVariable("MTB_DATA");
		// A non-empty MTB_DATA is taken as given, made absolute against the current folder, and
		// never checked for config.xml.
		if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
		// The current folder's chain of parents is searched first, then the program folder's, each
		// up to the drive root. The first folder with Data/config.xml wins, and its Data path is
		// returned.
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Data", "config.xml"))) return Path.Combine(d.FullName, "Data");
		return null;
	}

	/// <summary>
	/// Key names are matched without regard to case; an unknown name throws ArgumentException,
	/// which the main loop reports.
	/// </summary>
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }
	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every system locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
	/// <summary>
	/// Decides which field and property types show prints.
	/// </summary>
	static bool Plain(Type t) { return t.IsPrimitive || t == typeof(string) || t == typeof(Vector3) || t == typeof(AudioClip); }
	/// <summary>
	/// GameObject.Find only finds active objects, so sleeping roots, Off objects and prefab
	/// children cannot be named in a script line.
	/// </summary>
	static GameObject Need(string name) { return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name); }

	// A scene object: a root stays asleep until Activate, as a loading scene's objects do; a child joins its parent.
	static GameObject Obj(string name, GameObject parent = null, params Type[] comps)
	{
		var go = new GameObject(name);
		// A root is set inactive before any component is added, so the components' Awake waits for
		// Activate, after all their references have been wired. A child keeps its own flag but
		// sleeps while its root does.
		if (parent == null) { go.SetActive(false); roots.Add(go); }
		else go.transform.parent = parent.transform;
		made.Add(go);
		// Components are added in the order given.
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}
	/// <summary>
	/// T is added last, after comps, and is what gets returned; callers reach the other components
	/// through GetComponent.
	/// </summary>
	static T C<T>(string name, GameObject parent = null, params Type[] comps) where T : Component { return Obj(name, parent, comps).AddComponent<T>(); }
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	/// <summary>
	/// Taking the object out of roots means Activate never wakes it: the prefab holder, the FPS
	/// controller and the second terrain stay asleep.
	/// </summary>
	static GameObject Off(GameObject go) { roots.Remove(go); go.SetActive(false); return go; }
	/// <summary>
	/// Sets the local position, which is the world position for a root, and returns the object so
	/// calls can be chained.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z) { go.transform.localPosition = new Vector3(x, y, z); return go; }
	/// <summary>
	/// Every camera made here is tagged MainCamera; the menu VR eye cameras, made through
	/// C&lt;Camera&gt;, are not.
	/// </summary>
	static Camera Cam(string name, GameObject parent, params Type[] comps) { var c = C<Camera>(name, parent, comps); c.tag = "MainCamera"; return c; }
	static void Setter(Camera c, CameraType type) { var s = Add<CameraSetter>(c.gameObject); s.cameraToSet = c; s.cameraType = type; }
	static T Zone<T>(string name, float x, params Type[] comps) where T : Component
	{
		// When T is BoxCollider itself, C already adds it, so no second collider is appended;
		// otherwise the BoxCollider comes after comps and before T.
		var z = C<T>(name, null, typeof(T) == typeof(BoxCollider) ? comps : comps.Append(typeof(BoxCollider)).ToArray());
		z.GetComponent<BoxCollider>().isTrigger = true;
		// Zones are lined up along x at y 0 and z 500, so Zone("FinishLine", 100) sits at (100, 0,
		// 500).
		At(z.gameObject, x, 0, 500);
		return z;
	}

	// Wakes the built level. Missing art first: every null GUIStyle, texture and audio clip field of the
	// scripts gets a blank placeholder.
	static void Activate()
	{
		// Scans every public instance field of every MonoBehaviour on the objects made, including
		// the children of sleeping holders such as Prefabs.
		foreach (GameObject go in made)
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object v = f.GetValue(mb);
					// The casts use Unity's object equality, so a destroyed texture or clip also
					// counts as empty. Textures get a 1×1 Texture2D, and a clip is named after its
					// field.
					if (f.FieldType == typeof(GUIStyle) && v == null) f.SetValue(mb, new GUIStyle());
					else if (typeof(Texture).IsAssignableFrom(f.FieldType) && (Texture)v == null) f.SetValue(mb, new Texture2D(1, 1));
					else if (f.FieldType == typeof(AudioClip) && (AudioClip)v == null) f.SetValue(mb, new AudioClip(f.Name, 1f));
					else if (f.FieldType == typeof(AudioClip[]))
					{
						// A null array becomes a single empty slot, and each empty slot gets a
						// clip named after the field and its index. A field "clips" holding [a,
						// null] becomes [a, clips1].
						var clips = (AudioClip[])v ?? new AudioClip[1];
						for (int i = 0; i < clips.Length; i++) clips[i] = clips[i] ?? new AudioClip(f.Name + i, 1f);
						f.SetValue(mb, clips);
					}
				}
		// Roots wake only after the placeholders are in, so scripts waking here see filled fields;
		// children wake with their roots.
		foreach (GameObject go in roots) go.SetActive(true);
		roots.Clear();
		made.Clear();
	}

	// The logo scene: Logo_scene with its two camera rigs, six animated parts, a particle system and its sound.
	public static void BuildLogo()
	{
		// Camera, the OVR rig and Logo are the three roots that Activate wakes; the eye cameras
		// and logo parts wake with them.
		var cam = Cam("Camera", null, typeof(AudioListener));
		var ovr = Obj("OVRCameraController", null, typeof(OVRCameraController));
		Cam("CameraLeft", ovr);
		Cam("CameraRight", ovr);
		var logo = C<Logo_scene>("Logo", null, typeof(AudioSource));
		logo.Camera1 = cam.gameObject;
		logo.OVRCamera1 = ovr;
		// Six Animation children, LogoPart1 to LogoPart6, in that order in the array.
		logo.animLogo = Enumerable.Range(1, 6).Select(i => C<Animation>("LogoPart" + i, logo.gameObject)).ToArray();
		logo.PT1 = C<ParticleSystem>("LogoParticles", logo.gameObject);
		Activate();
	}

	// Scene objects the bike refers to from inside (its prefab keeps these references when copied).
	static Camera_Menager camMan;
	/// <summary>
	/// BuildGame assigns these before its Bike calls, because Bike reads camMan, menuItems, vb,
	/// drag, spawns and ghostRider while wiring.
	/// </summary>
	static GameObject menuItems;
	static VarBufferScr vb;
	/// <summary>
	/// Set once by Main and kept across level loads; the other fields here are replaced by every
	/// BuildGame.
	/// </summary>
	static ReplayServer rideServer;
	static DragRigidbody2 drag;
	static Transform[] spawns;
	static ScrPlay ghostRider;

	// The game level (levels 0 and 1).
	static void BuildGame()
	{
		var prefabs = Off(Obj("Prefabs"));     // asleep holder: Instantiate makes awake copies at the root
		var box = C<Rigidbody>("Box", prefabs, typeof(BoxCollider), typeof(AudioSource), typeof(Stone_collision));
		var fx = C<ParticleSystem>("CollisionFX", prefabs, typeof(PT_selfdestroy));
		// With looping off, the effect copies play once.
		fx.loop = false;

		// Built first, because every Bike hands it to Interface.cameraManager.
		camMan = Add<Camera_Menager>(Obj("Camera_Menager"));
		var vr = Obj("BikeVRCameras", null, typeof(OVRCameraController));
		camMan.BikeVRCameras = vr;
		camMan.c_OVR_L = Cam("CameraLeftBikeOVR", vr);   // with a headset this rig is the main camera
		camMan.c_OVR_R = Cam("CameraRightBikeOVR", vr);
		Obj("OVR_MENU_DUMMY", null, typeof(Rigidbody));
		var menuVr = Obj("MenuVRCameras", null, typeof(OVRCameraController));
		camMan.camera_menu_OVR_L = C<Camera>("CameraLeftMenuOVR", menuVr);
		camMan.camera_menu_OVR_R = C<Camera>("CameraRightMenuOVR", menuVr);
		// The setter is pointed at its own object.
		Add<menuCamerasVRControllerSetter>(menuVr).mMenuCamerasControllerGameObject = menuVr;

		var menuCam = Cam("Camera_menu", null, typeof(AudioListener), typeof(CameraMotor));
		Setter(menuCam, CameraType.camera_menu);
		var fly = Cam("FlyCamera", null, typeof(Animation));
		Setter(fly, CameraType.camera_fp2);
		// The controller is taken out of roots, so it and its cameras stay asleep after Activate.
		var fps = Off(Obj("FPSController", null, typeof(CharacterController), typeof(FPSWalker), typeof(AudioSource), typeof(foot_steps)));
		// Mouse X turns the controller and Mouse Y (look4) tilts its camera; both take the
		// controller's transform as RightToMouse.
		var look3 = Add<MouseLook>(fps);
		look3.axes = MouseLook.RotationAxes.MouseX;
		look3.RightToMouse = fps.transform;
		look3.CLock = true;   // locked as VarBufferScr.CLock starts; Tab swaps both
		var fpsCam = Cam("Camera_fp", fps, typeof(DragRigidbody2));
		Setter(fpsCam, CameraType.camera_fp);
		var look4 = Add<MouseLook>(fpsCam.gameObject);
		look4.axes = MouseLook.RotationAxes.MouseY;
		look4.RightToMouse = fps.transform;
		look4.CLock = true;
		// Bike later uses this component's transform and its parent, the FPS controller, as
		// Interface's second saved spawn.
		drag = fpsCam.GetComponent<DragRigidbody2>();

		// Tracks: eight spawn points on two terrains, each with the menu's and its camera's place.
		var terrains = new[] { C<Terrain>("Terrain_Alpine"), C<Terrain>("Terrain_Canyon") };
		// Only the first terrain wakes with the level.
		Off(terrains[1].gameObject);
		var spawnRoot = Obj("SpawnPoints");
		var spawnScript = Add<SpownScriptTemp>(spawnRoot);
		string[] names = { "PrimarySpawnPoint", "TUTORIAL", "Spawn_Downhill", "Spawn_Forest", "Spawn_Canyon", "Spawn_Bunker", "Spawn_Mountains", "Spawn_RiftWings" };
		spawns = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Spawn i sits at (i × 300, 100, 0), so Spawn_Canyon (i = 4) is at (1200, 100, 0). i /
			// 4 puts the first four points on Terrain_Alpine and the last four on Terrain_Canyon.
			var sp = At(Obj(names[i], spawnRoot), i * 300, 100, 0);
			Add<TerrainActivator>(sp).mTerrain = terrains[i / 4].gameObject;
			// Each spawn gets a MenuPosition 2 up and 12 ahead, holding a GhostMenu with its
			// deactivator, and a MenuHelperCamera 4 up and 6 behind.
			Add<MenuPositionDeactivator>(Obj("GhostMenu", At(Obj("MenuPosition", sp), 0, 2, 12)));
			At(Obj("MenuHelperCamera", sp), 0, 4, -6);
			spawns[i] = sp.transform;
		}

		// Menu: MenuManager moves the whole menu to a track's MenuPosition; its items hide on play.
		var menu = Obj("Menu");
		var mm = Add<MenuManager>(menu);
		var autoStart = Add<AutoStart>(menu);   // updates before the buttons: a flag a button sets waits for the next level
		menuItems = Obj("MenuItems", menu);
		var main = Obj("MainMenu", menuItems);
		var settings = Obj("SettingsMenu", menuItems);
		// Settings is a child with its own flag off, so it stays hidden after Activate.
		settings.SetActive(false);
		var cursor = At(Obj("CursorCube", menu, typeof(BoxCollider), typeof(CursorCube)), 0, 2, 3);
		cursor.tag = "Cursor";
		mm.mRootMenuObject = menu;
		mm.mMenuGameObject = menuItems;
		mm.mTrackSelectionGameObject = Obj("TrackSelection", menuItems, typeof(MeshRenderer));
		mm.mSpawnPointsGameObject = spawnRoot;
		mm.mHighlights = Obj("TrackHighLights", menu);
		// One blank highlight texture per track name, eight in all.
		Add<TrackHighLights>(mm.mHighlights).TrackHighlights = names.Select(n => (Texture)new Texture2D(1, 1)).ToArray();
		mm.mCursor = cursor;
		mm.mCameraMotor = menuCam.GetComponent<CameraMotor>();
		// The menu camera starts aimed at the first spawn's helper camera.
		mm.mCameraMotor.TargetTransform = spawns[0].FindChild("MenuHelperCamera");
		mm.mTrackGroups = new List<GameObject>();
		for (int g = 0; g < 2; g++)
		{
			var group = At(Obj("TrackGroup" + (g + 1), main, typeof(BoxCollider)), 0, 3, 0);   // the trigger around its tracks
			group.GetComponent<BoxCollider>().isTrigger = true;
			Add<TracksMouseMonitor>(group).mMenuGameObject = menu;
			// Only the first group is shown at start.
			if (g > 0) group.SetActive(false);
			mm.mTrackGroups.Add(group);
			for (int k = 0; k < 4; k++)
			{
				// Track number, label and index come from g × 4 + k. For g = 1 and k = 2 that is
				// Track7, labelled Spawn_Mountains, with trackToRun 6, which is spawns[6].
				var track = Button<TrackSlectionButton>("Track" + (g * 4 + k + 1), group, names[g * 4 + k]);
				track.trackToRun = g * 4 + k;
				track.mMenuGameObject = menu;
			}
		}
		var play = Button<PlayButtonAction>("Play", main, "PLAY");
		var toSettings = Button<SettingsButtonAction>("Settings", main, "SETTINGS");
		toSettings.settingsMenu = settings;
		toSettings.currentMenu = main;
		Button<ScrollUpButtonAction>("ScrollUp", main, "UP").mMenuGameObject = menu;
		Button<ScrollDownButtonAction>("ScrollDown", main, "DOWN").mMenuGameObject = menu;
		Button<ExitButtonAction>("Exit", main, "EXIT");
		var back = Button<BackButtonAction>("Back", settings, "BACK");
		back.previousMenu = main;
		back.currentMenu = settings;
		Button<RestartButtonAction>("Restart", settings, "RESTART");
		// Its label and SpawnPositionNum both take index 2, Spawn_Downhill.
		Button<SelectSpawnButtonAction>("SelectSpawn", settings, "START AT " + names[2]).SpawnPositionNum = 2;
		var noOculus = Button<NoOculusAction>("NoOculus", settings, "");
		// The button's text field points at the TextMesh that Button created, which starts empty.
		noOculus.text = noOculus.GetComponent<TextMesh>();
		// AutoStart fires the same action the PLAY button does.
		autoStart.onAction = play;
		Add<DriftingMenuBehaviour>(menu).MenuCamera = menuCam;

		// Ghost riders: GHOST_RIDER plays the player's last ride, Ghost1..4 the downloaded rivals.
		vb = Add<VarBufferScr>(Obj("VarBufferScr"));
		// ghostRider gets PlayerNum1 10, the rivals 1 to 4. It must exist before the bikes, which
		// store it as GhostPlay.
		ghostRider = Ghost("GHOST_RIDER", 10);
		var ghosts = Enumerable.Range(1, 4).Select(i => Ghost("Ghost" + i, i)).ToArray();
		var drop = Add<dropRagdoll>(ghostRider.gameObject);
		drop.vb1Play = ghostRider;
		// Finds the Biker object that Ghost made under the table.
		drop.biker = ghostRider.Table2.FindChild("Biker").gameObject;
		drop.biker_lod = Obj("BikerLOD", ghostRider.Table2.gameObject);
		drop.RAGDOLL = ghostRider.Bip1;
		drop.camTarget = Obj("CamTarget", ghostRider.gameObject);
		// The box and effect come from the sleeping Prefabs holder.
		drop.box1 = box.gameObject;
		drop.CollisionFX1 = fx.gameObject;
		drop.RAGDOLL_h1 = ghostRider.RagdollConfigurableJointH1;
		drop.RAGDOLL_h2 = ghostRider.RagdollConfigurableJointH2;
		drop.RAGDOLL_f1 = ghostRider.RagdollConfigurableJointF1;
		drop.RAGDOLL_f2 = ghostRider.RagdollConfigurableJointF2;
		var wfx = Add<playWRot_FX>(ghostRider.gameObject);
		wfx.Core = ghostRider.Table2;
		wfx.Wr1 = ghostRider.Wheel2;
		wfx.Wr2 = ghostRider.WheelF2;
		// Wr2 and WheelF2Rnd are given the same front wheel transform.
		wfx.WheelF2Rnd = ghostRider.WheelF2;
		wfx.CoreORnd = ghostRider.Control2;
		wfx.gravel1 = C<bigwind2>("Gravel", ghostRider.gameObject, typeof(AudioSource));
		wfx.gravel1.gravel = true;
		wfx.fx1 = C<ParticleSystem>("Dust", ghostRider.gameObject);
		wfx.fx2 = C<ParticleSystem>("Stones", ghostRider.gameObject);
		wfx.bodySpine1 = ghostRider.bodySpine1;

		// The player's bike, and its prefab that PlayerManager copies after a crash.
		var template = Bike("Bike", prefabs);
		// The template is built under the sleeping Prefabs holder, the live bike at the root. Both
		// are named Bike, but Find sees only the awake one.
		var bike = Bike("Bike", null);
		var starter = Add<Starter>(Obj("Starter"));
		// The starter names its own object as the general manager.
		starter.mGeneralManagerGameObject = starter.gameObject;
		starter.mPlayerVechicleGameObject = bike.root;
		starter.mBikePrefab = template.root;

		spawnScript.spownPoints = spawns;
		spawnScript.Menu = menuItems;
		spawnScript.Cursor1 = cursor;
		spawnScript.cameraManager = camMan;
		spawnScript.FPSController = fps;
		spawnScript.GhostPlay = ghostRider;
		spawnScript.FlyCamera = fly.gameObject;

		// Replay: CamReplay with its camera spots and the movie camera.
		var replay = Obj("CamReplay");
		var camReplay = Add<CamReplay>(replay);
		var movie = Cam("Camera_movie", replay);
		Setter(movie, CameraType.camera_movie);
		camReplay.cameraR = movie.transform;
		camReplay.CamPlaces2 = Obj("CamPlaces", replay);
		// Three spots at (i × 400, 20, 0) under CamPlaces, each with a child Box at its origin.
		for (int i = 0; i < 3; i++) At(Obj("Box", At(Obj("Spot" + i, camReplay.CamPlaces2, typeof(BoxCollider), typeof(MeshRenderer)), i * 400, 20, 0)), 0, 0, 0);
		camReplay.bfcar1 = vb;
		camReplay.Car = bike.biker;
		camReplay.Car1 = bike.bc.frameBox;
		camReplay.Car2 = bike.bc.Hands;
		camReplay.Bike1 = ghostRider.Table2;
		var hydra = Obj("RazerHydra", null, typeof(HBarLook));
		camReplay.RHInput = hydra;

		vb.vb1Play = ghostRider;
		vb.ScrPlayvb1 = bike.bc.ScriptRecord.gameObject;
		vb.vb3 = look3;
		vb.vb4 = look4;
		vb.vbCamReplay = camReplay;
		vb.VievCamScript = C<lookAt_smooth>("ViewCam");
		vb.VievCamScript.link = ghostRider.Table2;
		// Five links: Ghost1 to Ghost4, then ghostRider last at index 4.
		vb.ViewLink = ghosts.Select(g => g.Table2).Append(ghostRider.Table2).ToArray();
		vb.RH1 = hydra.GetComponent<HBarLook>();
		vb.RHHand1 = C<SixenseHandController>("HandLeft", hydra);
		vb.RHHand2 = C<SixenseHandController>("HandRight", hydra);
		vb.RHydraInput = hydra;
		vb.outpos1 = Obj("OutPos").transform;
		vb.FPSpos1 = fps.transform;
		vb.PlayerRE = Obj("PlayerRE");
		var focusRE = Add<Focus1RE>(vb.PlayerRE);
		focusRE.FocusObj = Obj("FocusRE", vb.PlayerRE).transform;
		vb.OpponentCar = Obj("BotRider");
		vb.Helmet1 = bike.helmet;
		vb.HelmetCamera = bike.bc.MainCamera;

		// Ride sharing, with the server setting pointed at the local stand-in the program started.
		vb.multiLoader = Add<MultiLoader>(Obj("MultiLoader"));
		vb.multiLoader.ScrRecord1_Obj = bike.bc.ScriptRecord.gameObject;
		// The setting is changed only when Main has made the server; otherwise MultiLoader keeps
		// its own.
		if (rideServer != null) vb.multiLoader.ServerUrl = rideServer.Url;

		Add<DebugScreen>(Obj("DebugScreen"));
		// GUIText is added before the counter script.
		var counter = Add<FPS_COUNTER>(Obj("FPS_COUNTER", null, typeof(GUIText)));
		counter.Cam1 = menuCam.gameObject;
		counter.Cam2 = bike.bc.MainCamera.gameObject;
		counter.FSAA = bike.bc.MainCamera.GetComponent<AntialiasingAsPostEffect>();
		counter.TR1 = terrains[0];
		counter.TR2 = Obj("Trees", terrains[0].gameObject);
		counter.PT1 = Obj("Particles", terrains[0].gameObject, typeof(ParticleSystem));
		counter.Wind1 = Obj("Wind", terrains[0].gameObject, typeof(AudioSource));
		counter.bfcar1 = vb;
		Obj("QualitySetup", null, typeof(RTP_LODmanager), typeof(QualitySetup));
		Obj("XInput", null, typeof(XInputTest));

		var boxes = Obj("Boxes", Obj("DynamicObjects"));
		Add<DynamicObjects>(boxes.transform.parent.gameObject).Boxes1 = boxes;
		// Three boxes stacked one unit apart, at (5, 100, 30), (5, 101, 30) and (5, 102, 30).
		for (int i = 0; i < 3; i++) At(Obj("Box" + i, boxes, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(Stone_collision)), 5, 100 + i, 30);   // beside the first track

		// Zones the bike's colliders cross (the host sends their trigger messages).
		var score = Zone<path_score>("PathScore1", 0);
		score.bfcar1 = vb;
		score.score_cost = 1;
		score.main_start_locker = 1;
		score = Zone<path_score>("PathScore2", 50);
		score.bfcar1 = vb;
		score.score_divider = 1;
		score.score_multiplier1 = 2;
		score.score_secret = 1;
		Zone<FinalTrig>("FinishLine", 100).bfcar1 = vb;
		Zone<Wingsuit>("WingsuitZone", 150).bodyIs1 = bike.bc.BikeBodyPhx;
		Zone<WARNING>("WarningZone", 200);
		// Zone<BoxCollider> returns the collider, so the tag lands on its object: Area1 to Area3
		// at x 251 to 253.
		for (int i = 1; i <= 3; i++) Zone<BoxCollider>("Area" + i + "Zone", 250 + i).tag = "Area" + i;
		Zone<BoxCollider>("TRZone", 260).tag = "TR";

		// Environment.
		var sun = C<Light>("Sun", null, typeof(SunIntensity));
		// Fog, flash and mountain zones continue the row along x, at 300, 350 and 400.
		Zone<Fog_bunker>("BunkerFog", 300).rtLight = sun;
		Zone<Fog_mountains>("MountainFog", 350).TR1 = terrains[0];
		var flash = Zone<FlashEmpty>("FlashZone", 400, typeof(AudioSource));
		flash.Audio1 = flash.GetComponent<AudioSource>();
		// The bike camera's Tonemapping was added in Bike; the menu and fly cameras get theirs
		// here.
		flash.ToneMap = bike.bc.MainCamera.GetComponent<Tonemapping>();
		flash.ToneMap2 = Add<Tonemapping>(menuCam.gameObject);
		flash.ToneMap3 = Add<Tonemapping>(fly.gameObject);
		flash.FPSCpos = fps.transform;
		flash.Mountains = At(Obj("Mountains"), 0, 800, 2000).transform;
		Add<Enveronment1>(Obj("Environment")).Lens1 = Obj("Lens", null, typeof(LensFlare));
		var clouds = Obj("Clouds");
		for (int i = 0; i < 3; i++) At(Obj("Cloud" + i, clouds, typeof(MeshRenderer)), i * 100, 400, 0);
		var cloud = Add<Cloud>(clouds);
		cloud.a = cloud.b = cloud.c = cloud.d = 1f;
		// LOD1 and LOD2 roots beside the first track; the rocks get colliders, the trees do not.
		var rocks = Add<LOD1>(At(Obj("Rocks"), 20, 100, 30)).gameObject;   // beside the first track
		var trees = Add<LOD2>(At(Obj("Forest"), -20, 100, 30)).gameObject;
		for (int i = 0; i < 2; i++)
		{
			Obj("Rock" + i, rocks, typeof(MeshRenderer), typeof(BoxCollider));
			Obj("Tree" + i, trees, typeof(MeshRenderer));
		}
		// One Activate wakes all roots built above. Placeholders also go into the sleeping
		// template and prefabs, because they are in made too.
		Activate();
	}

	static T Button<T>(string name, GameObject parent, string text) where T : ButtonAction
	{
		// A trigger collider, a TextMesh label and a sound. The action T is added before
		// TextButton3D, which is given that action to fire.
		var go = Obj(name, parent, typeof(BoxCollider), typeof(TextMesh), typeof(AudioSource));
		go.GetComponent<BoxCollider>().isTrigger = true;
		go.GetComponent<TextMesh>().text = text;
		var action = Add<T>(go);
		Add<TextButton3D>(go).onAction = action;
		return action;
	}

	// A rider's ragdoll: four limbs jointed to the bike, a spring at the pelvis, character joints inside.
	static (GameObject bip, ConfigurableJoint[] limbs, SpringJoint spring, Rigidbody spine) Ragdoll(GameObject parent, Rigidbody bike)
	{
		// Bip01 holds the pelvis spring; Spine and Head nest inside it with CharacterJoints.
		var bip = Obj("Bip01", parent, typeof(Rigidbody), typeof(SpringJoint));
		var spine = C<Rigidbody>("Spine", bip, typeof(CharacterJoint));
		Obj("Head", spine.gameObject, typeof(Rigidbody), typeof(CharacterJoint));
		// The order HandL, HandR, FootL, FootR makes indices 0 to 3 the H1, H2, F1 and F2 joints
		// callers assign; each limb and the spring are jointed to the given body.
		var limbs = new[] { "HandL", "HandR", "FootL", "FootR" }.Select(n => C<ConfigurableJoint>(n, bip, typeof(Rigidbody), typeof(CharacterJoint))).ToArray();
		foreach (var j in limbs) j.connectedBody = bike;
		var spring = bip.GetComponent<SpringJoint>();
		spring.connectedBody = bike;
		return (bip, limbs, spring, spine);
	}

	static ScrPlay Ghost(string name, int num)
	{
		var ghost = Add<ScrPlay>(Obj(name));
		ghost.PlayerNum1 = num;
		// Only the table has a Rigidbody. The wheels hang from the ghost root, not the table,
		// while Control and Biker sit under the table.
		ghost.Table2 = Obj("Table", ghost.gameObject, typeof(Rigidbody)).transform;
		ghost.Wheel2 = Obj("Wheel", ghost.gameObject).transform;
		ghost.WheelF2 = Obj("WheelF", ghost.gameObject).transform;
		ghost.Control2 = Obj("Control", ghost.Table2.gameObject).transform;
		var rag = Ragdoll(Obj("Biker", ghost.Table2.gameObject), ghost.Table2.GetComponent<Rigidbody>());
		ghost.Bip1 = rag.bip;
		ghost.bodySpine1 = rag.spine;
		ghost.RagdollConfigurableJointH1 = rag.limbs[0];
		ghost.RagdollConfigurableJointH2 = rag.limbs[1];
		ghost.RagdollConfigurableJointF1 = rag.limbs[2];
		ghost.RagdollConfigurableJointF2 = rag.limbs[3];
		ghost.RagdollSpringJoint = rag.spring;
		return ghost;
	}

	static Rigidbody Wheel(string name, GameObject body, Rigidbody fork, PhysicMaterial material)
	{
		// The hinge joins the wheel to its suspension body; the tyre collider carries the
		// material, and the mesh collider starts disabled.
		var wheel = C<Rigidbody>(name, body, typeof(HingeJoint), typeof(collision_play));
		wheel.GetComponent<HingeJoint>().connectedBody = fork;
		C<CapsuleCollider>(name + "Tyre", wheel.gameObject).material = material;
		C<MeshCollider>(name + "Mesh", wheel.gameObject).enabled = false;
		return wheel;
	}

	/// <summary>
	/// AudioSource comes before T, so T finds it on the same object.
	/// </summary>
	static T Sound<T>(string name, GameObject parent) where T : Component { return C<T>(name, parent, typeof(AudioSource)); }

	// The player's bike: the vehicle root holds BikeBody (bike_controller on its rigidbody), the camera rig
	// on the root joint (BikeRootJointSupervisor), the rider, the recorder, the HUD and the sounds.
	static (GameObject root, bike_controller bc, GameObject helmet, GameObject biker) Bike(string name, GameObject parent)
	{
		// With the Prefabs holder as parent the whole bike stays asleep; with null it is a root
		// that Activate wakes.
		var bike = Obj(name, parent);
		var body = Obj("BikeBody", bike, typeof(Rigidbody), typeof(AreaDetector), typeof(collision_play), typeof(BoxCollider));
		body.tag = "Player";
		var bc = Add<bike_controller>(body);
		bc.b_immortal = false;
		bc.BikeBodyPhx = body.GetComponent<Rigidbody>();
		bc.BikeBodyPhx.mass = 20f;
		bc.aDetector = body.GetComponent<AreaDetector>();
		bc.FrameGroundCollision = body.GetComponent<collision_play>();
		bc.g_HeadsetPhx = C<Rigidbody>("Headset", body);
		// The front suspension's spring joint is connected to the headset body.
		bc.g_FrontSuspensionBodyPhx = C<Rigidbody>("FrontSuspension", body, typeof(ConfigurableJoint));
		bc.ForkSpringConfigurableJoint = bc.g_FrontSuspensionBodyPhx.GetComponent<ConfigurableJoint>();
		bc.ForkSpringConfigurableJoint.connectedBody = bc.g_HeadsetPhx;
		bc.g_BackSuspensionBodyPhx = C<Rigidbody>("BackSuspension", body);
		bc.g_BackWheelPhxMat = new PhysicMaterial("BackWheel");
		bc.g_GlobalPhxMat = new PhysicMaterial("Global");
		// The front wheel shares the global material, while the back wheel has its own.
		bc.g_FrontWheelBodyPhx = Wheel("FrontWheel", body, bc.g_FrontSuspensionBodyPhx, bc.g_GlobalPhxMat);
		bc.g_BackWheelBodyPhx = Wheel("BackWheel", body, bc.g_BackSuspensionBodyPhx, bc.g_BackWheelPhxMat);
		bc.ForkShiftTop = Obj("ForkShiftTop", bc.g_HeadsetPhx.gameObject).transform;
		bc.ForkShiftBottom = Obj("ForkShiftBottom", bc.g_FrontSuspensionBodyPhx.gameObject).transform;
		Add<Fake_fork>(Obj("ForkMesh", bc.g_HeadsetPhx.gameObject)).TrueFork = bc.g_FrontSuspensionBodyPhx.transform;
		var frame = Add<AvrFrameController>(Obj("SwingArm", body));
		frame.Wh1 = bc.g_BackWheelBodyPhx.gameObject;
		frame.Wh2 = bc.g_FrontWheelBodyPhx.gameObject;
		bc.frameBox = Obj("FrameBox", body, typeof(BoxCollider));
		bc.FrameCollider = C<CapsuleCollider>("FrameCollider", body);
		// Only the frame box stays active at start; the frame capsule is switched off.
		bc.FrameCollider.enabled = false;
		bc.g_CubeBoardBoxCollider = C<BoxCollider>("Cube_board", body);
		bc.GroundAlignBox = Obj("GroundAlignBox", bike).transform;
		bc.BalanceRecordPos = Obj("BalanceRecordPos", body).transform;
		bc.OverloadH = Obj("OverloadH", body).transform;
		bc.HandleBar = Obj("HandleBar", bc.g_HeadsetPhx.gameObject, typeof(Animation));
		bc.HandleBarMesh = Obj("HandleBarMesh", bc.HandleBar).transform;
		bc.Hands = Obj("Hands", bc.HandleBar, typeof(MeshRenderer));
		Add<handMeshSetter>(bike).mHandMeshGameObject = bc.Hands;
		Add<ShiftKinematics>(Obj("BikerShift", body)).RBody = bc.BikeBodyPhx;

		// Camera rig: freed from the bike on a crash; its supervisor hands the cameras to Camera_Menager.
		var rig = Obj("RootJoint", body, typeof(Rigidbody), typeof(ConfigurableJoint), typeof(BoxCollider));
		// RootJoint is jointed to the bike body, and its camera collider starts disabled.
		bc.CameraDetachObject = rig;
		bc.DetachCameraJoint = rig.GetComponent<ConfigurableJoint>();
		bc.DetachCameraJoint.connectedBody = bc.BikeBodyPhx;
		bc.g_CameraBoxCollider = rig.GetComponent<BoxCollider>();
		bc.g_CameraBoxCollider.enabled = false;
		var head = Obj("Head", rig, typeof(BoxCollider), typeof(collision_play));
		bc.BikerHeadBoxCollider = head.GetComponent<BoxCollider>();
		bc.g_HeadColliderCollision = head.GetComponent<collision_play>();
		// The shake transform sits 1.6 up on the rig, and the bike camera and helmet ride on it.
		bc.g_CameraShakeTransform = At(Obj("CameraShake", rig), 0, 1.6f, 0).transform;
		bc.MainCamera = Cam("Camera_bike", bc.g_CameraShakeTransform.gameObject, typeof(AudioListener), typeof(Tonemapping),
			typeof(DepthOfFieldScatter), typeof(SunShafts), typeof(AntialiasingAsPostEffect));
		var focus = Add<Focus1>(bc.MainCamera.gameObject);
		// Both depth-of-field sides use the same component.
		focus.dofLeft = focus.dofRight = bc.MainCamera.GetComponent<DepthOfFieldScatter>();
		focus.FocusObj = Obj("FocusPoint", bike).transform;
		var helmet = Obj("Helmet", bc.MainCamera.gameObject, typeof(MeshRenderer));
		bc.CameraMouseLook = Obj("CameraMouseLook", rig, typeof(MouseLook1)).transform;
		var third = Cam("ThirdCamera", bc.CameraMouseLook.gameObject, typeof(cam_shke2));
		third.GetComponent<cam_shke2>().par1 = bc.CameraMouseLook;
		third.GetComponent<cam_shke2>().bodyis1 = bc.BikeBodyPhx;
		// The fun camera sits at (3, 1, −4) from the rig and both looks and shakes around the
		// body.
		var fun = At(Cam("FunCamera", rig, typeof(cam_shke), typeof(lookAt), typeof(lookAt_maincam)).gameObject, 3, 1, -4).GetComponent<Camera>();
		fun.GetComponent<cam_shke>().par1 = rig.transform;
		fun.GetComponent<cam_shke>().bodyis1 = bc.BikeBodyPhx;
		fun.GetComponent<lookAt>().target = body.transform;
		fun.GetComponent<lookAt>().aaa = fun;
		fun.GetComponent<lookAt_maincam>().target = body.transform;
		var sup = Add<BikeRootJointSupervisor>(rig);
		sup.BikeCamera = bc.MainCamera;
		sup.ThirdCamera = third;
		sup.FunCamera = fun;
		sup.Dummy = Obj("Dummy", rig);

		// Rider: the mesh Camera_Menager shows or hides, with the ragdoll jointed to the bike.
		var biker = Obj("Biker", body, typeof(MeshRenderer));
		// The mesh setter sits on the bike root, pointing at the rider mesh under the body.
		Add<bikerMeshSetter>(bike).mBikerGameObject = biker;
		var rag = Ragdoll(biker, bc.BikeBodyPhx);
		bc.Bip1 = rag.bip;
		bc.RagdollConfigurableJointH1 = rag.limbs[0];
		bc.RagdollConfigurableJointH2 = rag.limbs[1];
		bc.RagdollConfigurableJointF1 = rag.limbs[2];
		bc.RagdollConfigurableJointF2 = rag.limbs[3];
		bc.RagdollSpringJoint = rag.spring;

		// The recorder has its own child of the bike root and follows the body, both wheels, the
		// headset and the balance point.
		var rec = Add<UnityEngine.ScrRecord>(Obj("BikeRecorderController", bike));
		rec.Table1 = body.transform;
		rec.Wheel1 = bc.g_BackWheelBodyPhx.transform;
		rec.WheelF1 = bc.g_FrontWheelBodyPhx.transform;
		rec.Control1 = bc.g_HeadsetPhx.transform;
		rec.xbalanceVar = bc.BalanceRecordPos;
		rec.haldle_sens1 = 2f;   // the handlebar setting's default until VarBufferScr hands on the player's
		bc.ScriptRecord = rec;
		// Uses the ghostRider set earlier in BuildGame, so the template and live bike share one
		// ghost.
		bc.GhostPlay = ghostRider;

		// HUD on its own body (Interface sleeps its own rigidbody on a respawn).
		var hud = Obj("Interface", bike, typeof(Rigidbody));
		// Kinematic, so gravity and collisions do not move the HUD body.
		hud.GetComponent<Rigidbody>().isKinematic = true;
		var ui = Add<Interface>(hud);
		ui.cameraManager = camMan;
		ui.Menu = menuItems;
		ui.mBikeBody = body;
		ui.car1 = bc;
		ui.car1_position = body.transform;
		ui.bfcar1 = vb;
		ui.DragVb1 = drag;
		ui.VeloText = C<TextMesh>("Speedometer", bc.HandleBar);
		ui.spown = spawns;
		ui.spown_saved = body.transform;
		// drag's parent is the FPS controller, so the second saved spawn is the walker's place.
		ui.spown_saved2 = drag.transform.parent;

		// The phone bridge talks to this bike.
		var bindings = Obj("GameBindings", bike);
		var control = Add<GameControllerBindings>(bindings);
		// Root, player and bike body are all the BikeBody object.
		control.playerRoot = control.player = control.bikeBody = body;
		control.bikeHandles = bc.HandleBar;
		control.bikeObjectScript = bc;
		control.camera = bc.MainCamera;
		var engine = Add<GameEngineBindings>(bindings);
		engine.camera = bc.MainCamera;
		engine.player = body;
		engine.playerWhAvr = frame.gameObject;
		engine.controller = control;

		// Sounds and the dust.
		var sounds = Obj("Sounds", body);
		bc.DetailSound = Sound<detailsSound>("DetailSound", sounds).gameObject;
		bc.BikeFallSound = Sound<fall>("BikeFallSound", sounds).gameObject;
		bc.DustEffect = Obj("DustEffect", body, typeof(ParticleSystem));
		Sound<Bigwind>("Wind", sounds).m_carbody = bc.BikeBodyPhx;
		var cloth = Sound<clothwind>("ClothWind", sounds);
		cloth.m_carbody = bc.BikeBodyPhx;
		cloth.m_volume = 1f;
		Sound<bigwind2>("Chain", bc.g_BackWheelBodyPhx.gameObject).chain = true;
		Sound<bigwind2>("Gravel", bc.g_FrontWheelBodyPhx.gameObject).gravel = true;
		var front = Sound<whell_front>("FrontWheelRoll", bc.g_FrontWheelBodyPhx.gameObject);
		front.cp_grcollider = bc.g_FrontWheelBodyPhx.GetComponent<collision_play>();
		front.m_carbody = bc.BikeBodyPhx;
		front.m_wheelBody = bc.g_FrontWheelBodyPhx;
		front.aDetector = bc.aDetector;
		front.groundOnly = true;
		// Two containers, Roll0 and Roll25, with play velocities 0 and 25 (i × 25) and two-second
		// clips.
		front.asource = new[] { 0f, 25f }.Select(v => Sound<AudioContainer>("Roll" + v, front.gameObject)).ToArray();
		for (int i = 0; i < front.asource.Length; i++)
		{
			front.asource[i].playVelocity = i * 25f;
			front.asource[i].audio.clip = new AudioClip("roll" + i, 2f);
		}
		var back = Sound<whell1sound>("BackWheelRoll", bc.g_BackWheelBodyPhx.gameObject);
		back.cp_grcollider = bc.g_BackWheelBodyPhx.GetComponent<collision_play>();
		// The back roller's carbody is the back wheel body, not the bike body.
		back.carbody = bc.g_BackWheelBodyPhx;
		var hub = Sound<whell_backsound>("BackHub", bc.g_BackWheelBodyPhx.gameObject);
		hub.m_carbody = bc.BikeBodyPhx;
		hub.m_wheelBody = bc.g_BackWheelBodyPhx;
		hub.m_volume = 1f;
		Sound<whell_start>("WheelStart", sounds).m_carbody = bc.BikeBodyPhx;
		foreach (var wheel in new[] { bc.g_BackWheelBodyPhx, bc.g_FrontWheelBodyPhx })
		{
			var squeal = Sound<brake>("Brake", wheel.gameObject);
			squeal.m_wheelBody = wheel;
			squeal.m_car = bc.BikeBodyPhx;
			// The flag is true only on the back wheel's squeal.
			squeal.backWheel = wheel == bc.g_BackWheelBodyPhx;
			squeal.m_audioBank = new[] { new AudioClip("brake", 1f) };
		}
		// The knocks sit above their axles, so suspension travel changes their distance to the wheel.
		var forkKnock = Sound<ForkSound>("ForkKnock", bc.g_FrontSuspensionBodyPhx.gameObject);
		forkKnock.Wh1 = bc.g_FrontWheelBodyPhx.gameObject;
		// 1.5 above the suspension body's origin.
		At(forkKnock.gameObject, 0, 1.5f, 0);
		var backKnock = Sound<BackWheelCollision>("BackKnock", bc.g_BackSuspensionBodyPhx.gameObject);
		backKnock.Wh1 = bc.g_BackWheelBodyPhx.gameObject;
		At(backKnock.gameObject, 0, 1.5f, 0);
		Sound<frontWheelAdd>("StoneHit", bc.g_FrontWheelBodyPhx.gameObject);
		Sound<minicollision>("Landing", bc.frameBox);
		// The helmet and biker are returned beside the root so BuildGame can hand them to
		// VarBufferScr and CamReplay.
		return (bike, bc, helmet, biker);
	}
}
