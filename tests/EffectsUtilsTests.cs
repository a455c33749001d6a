/*
 * Checks the effect and utility behaviours through the host's simulated frames and input. Covered
 * are the F1–F3 debug overlay and frame stepping, quality and LOD after a restart, distance
 * culling of rocks and trees, speed-driven sounds, fog zones, a self-removing crash effect, the
 * walker's mouse look and steps, and gamepad detection. Ride starts the game and begins riding
 * through the menu, then hands back the bike body so a test can set its velocity directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Debug overlay, quality and LOD, sound, environment, camera behaviours, gamepad.
public class EffectsUtilsTests
{
	/// <summary>
	/// No frame runs after Release, so the key is only seen as up on the caller's next RunFrames.
	/// </summary>
	static void Key(KeyCode key) { Host.Press(key); Host.RunFrames(1); Host.Release(key); }

	/// <summary>
	/// Rides the way the menu does: the cursor cube enters the Play button, the left button is held
	/// for one frame, then two frames let the ride settle.
	/// </summary>
	static Rigidbody Ride()
	{
		Game.Start();
		Game.Find("Play").SendMessage("OnTriggerEnter", Game.Find("CursorCube").GetComponent<Collider>());
		Host.SetMouseButton(0, true);
		Host.RunFrames(1);
		Host.SetMouseButton(0, false);
		Host.RunFrames(2);
		return Game.Get<bike_controller>().BikeBodyPhx;
	}

	[Fact]
	public void F1ShowsTheOverlayF2PausesF3StepsOneFrame()
	{
		Game.Start();
		Key(KeyCode.F1);
		// The 80 frames give the overlay time to measure; the counter reads 50, which matches one
		// frame per 0.02 s, the step F3 shows below.
		Host.RunFrames(80);
		Assert.Contains("FPS:50 || 50", Host.GuiTexts);
		Assert.Contains("LOWESTFPS:50", Host.GuiTexts);
		Assert.Contains(Host.GuiTexts, t => t.StartsWith("myLimitLocal: 55.00"));
		Key(KeyCode.F2);
		float paused = Time.time;
		Host.RunFrames(5);
		// While F2 holds the pause, Time.time stays put over 5 frames.
		Assert.Equal(paused, Time.time);
		Key(KeyCode.F3);
		Host.RunFrames(5);
		// F3 advances exactly one frame, 0.02 s, and then holds again.
		Assert.Equal(paused + 0.02f, Time.time, 4);
		Key(KeyCode.F2);
		Host.RunFrames(1);
		Assert.Equal(1f, Time.timeScale);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void FastestQualityLevelAppliesAfterRestart()
	{
		Game.Start();
		// Each click gets two frames so the next button is on screen; the chosen level is only
		// applied after RESTART reloads.
		foreach (string button in new[] { "MENU", "Fastest", "RESTART" })
		{
			Host.Click(button);
			Host.RunFrames(2);
		}
		Host.RunFrames(30);
		Assert.Equal(TerrainShaderLod.CLASSIC, Game.Get<RTP_LODmanager>().AppliedLODlevel);
		Assert.Equal(150f, Game.Find("Terrain_Alpine").GetComponent<Terrain>().heightmapPixelError);
		var counter = Game.Get<FPS_COUNTER>();
		// The counter's own text uses two decimals, unlike the overlay's "FPS:50".
		Assert.Equal("FPS:50.00", counter.GetComponent<GUIText>().text);
		Assert.False(counter.Cam2.GetComponent<SunShafts>().enabled);
		Assert.False(counter.Cam2.GetComponent<DepthOfFieldScatter>().enabled);
		Assert.False(counter.Wind1.activeSelf);
		Assert.False(counter.TR2.activeSelf);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void FarCameraHidesRocksAndTreesAndNearShowsThem()
	{
		Rigidbody body = Ride();
		// At 1000 along z for 30 frames the bike ends far from the scenery; the 80 still frames
		// give the distance checks time to run.
		body.velocity = new Vector3(0, 0, 1000);
		Host.RunFrames(30);
		body.velocity = Vector3.zero;
		Host.RunFrames(80);
		GameObject rocks = Game.Find("Rocks"), trees = Game.Find("Forest");
		// Far away, every rock renderer is off and its object inactive, while trees only have
		// their renderers off.
		Assert.All(rocks.GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled || r.gameObject.activeSelf));
		Assert.All(trees.GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));
		// Return sends the bike back to its spawn, near the scenery again.
		Key(KeyCode.Return);
		Host.RunFrames(80);
		Assert.All(rocks.GetComponentsInChildren<Renderer>(true), r => Assert.True(r.enabled && r.gameObject.activeSelf));
		Assert.All(trees.GetComponentsInChildren<Renderer>(true), r => Assert.True(r.enabled));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void SpeedDrivesWindAndHubSounds()
	{
		Rigidbody body = Ride();
		body.velocity = new Vector3(0, 0, 20);
		Host.RunFrames(1);
		AudioSource wind = Game.Find("Wind").GetComponent<AudioSource>();
		Assert.True(wind.isPlaying);
		// These are the expected values at speed 20; at speed 0 the wind goes silent.
		Assert.Equal(0.16f, wind.volume, 3);
		Assert.Equal(0.52f, wind.pitch, 3);
		Assert.Equal(0.16f, Game.Find("ClothWind").GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.1f, Game.Find("BackHub").GetComponent<AudioSource>().volume, 3);
		body.velocity = Vector3.zero;
		Host.RunFrames(1);
		Assert.Equal(0f, wind.volume);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void BunkerDarkensFogAndAmbientThenRestores()
	{
		Game.Start();
		GameObject bunker = Game.Find("BunkerFog");
		Collider rider = Game.Find("BikeBody").GetComponent<Collider>();
		float fog = RenderSettings.fogDensity, ambient = RenderSettings.ambientLight.r;
		bunker.SendMessage("OnTriggerEnter", rider);
		Host.RunFrames(60);
		float dark = RenderSettings.ambientLight.r;
		// After 60 frames in the bunker, fog is thinner and ambient red is more than 0.05 darker.
		Assert.True(RenderSettings.fogDensity < fog && dark < ambient - 0.05f);
		bunker.SendMessage("OnTriggerExit", rider);
		Host.RunFrames(10);
		// Ten frames after leaving, ambient only needs to be rising again, not fully restored.
		Assert.True(RenderSettings.ambientLight.r > dark);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void MountainZoneThinsFogThenLetsItGo()
	{
		Game.Start();
		GameObject mountains = Game.Find("MountainFog");
		Collider rider = Game.Find("BikeBody").GetComponent<Collider>();
		mountains.SendMessage("OnTriggerEnter", rider);
		Host.RunFrames(100);
		// Inside the zone the fog settles at exactly 0.0002, and 40 frames after leaving at
		// exactly 0.0005.
		Assert.Equal(0.0002f, RenderSettings.fogDensity);
		mountains.SendMessage("OnTriggerExit", rider);
		Host.RunFrames(40);
		Assert.Equal(0.0005f, RenderSettings.fogDensity);
		RenderSettings.fogDensity = 0.01f;   // another zone's fog
		// Once it has reached 0.0005 the zone stops writing fog, so a value set elsewhere survives
		// the next frame.
		Host.RunFrames(1);
		Assert.Equal(0.01f, RenderSettings.fogDensity);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void CrashEffectLivesUntilItsParticlesDieThenRemovesItself()
	{
		Game.Start();
		// With 0.25 s frames, the effect is made at 12 s of game time, still exists 9 s later, and
		// is gone by 11 s.
		Host.FrameTime = 0.25f;
		Host.RunFrames(48);
		var fx = (GameObject)Object.Instantiate(Game.Get<dropRagdoll>().CollisionFX1, Vector3.zero, Quaternion.identity);
		Host.RunFrames(36);
		Assert.True(fx != null);
		Host.RunFrames(8);
		Assert.True(fx == null);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void WalkerTurnsWithTheMouseUntilTabFreesTheLook()
	{
		Ride();
		// G switches to the walker.
		Key(KeyCode.G);
		Transform walker = Game.Find("FPSController").transform;
		Host.SetAxis("Mouse X", 1);
		Host.RunFrames(10);
		// Mouse X held at 1 for 10 frames turns the walker past 50 degrees.
		Assert.True(walker.localEulerAngles.y > 50f);
		Key(KeyCode.Tab);
		float yaw = walker.localEulerAngles.y;
		Host.RunFrames(10);
		// After Tab the mouse no longer turns the walker, so yaw holds within 0.1.
		Assert.Equal(yaw, walker.localEulerAngles.y, 1);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void RightMouseTiltsTheViewNoFurtherThanSixtyDegrees()
	{
		Ride();
		Transform look = Game.Find("CameraMouseLook").transform;
		Host.SetMouseButton(1, true);
		Host.SetAxis("Mouse Y", 1);
		Host.RunFrames(100);
		// Mouse Y held for 100 frames stops at 300, which is -60 degrees wrapped into the range 0
		// to 360.
		Assert.Equal(300f, look.localEulerAngles.x, 1);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void WalkerStepsSoundOnlyAtWalkingSpeedAndTheCrosshairFindsABox()
	{
		Ride();
		Key(KeyCode.G);
		GameObject walker = Game.Find("FPSController");
		AudioSource steps = walker.GetComponent<AudioSource>();
		walker.GetComponent<FPSWalker>().speed = 7.5f;   // between walking and running: no step
		Host.SetAxis("Vertical", 1);
		Host.RunFrames(5);
		Assert.False(steps.isPlaying);
		// At speed 6 the steps sound, with a volume between 0.07 and 0.2.
		walker.GetComponent<FPSWalker>().speed = 6f;
		Host.RunFrames(1);
		Assert.True(steps.isPlaying);
		Assert.InRange(steps.volume, 0.07f, 0.2f);
		// Nothing is under the crosshair until the walker is placed in front of the box.
		Assert.False(Game.Get<DragRigidbody2>().OnObject);
		walker.transform.position = new Vector3(5, 102, 0);   // facing Box2, 30 ahead
		Host.RunFrames(1);
		Assert.True(Game.Get<DragRigidbody2>().OnObject);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ConnectedPadIsFoundOnce()
	{
		Game.Start();
		Host.ConnectPad(XInputDotNetPure.PlayerIndex.Two);
		Host.RunFrames(5);
		// Five frames with the pad connected must log it exactly once, not once per frame.
		Assert.Single(Host.Log, l => l == "GamePad found Two");
		Game.AssertNoExceptions();
	}
}
