/*
 * Checks through the player's eyes what the bike does: riding input, crashes and rebuilding,
 * respawning, and the camera modes. Each test brings the game up, in most tests through Play,
 * which clicks the 3D menu's Play button. It then drives the game with fake axes, keys and
 * collision messages, runs a set number of frames, and asserts on the bike's physics objects, the
 * active cameras, PlayerPrefs and the save file. Tests share the one game host and its prefs, so
 * the assembly-wide setting keeps them from running in parallel.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Riding, crash and recovery, respawn, camera modes.
public class RideTests
{
	// Starts the game (with a headset plugged in, the level loads again) and clicks Play with the menu cursor on it.
	static bike_controller Play(bool headset = false)
	{
		// With a headset, the flag is set before level 1 is loaded again, so that the level's
		// set-up runs with the headset already present; five frames let the reload finish.
		Game.Start();
		if (headset)
		{
			Host.HeadsetPresent = true;
			Application.LoadLevel(1);
			Host.RunFrames(5);
		}
		// The cursor cube's collider entering the button marks it as hovered, and the mouse button
		// pressed for one frame then released is the click. The two frames that follow let the
		// ride start before the bike is fetched.
		Game.Find("Play").SendMessage("OnTriggerEnter", Game.Find("CursorCube").GetComponent<Collider>());
		Host.SetMouseButton(0, true);
		Host.RunFrames(1);
		Host.SetMouseButton(0, false);
		Host.RunFrames(2);
		return Game.Get<bike_controller>();
	}

	/// <summary>
	/// A key held for one frame and released for one: one press, never a held key.
	/// </summary>
	static void Key(KeyCode key) { Host.Press(key); Host.RunFrames(1); Host.Release(key); Host.RunFrames(1); }

	// The physics engine's part: both wheels land on the ground and stay on it.
	static void Land(bike_controller bc)
	{
		// Wheels given only OnCollisionEnter count as landed for a single frame, so Stay follows
		// with the same upward-facing contact.
		var hit = new Collision { contacts = new[] { new ContactPoint { normal = Vector3.up } } };
		foreach (Rigidbody wheel in new[] { bc.g_BackWheelBodyPhx, bc.g_FrontWheelBodyPhx })
		{
			wheel.SendMessage("OnCollisionEnter", hit);
			wheel.SendMessage("OnCollisionStay", hit);
		}
	}

	/// <summary>
	/// The names of the enabled cameras in engine order, joined by commas, so one string shows both
	/// which cameras are on and how many.
	/// </summary>
	static string ActiveCameras() { return string.Join(",", Camera.allCameras.Select(c => c.name)); }
	/// <summary>
	/// Where the ride is saved; tests delete this file and then check when it is written again.
	/// </summary>
	static string Ride() { return Path.Combine(Game.DataPath, "Saves", "SavedData.dat"); }

	[Fact]
	public void RidingTurnsInputIntoWheelBarsAndView()
	{
		var bc = Play();
		Land(bc);
		Host.SetAxis("FORWARD", 1);
		Host.SetAxis("RIGHT", 1);
		Host.RunFrames(10);
		// A negative y angular velocity counts as pedalling forward here; more than 10 after ten
		// frames shows input reached the back wheel.
		Assert.True(bc.g_BackWheelBodyPhx.angularVelocity.y < -10f, "pedalling spins the back wheel");
		float bar = bc.g_HeadsetPhx.transform.localEulerAngles.y;
		Assert.InRange(bar, 3f, 55f);
		// The visible handlebar mesh must follow the steering joint to three decimals.
		Assert.Equal(bar, bc.HandleBarMesh.localEulerAngles.y, 3);
		Host.SetAxis("FORWARD", 0);
		Host.SetAxis("RIGHT", 0);
		// On this speed scale 10 reads as 32.25 (62 reads as 200 below), shown rounded as "32
		// km/h".
		bc.BikeBodyPhx.velocity = new Vector3(0, 0, 10);
		bc.SendMessage("OnTriggerEnter", Game.Find("Area3Zone").GetComponent<Collider>());
		Key(KeyCode.T);
		Assert.Contains("32 km/h", Host.GuiTexts);
		// The field of view is 70 plus a quarter of the speed: 70 + 32.25 × 0.25 = 78.06.
		Assert.Equal(70f + 32.25f * 0.25f, bc.MainCamera.fieldOfView, 2);
		Assert.Equal(0.04f, bc.g_BackWheelBodyPhx.angularDrag, 3);
		Assert.False(bc.isHAirLock);
		Assert.Equal(1, PlayerPrefs.GetInt("AirLock"));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void CrashFreesRiderThenRebuildsBikeAtRespawnPoint()
	{
		var bc = Play();
		// Deleting the save first proves that a file seen later was written by this crash and
		// respawn.
		File.Delete(Ride());
		// Only the fork's body is hit, with no collision message, so a crash here comes from the
		// suspension's own motion.
		bc.g_FrontSuspensionBodyPhx.velocity = new Vector3(0, -30, 0);   // a hard landing compresses the fork
		Host.RunFrames(3);
		Assert.Null(bc.CameraDetachObject.transform.parent);
		Assert.Null(bc.Bip1.transform.parent);
		Assert.False(bc.g_FrontWheelBodyPhx.GetComponentInChildren<CapsuleCollider>().enabled);
		// Three frames after the crash the rider is loose, but nothing is saved yet; saving waits
		// for the respawn.
		Assert.False(File.Exists(Ride()));
		Host.RunFrames(150);
		// Assert.Null cannot be used: a destroyed Unity object is still a live reference, and only
		// Unity's overloaded == reports it as null.
		Assert.True(bc == null, "the crashed bike is gone");
		var copy = Game.Get<bike_controller>();
		Assert.Equal(Game.Find("PrimarySpawnPoint").transform.position, copy.transform.position);
		Assert.True(File.Exists(Ride()));
		// Only the rebuilt bike's camera may be on, so cameras from the crash view or the
		// destroyed bike must be gone.
		Assert.Equal("Camera_bike", ActiveCameras());
		Assert.Same(copy.MainCamera, Camera.allCameras[0]);
		// Exactly one supervisor means the one on the crashed bike was destroyed along with it,
		// not left behind.
		Assert.Single(Object.FindObjectsOfType(typeof(BikeRootJointSupervisor)));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void WithoutTheMenuEveryCrashRebuildsTheBikeAndReappliesTheCameras()
	{
		Game.Start("<config><ShowMenu value=\"No\"/></config>");   // no track is chosen: the vehicle's own place is the respawn point
		string cameras = ActiveCameras();
		for (int crash = 0; crash < 2; crash++)
		{
			var bc = Game.Get<bike_controller>();
			bc.g_FrontSuspensionBodyPhx.velocity = new Vector3(0, -30, 0);
			// 153 frames are the 3 it takes to crash plus the 150 it takes to respawn, as in the
			// test above.
			Host.RunFrames(153);
			Assert.True(bc == null, "the crashed bike is gone");
			// Each rebuild must bring back exactly the set of cameras that was active at start-up.
			Assert.Equal(cameras, ActiveCameras());
		}
		Game.AssertNoExceptions();
	}

	[Fact]
	public void RespawnKeyDumpsRideAndPutsBikeBackAtRest()
	{
		var bc = Play();
		File.Delete(Ride());
		bc.transform.position = new Vector3(40, 20, 300);
		bc.BikeBodyPhx.velocity = new Vector3(0, -5, 12);
		Key(KeyCode.Return);
		// One press of Return moves the bike straight to the spawn point and stops it; the save is
		// written in the same press.
		Assert.Equal(Game.Find("PrimarySpawnPoint").transform.position, bc.transform.position);
		Assert.Equal(Vector3.zero, bc.BikeBodyPhx.velocity);
		Assert.True(File.Exists(Ride()));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void WalkKeyTogglesFootViewAndUSavesHeadsetOrientation()
	{
		var bc = Play();
		Key(KeyCode.G);
		Assert.Equal("Camera_fp", ActiveCameras());
		Assert.False(bc.transform.Find("Biker").gameObject.activeSelf);
		// The walker is placed 2 units above the bike's origin.
		Assert.Equal(bc.transform.position + new Vector3(0, 2, 0), Game.Find("FPSController").transform.position);
		Key(KeyCode.G);
		Assert.Equal("Camera_bike", ActiveCameras());
		// Leaving foot view destroys the walker instead of hiding it, so GameObject.Find no longer
		// sees it.
		Assert.Null(GameObject.Find("FPSController"));
		Key(KeyCode.U);
		Assert.Equal(1, PlayerPrefs.GetInt("OVROrient"));
		// U writes the orientation flag both to prefs and to the headset rig's controller.
		Assert.Equal(1, Camera_Menager.getInstance().BikeVRCameras.GetComponent<OVRCameraController>().OVROrient);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void SteeringLimitNarrowsWithSpeed()
	{
		var bc = Play();
		Land(bc);
		Host.SetAxis("RIGHT", 1);
		Host.RunFrames(100);
		Assert.True(bc.g_HeadsetPhx.transform.localEulerAngles.y > 40f, "full lock at rest");
		bc.BikeBodyPhx.velocity = new Vector3(0, 0, 62);   // 200 on the game's speed scale: the limit is 15
		Host.RunFrames(10);
		// The 62 set above gives the 200 in the comment, so the lock shrinks from over 40 degrees
		// to just under 15 within ten frames.
		Assert.InRange(bc.g_HeadsetPhx.transform.localEulerAngles.y, 14f, 15f);
		Game.AssertNoExceptions();
	}

	[Theory]
	[InlineData("BRAKE", 0f, true)]
	[InlineData("BRAKE", 10f, false)]                 // the threshold grows with speed
	[InlineData("BACK and SOFT BRAKE", 3f, true)]     // the soft brake only acts above its speed limit
	[InlineData("BACK and SOFT BRAKE", 0f, false)]
	public void BrakeLocksBackWheelPastThreshold(string axis, float speed, bool locked)
	{
		var bc = Play();
		Land(bc);
		bc.BikeBodyPhx.velocity = new Vector3(0, 0, speed);
		Host.SetAxis(axis, 1);
		Host.RunFrames(10);
		// A locked back wheel has its friction cut from 150 to 0.2 and its hinge limits switched
		// on, so it slides instead of rolling.
		Assert.Equal(locked ? 0.2f : 150f, bc.g_BackWheelPhxMat.dynamicFriction);
		Assert.Equal(locked, bc.g_BackWheelBodyPhx.GetComponent<HingeJoint>().useLimits);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void StickSteersAndTheHandlebarAndCameraTurnSettingsReachTheBike()
	{
		var bc = Play();
		Land(bc);
		var vb = Game.Get<VarBufferScr>();
		Host.SetAxis("LeftStickX", 1);
		Host.RunFrames(20);
		Assert.True(bc.g_HeadsetPhx.transform.localEulerAngles.y > 10f, "the stick steers");
		Host.SetAxis("LeftStickX", 0);
		float[] bars = new float[2];
		for (int i = 0; i < 2; i++)
		{
			// Each pass first lets the bars settle back, so both readings start from the centre
			// after the same 3 frames of input.
			Host.RunFrames(100);   // the bars come back to the centre
			vb.haldle_sens1 = i == 0 ? 0.5f : 3f;
			Host.SetAxis("RIGHT", 1);
			Host.RunFrames(3);
			bars[i] = bc.g_HeadsetPhx.transform.localEulerAngles.y;
			Host.SetAxis("RIGHT", 0);
		}
		// A sensitivity of 3 must turn the bars more than a degree further than 0.5 in the same 3
		// frames.
		Assert.True(bars[1] > bars[0] + 1f, "a more sensitive handlebar turns faster: " + string.Join(", ", bars));
		float pitch = bc.g_CameraShakeTransform.localEulerAngles.x;
		vb.CamTurn = 10;
		Host.RunFrames(2);
		// CamTurn is added to the camera-shake pitch: 10 units show up as 10 degrees.
		Assert.Equal(pitch + 10f, bc.g_CameraShakeTransform.localEulerAngles.x, 1);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ImmortalBikeDoesNotCrash()
	{
		var bc = Play();
		bc.b_immortal = true;
		bc.g_FrontSuspensionBodyPhx.velocity = new Vector3(0, -30, 0);
		Host.RunFrames(3);
		// The same hard landing that crashes a normal bike leaves the camera attached and the
		// hands shown.
		Assert.NotNull(bc.CameraDetachObject.transform.parent);
		Assert.True(bc.Hands.activeSelf);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void CustomSpawnIsSavedAs100AndUsedOnRespawnAndNextStart()
	{
		var bc = Play();
		bc.transform.position = new Vector3(5, 50, 7);
		Key(KeyCode.Alpha1);   // SetSpawn's key
		Assert.Equal(100, PlayerPrefs.GetInt("spownpos"));
		bc.transform.position = Vector3.zero;
		Key(KeyCode.Return);
		// A custom spawn is stored as the value 100 in spownpos. Respawning returns to the saved x
		// and z and lifts y by 3.37 (50 → 53.37).
		Assert.Equal(new Vector3(5, 53.37f, 7), bc.transform.position);
		Game.Restart();
		// After a restart the same spawn lifts y by only 0.1 (50 → 50.1).
		Assert.Equal(new Vector3(5, 50.1f, 7), Game.Get<bike_controller>().transform.position);
		Game.AssertNoExceptions();
	}

	[Theory]
	[InlineData(KeyCode.Alpha2, "FunCamera", true)]
	[InlineData(KeyCode.Alpha3, "ThirdCamera", true)]
	[InlineData(KeyCode.Alpha4, "FlyCamera", false)]
	public void OneActiveCameraPerMode(KeyCode key, string camera, bool riderShown)
	{
		var bc = Play();
		Key(key);
		Assert.Equal(camera, ActiveCameras());
		// The rider body and hands are shown in the fun and third-person views, but hidden in the
		// fly camera, which plays an animation instead.
		Assert.Equal(riderShown, bc.transform.Find("Biker").gameObject.activeSelf);
		Assert.Equal(riderShown, bc.Hands.activeSelf);
		if (key == KeyCode.Alpha4) Assert.True(Game.Find("FlyCamera").animation.isPlaying);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void HeadsetRigRidesTheBike()
	{
		var bc = Play(true);
		var rig = Camera_Menager.getInstance().BikeVRCameras;
		Assert.Equal("CameraLeftBikeOVR,CameraRightBikeOVR", ActiveCameras());
		// The headset rig is parented to the supervisor's dummy on the camera detach object, so it
		// follows the bike.
		Assert.Same(bc.CameraDetachObject.GetComponent<BikeRootJointSupervisor>().Dummy.transform, rig.transform.parent);
		Game.AssertNoExceptions();
	}
}
