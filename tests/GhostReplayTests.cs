/*
 * Checks ghost recording, playback and replay mode. The recorder samples the bike during the ride,
 * a respawn dumps the ride to SavedData.dat, and GHOST_RIDER loads it after the reload and plays
 * it back at ride speed, marking a crash once playback passes the recorded crash sample. REPLAY
 * reloads into replay mode, where a movie camera jumps between fixed spots to follow the ghost.
 * Saved ghost files are also checked for foreign serialized types, a one-sample ride, and a replay
 * of a replay.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>Ghost recording and playback, and replay.</summary>
public class GhostReplayTests
{
	/// <summary>
	/// Path of the ride file that a respawn dumps and GHOST_RIDER plays back.
	/// </summary>
	static string Saved { get { return Path.Combine(Game.DataPath, "Saves/SavedData.dat"); } }
	static ScrPlay Ghost(string name) { return Game.Find(name).GetComponent<ScrPlay>(); }
	static ScrRecord Recorder() { return Game.Find("BikeRecorderController").GetComponent<ScrRecord>(); }
	static Vector3 Spot(int i) { return new Vector3(i * 400, 25, 0); }   // a camera spot's Box, 5 up

	// Clicks Play in the menu, then rides with this velocity for the given frames.
	static Rigidbody Ride(Vector3 velocity, int frames)
	{
		Game.Find("Play").SendMessage("OnTriggerEnter", Game.Find("CursorCube").GetComponent<Collider>());
		Host.SetMouseButton(0, true);
		Host.RunFrames(1);
		Host.SetMouseButton(0, false);
		Rigidbody body = Game.Find("BikeBody").rigidbody;
		body.velocity = velocity;
		Host.RunFrames(frames);
		return body;
	}

	/// <summary>
	/// Unlike a bare press, a frame also runs after Release, so the key-up is seen before the next
	/// step.
	/// </summary>
	static void Key(KeyCode key) { Host.Press(key); Host.RunFrames(1); Host.Release(key); Host.RunFrames(1); }

	static CamReplay RideAndReplay()
	{
		Game.Start();
		// The bike rides at 200 along x for 60 frames, then REPLAY reloads into replay mode.
		Ride(new Vector3(200, 0, 0), 60);
		Host.Click("REPLAY");
		Host.RunFrames(3);
		return Game.Get<CamReplay>();
	}

	[Fact]
	public void RideIsDumpedOnRespawnAndTheGhostRidesIt()
	{
		Game.Start();
		Ride(new Vector3(0, 0, 10), 30);
		// Return respawns, which writes the ride to SavedData.dat.
		Key(KeyCode.Return);
		TrData1 saved = Serialize1.DeXml(Saved);
		Assert.Equal(6, saved.RayPos1.Count);   // 0.6 s of 0.01 s steps, a sample every 0.1 s
		Assert.True(saved.GetPos1(0).z < saved.GetPos1(1).z && saved.GetPos1(1).z < saved.GetPos1(5).z);
		ScrPlay ghost = Ghost("GHOST_RIDER");
		Host.RunFrames(3);
		float z = ghost.Table2.position.z;
		Assert.True(z > saved.GetPos1(0).z && z < saved.GetPos1(5).z);
		Host.RunFrames(20);
		Assert.True(ghost.Table2.position.z < saved.GetPos1(5).z);   // the ghost takes as long as the ride
		Host.RunFrames(10);
		// After 33 frames the ghost ends exactly on the last sample.
		Assert.Equal(saved.GetPos1(5), ghost.Table2.position);
		Assert.False(ghost.crashed1);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ReplayReloadsWithTheMovieCameraFollowingTheGhost()
	{
		CamReplay cam = RideAndReplay();
		VarBufferScr vb = Game.Get<VarBufferScr>();
		Assert.True(vb.ReplayMode && vb.moviemode);
		Assert.True(cam.gameObject.activeSelf);
		// The camera spot markers start hidden; "show cameras" from the menu turns them on.
		Assert.False(cam.CamPlaces2.activeSelf);
		Renderer marker = cam.GetComponentsInChildren<Renderer>(true)[0];
		Assert.False(marker.enabled);
		Assert.Equal(Spot(0), cam.cameraR.position);
		Game.Find("Play").SendMessage("OnTriggerEnter", Game.Find("CursorCube").GetComponent<Collider>());
		Key(KeyCode.Mouse0);
		// In replay, only the movie camera renders, even after Play.
		Assert.Equal("Camera_movie", string.Join(",", Camera.allCameras.Select(c => c.name)));
		PlayerPrefs.SetInt("save_cam_num", 1);
		Key(KeyCode.LeftArrow);   // from the first spot, left wraps to the last, and holds
		Host.RunFrames(10);
		Assert.Equal(Spot(2), cam.cameraR.position);
		Host.Click("MENU");
		Host.RunFrames(2);
		Host.Click("show cameras");
		Host.RunFrames(2);
		Assert.True(marker.enabled);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ReplayCameraTakesTheSpotNearestTheGhost()
	{
		CamReplay cam = RideAndReplay();
		Transform ghost = Ghost("GHOST_RIDER").Table2;
		while (ghost.position.x < 190) Host.RunFrames(1);   // halfway between spots 0 and 1 is x 200
		// Spots sit at x 0, 400 and 800. Below 190 the ghost is nearest spot 0, past 210 it is
		// nearest spot 1, and the camera place index follows.
		Assert.Equal(Spot(0), cam.cameraR.position);
		Host.RunFrames(15);
		Assert.True(ghost.position.x > 210);
		Assert.Equal(Spot(1), cam.cameraR.position);
		Assert.Equal(1, Game.Get<VarBufferScr>().ReplayModeCamPlace);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void RecorderStartsOnThePrefAndSamplesEveryTenSteps()
	{
		Game.Start();
		ScrRecord rec = Recorder();
		// The recording pref is 0 at start, yet samples are still taken in the menu; the loop
		// waits until the next one lands.
		Assert.Equal(0, PlayerPrefs.GetInt("recording"));
		int before = rec.state1.RayPos1.Count;
		while (rec.state1.RayPos1.Count == before) Host.RunFrames(1);
		Rigidbody body = Ride(new Vector3(0, 0, 10), 3);   // two 0.01 s steps a frame
		Assert.Empty(rec.state1.RayPos1);   // the ride starts a new recording
		Host.RunFrames(1);
		Assert.InRange(rec.state1.GetPos1(0).z, 0.5f, body.transform.position.z);   // where the bike was this step
		Host.RunFrames(4);
		// With two steps a frame and a sample every ten steps, four more frames add eight steps
		// and no sample; the fifth reaches ten and makes the second point.
		Assert.Single(rec.state1.RayPos1);
		Host.RunFrames(1);
		Assert.Equal(2, rec.numpoints);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ForeignTypeInAGhostFileIsRefused()
	{
		Game.Start();
		using (FileStream fs = File.Create(Path.Combine(Game.DataPath, "Saves/Player_01.dat")))
			new BinaryFormatter().Serialize(fs, new System.Collections.Hashtable { { "x", 1 } });
		Game.Restart();
		// Exceptions are expected here, so AssertNoExceptions is not called; every exception must
		// be the SerializationException naming the type, and Ghost1 stays empty.
		Assert.NotEmpty(Host.Exceptions);
		Assert.All(Host.Exceptions, e => Assert.Contains("Unexpected type in saved data: System.Collections.Hashtable", Assert.IsType<SerializationException>(e).Message));
		Assert.Empty(Ghost("Ghost1").state2.RayPos1);
	}

	[Fact]
	public void CrashIsMarkedOnlyPastCrashposThenTheRagdollDrops()
	{
		Game.Start();
		Host.RunFrames(100);   // samples taken in the menu do not count for the ride
		Ride(new Vector3(0, 0, 10), 30);
		int atCrash = Recorder().state1.RayPos1.Count;
		bike_controller bike = Game.Get<bike_controller>();
		// A hard downward push on the front suspension makes the crash.
		bike.g_FrontSuspensionBodyPhx.velocity = new Vector3(0, -30, 0);
		Host.RunFrames(160);   // 3 s, then the ride is dumped and the ghost reloads it
		ScrPlay ghost = Ghost("GHOST_RIDER");
		// crashpos is the sample count at the moment of the crash.
		Assert.Equal(atCrash, ghost.state2.crashpos);
		int boxes = UnityEngine.Object.FindObjectsOfType(typeof(Stone_collision)).Length;
		// Until the playback index passes crashpos, the ghost must ride normally.
		while (ghost.numplay1 <= atCrash)
		{
			Assert.False(ghost.crashed1);
			Host.RunFrames(1);
		}
		Host.RunFrames(1);
		Assert.True(ghost.crashed1);
		// The ragdoll is detached, four more Stone_collision objects appear and a self-destroying
		// effect is spawned.
		Assert.Null(ghost.Bip1.transform.parent);
		Assert.Equal(boxes + 4, UnityEngine.Object.FindObjectsOfType(typeof(Stone_collision)).Length);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(PT_selfdestroy)));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void OneSampleGhostStaysIdle()
	{
		Game.Start();
		TrData1 one = new TrData1();
		one.AddPoint1(Vector3.one, Quaternion.identity, Vector3.one, Vector3.one, Quaternion.identity, 0f);
		Serialize1.SaveXml(one, Saved);
		Game.Restart();
		Host.RunFrames(10);
		// A one-point ride loads but gives the ghost nothing to move between; ten frames must pass
		// without an exception.
		Assert.Equal(1, Ghost("GHOST_RIDER").numpoints);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ReplayOfAReplayDoesNotDumpAgain()
	{
		RideAndReplay();
		byte[] first = File.ReadAllBytes(Saved);
		Host.RunFrames(30);
		Host.Click("REPLAY");
		Host.RunFrames(3);
		// Replay mode leaves the dumped file alone, and IsReplayDump stays 1.
		Assert.Equal(first, File.ReadAllBytes(Saved));
		Assert.True(Game.Get<VarBufferScr>().ReplayMode);
		Assert.Equal(1, PlayerPrefs.GetInt("IsReplayDump"));
		Game.AssertNoExceptions();
	}
}
