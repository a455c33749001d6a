/*
 * Checks the 3D menu, where a cursor cube follows the mouse and buttons react to its trigger.
 * Covered are hovering and clicking tracks, track groups, settings, pause, quitting and the
 * play-time limits. Enter and Exit send the trigger messages directly; Click holds the left button
 * for a frame and lets one more pass; Press likewise runs a frame after release so each key is
 * seen once. Shown, Cameras and Count read back active objects, the names of rendering cameras and
 * exact log lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// The cursor cube's trigger meets a button's (as the example's "enter"/"exit" lines send it); a hidden button gets no exit.
	static void Enter(string button) { Game.Find(button).SendMessage("OnTriggerEnter", Game.Find("CursorCube").GetComponent<Collider>()); Host.RunFrames(1); }
	/// <summary>
	/// GameObject.Find only finds active objects, so an inactive button gives null and receives no
	/// message.
	/// </summary>
	static void Exit(string button) { GameObject.Find(button)?.SendMessage("OnTriggerExit", Game.Find("CursorCube").GetComponent<Collider>()); Host.RunFrames(1); }
	static void Click() { Host.SetMouseButton(0, true); Host.RunFrames(1); Host.SetMouseButton(0, false); Host.RunFrames(1); }
	static void Press(KeyCode key) { Host.Press(key); Host.RunFrames(1); Host.Release(key); Host.RunFrames(1); }
	/// <summary>
	/// Active objects only, so an inactive menu counts as not shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Indexed as in the "spownpos" pref, starting at zero, so Track3 is 2.
	/// </summary>
	static Vector3 Spawn(int track) { return Game.Get<SpownScriptTemp>().spownPoints[track].position; }
	static string Cameras() { return string.Join(",", Camera.allCameras.Select(c => c.name)); }
	static int Count(string line) { return Host.Log.Count(l => l == line); }

	[Fact]
	public void HoveringATrackSelectsItAndLeavingGoesBack()
	{
		Game.Start();
		Host.SetMouse(640, 360);
		Host.RunFrames(1);
		// The mouse at (640, 360) puts the cursor cube at this local position, and the ghost menu
		// is not shown yet.
		Assert.Equal(new Vector3(0.25f, 2.7f, 3f), Game.Find("CursorCube").transform.localPosition);
		Assert.False(Shown("GhostMenu"));

		Enter("Track3");
		// Hovering enlarges the button 1.4 times and previews the track: the bike goes to its
		// spawn, the menu and camera target move to the track's helpers, and highlight texture 2
		// is shown.
		Assert.Equal(Vector3.one * 1.4f, Game.Find("Track3").transform.localScale);
		Transform track = Game.Find("Spawn_Downhill").transform;
		Assert.Equal(track.position, Game.Find("BikeBody").transform.position);
		Assert.Equal(track.FindChild("MenuPosition").position, Game.Find("Menu").transform.position);
		Assert.Same(track.FindChild("MenuHelperCamera"), Game.Get<CameraMotor>().TargetTransform);
		Assert.Same(Game.Get<TrackHighLights>().TrackHighlights[2], Game.Find("TrackSelection").renderer.material.GetTexture("_MainTex"));

		Exit("Track3");
		// Both the track and its group must be left before the preview reverts to track 0.
		Exit("TrackGroup1");
		Assert.Equal(Vector3.one, Game.Find("Track3").transform.localScale);
		Assert.Equal(Spawn(0), Game.Find("BikeBody").transform.position);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ClickOnATrackStartsTheRide()
	{
		Game.Start();
		Enter("Track3");
		Click();
		Assert.False(Shown("MenuItems"));
		Assert.False(Shown("CursorCube"));
		Assert.Equal(2, PlayerPrefs.GetInt("spownpos"));
		Assert.Equal(Spawn(2), Game.Find("BikeBody").transform.position);
		Assert.Equal("Camera_bike", Cameras());
		// Exactly one start line is logged, so the ride's timer starts once per click.
		Assert.Equal(1, Count("Started counting time..."));
		Game.Find("BikeBody").transform.position = Vector3.zero;
		Press(KeyCode.Return);   // back to the chosen track's spawn
		Assert.Equal(Spawn(2), Game.Find("BikeBody").transform.position);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void PauseResumeAndEscapeToTheMenu()
	{
		Game.Start();
		Enter("Play");
		Click();
		Press(KeyCode.P);
		float time = Time.time;
		Host.RunFrames(10);
		// P freezes game time and brings back the menu and cursor; R below resumes.
		Assert.Equal(time, Time.time);
		Assert.True(Shown("MenuItems") && Shown("CursorCube"));

		Press(KeyCode.R);
		Assert.True(Time.time > time);
		Assert.Equal(1f, Time.timeScale);

		Enter("Play");
		Click();
		// Escape mid-ride returns to the menu, with only the menu camera rendering.
		Press(KeyCode.Escape);
		Assert.True(Shown("MenuItems") && Shown("CursorCube"));
		Assert.Equal("Camera_menu", Cameras());
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ExitButtonOpensTheSiteAndQuits()
	{
		Game.Start();
		Enter("Exit");
		Click();
		// Exit opens one page and asks the host to quit.
		Assert.Equal(new[] { "http://project-blog.example" }, Host.OpenedUrls);
		Assert.True(Host.QuitRequested);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void LeavingTheTracksRevertsToTheSavedTrackNotTheHoveredOne()
	{
		Game.Start();
		Enter("Track2");
		// Clicking Track2 saves spawn 1; the later hover over Track6 in group 2 previews the
		// canyon terrain.
		Click();
		Press(KeyCode.Escape);
		Enter("ScrollDown");
		Click();
		Exit("ScrollDown");
		Enter("Track6");
		Host.RunFrames(1);
		Assert.True(Shown("Terrain_Canyon") && !Shown("Terrain_Alpine"));

		Exit("Track6");
		Exit("TrackGroup2");
		// Leaving the group restores the saved track, 1, rather than track 0 or the hovered one.
		Assert.True(Shown("Terrain_Alpine") && !Shown("Terrain_Canyon"));
		Assert.Equal(Spawn(1), Game.Find("BikeBody").transform.position);
		Assert.Same(Game.Get<TrackHighLights>().TrackHighlights[1], Game.Find("TrackSelection").renderer.material.GetTexture("_MainTex"));
		Assert.Equal(1, PlayerPrefs.GetInt("spownpos"));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ScrollWrapsBothWays()
	{
		Game.Start();
		Enter("ScrollUp");
		Click();
		// With two groups, scrolling up from the first wraps to the second, and scrolling down
		// comes back.
		Assert.True(Shown("TrackGroup2") && !Shown("TrackGroup1"));
		Exit("ScrollUp");
		Enter("ScrollDown");
		Click();
		Assert.True(Shown("TrackGroup1") && !Shown("TrackGroup2"));
		Game.AssertNoExceptions();
	}

	// A button hidden under the cursor must let go of it: else its next click anywhere runs it again.
	[Fact]
	public void SettingsBackAndRestartSwitchMenus()
	{
		Game.Start();
		Enter("Settings");
		Click();
		Assert.True(Shown("SettingsMenu") && !Shown("MainMenu"));
		Enter("Back");
		Click();
		Assert.True(Shown("MainMenu") && !Shown("SettingsMenu"));
		// The Settings button, which was hidden under the cursor when its menu opened, is back at
		// normal scale.
		Assert.Equal(Vector3.one, Game.Find("Settings").transform.localScale);

		Enter("Settings");
		Click();
		Assert.True(Shown("SettingsMenu"));
		Enter("Restart");
		Click();
		Assert.False(Shown("SettingsMenu"));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ChosenSpawnReloadsTheLevelAndStartsTheRideThere()
	{
		Game.Start();
		Enter("Settings");
		Click();
		Enter("SelectSpawn");
		Click();
		Host.RunFrames(2);
		// Selecting a spawn reloads level 0 and autostarts the ride at spawn 2, logging "Playing
		// level" once and clearing AutoStart.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Count("Playing level"));
		Assert.False(Shown("MenuItems"));
		Assert.Equal("Camera_bike", Cameras());
		Assert.Equal(Spawn(2), Game.Find("BikeBody").transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("AutoStart"));
		Game.AssertNoExceptions();
	}

	// The trial limit: reported once per ride after 30 s of ride time; a pause holds it back, a second start restarts it.
	[Fact]
	public void DemoTimeIsUpOnceAfterThirtySecondsOfRiding()
	{
		Game.Start();
		Enter("Play");
		Click();
		// The first ride is left with Escape, and the second start resets the 30 s count.
		Press(KeyCode.Escape);
		Enter("Play");
		Click();
		// 1480 frames of 0.02 s make about 29.6 s; the 50 paused frames add nothing, and 30 frames
		// after R pass 30 s.
		Host.RunFrames(1480);
		Press(KeyCode.P);
		Host.RunFrames(50);
		Assert.Equal(0, Count("Time is up!"));
		Press(KeyCode.R);
		Host.RunFrames(30);
		Assert.Equal(1, Count("Time is up!"));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void TenMinutesOfPlayQuitOnceAndPausedTimeDoesNotCount()
	{
		Game.Start();
		// Play time starts just under 600 s, so a tenth of a second of unpaused time crosses the
		// limit.
		Game.Get<SpownScriptTemp>().TimerExit = 599.9f;
		Press(KeyCode.P);
		Host.RunFrames(20);
		Assert.False(Host.QuitRequested);
		Press(KeyCode.R);
		// Ten frames after resuming, the limit is reached: the game quits once and opens one page.
		Host.RunFrames(10);
		Assert.True(Host.QuitRequested);
		Assert.Equal(new[] { "http://bike-game.example" }, Host.OpenedUrls);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void AltF4QuitsButF4AloneDoesNot()
	{
		Game.Start();
		Press(KeyCode.F4);
		Assert.False(Host.QuitRequested);
		// LeftAlt is pressed and not released, so it is still held during the F4 press.
		Host.Press(KeyCode.LeftAlt);
		Press(KeyCode.F4);
		Assert.True(Host.QuitRequested);
		Assert.Equal(new[] { "http://bike-game.example" }, Host.OpenedUrls);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ResetAndRestartReloadTheLevelIntoTheMenu()
	{
		Game.Start();
		Enter("Play");
		Click();
		// GameReset reloads into level 1 with the menu and menu camera, and Play then works again.
		Game.Find("GameBindings").SendMessage("GameReset");
		Host.RunFrames(2);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("MenuItems"));
		Assert.Equal("Camera_menu", Cameras());
		Enter("Play");
		Click();
		Assert.Equal("Camera_bike", Cameras());

		// RESTART reloads level 0, also into the menu.
		Host.Click("RESTART");
		Host.RunFrames(2);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shown("MenuItems"));
		Game.AssertNoExceptions();
	}
}
