/*
 * Checks the ride HUD, the IMGUI settings menu and the 3D menu buttons, and above all that each
 * setting survives a restart. Click presses on-screen GUI text by label, and Press hovers a 3D
 * button with the cursor cube and clicks it. Most tests change a setting, call Game.Restart, and
 * then read the value back from PlayerPrefs, the GUI labels or engine state.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Ride HUD and settings menu, headset and Hydra options.
public class SettingsTests
{
	static void Click(params string[] texts)
	{
		// One frame after each click lets the GUI redraw, so the next label exists before it is
		// clicked.
		foreach (string text in texts) { Host.Click(text); Host.RunFrames(1); }
	}

	// A 3D menu button: the cursor enters it and the mouse button goes down and up.
	static void Press(string button)
	{
		Game.Find(button).SendMessage("OnTriggerEnter", Game.Find("CursorCube").GetComponent<Collider>());
		Host.SetMouseButton(0, true); Host.RunFrames(1); Host.SetMouseButton(0, false); Host.RunFrames(1);
	}

	[Fact]
	public void HudShowsSpeedAndMenuSettingsComeBackAfterRestart()
	{
		Game.Start();
		Press("Play");
		Game.Find("BikeBody").GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		Host.RunFrames(2);
		// The same speed is shown twice, as HUD text and on the 3D speedometer, and both read "32
		// km/h".
		Assert.Contains("32 km/h", Host.GuiTexts);
		Assert.Equal("32 km/h", Game.Find("Speedometer").GetComponent<TextMesh>().text);

		Click("MENU", "DOF BLUR OFF", "Fastest");
		// The slider at index 2 is the fork spring; its value must outlive the restart, both in
		// prefs and in the "Spring: 100" label.
		Host.SetSlider(2, 100f);   // the fork spring
		Host.RunFrames(1);
		Click("RESTART");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(100f, PlayerPrefs.GetFloat("fork_spring1"));
		Click("MENU");
		// After turning the blur off, the menu offers "DOF BLUR ON" on the next start.
		Assert.Contains("DOF BLUR ON", Host.GuiTexts);
		Assert.Contains("Spring: 100", Host.GuiTexts);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void NoOculusButtonLocksHeadsetBalanceAndHydraFourResetsFade()
	{
		Game.Start();
		Press("Settings");
		Press("NoOculus");
		// The button's label names the action it would do next, so after disabling it reads
		// Enable.
		Assert.Equal("EnableOculusInput", Game.Find("NoOculus").GetComponent<TextMesh>().text);
		Game.Restart();
		Assert.True(Game.Get<bike_controller>().OVRBalanceLock);
		Press("Settings");
		Press("NoOculus");
		Assert.Equal("DisableOculusInput", Game.Find("NoOculus").GetComponent<TextMesh>().text);
		Assert.Equal(0, PlayerPrefs.GetInt("OVRBalanceLock"));

		// The interface's fade alpha is private and is read by reflection. After 50 frames it has
		// dropped below 0.9, and the right Hydra's button FOUR sets it back above 0.99 within one
		// frame.
		FieldInfo fade = typeof(Interface).GetField("alpha", BindingFlags.NonPublic | BindingFlags.Instance);
		Host.RunFrames(50);
		Assert.True((float)fade.GetValue(Game.Get<Interface>()) < 0.9f);
		Host.ConnectHydra(SixenseHands.RIGHT).Buttons = SixenseButtons.FOUR;
		Host.RunFrames(1);
		Assert.True((float)fade.GetValue(Game.Get<Interface>()) > 0.99f);
		Game.AssertNoExceptions();
	}

	// The first two rows: each toggle writes 1 or 2 and the next start reads it back.
	[Theory]
	[InlineData("DynamicObjectsOFF", "DynamicObjectsON")]
	[InlineData("TutorialOFF", "TutorialON")]
	[InlineData("RazerHYDRAoff", "RazerHYDRAon")]
	[InlineData("HelmetOff", "HelmetOn")]
	public void ToggleIsReadBackOnNextStart(string off, string on)
	{
		Game.Start();
		// Each pair flips between two states. Clicking off must show on after a restart, and the
		// reverse.
		Click("MENU", off);
		Game.Restart();
		Click("MENU");
		Assert.Contains(on, Host.GuiTexts);
		Click(on);
		Game.Restart();
		Click("MENU");
		Assert.Contains(off, Host.GuiTexts);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ForkFallsBackTo14And006AndDefaultSets45And01()
	{
		Game.Start();
		// A damper saved without a spring is dropped as well: both fall back to 14 and 0.06, and
		// Default then writes 45 and 0.10.
		PlayerPrefs.SetFloat("fork_damping1", 2f);   // a damper without a spring is dropped too
		Game.Restart();
		Click("MENU");
		Assert.Contains("Spring: 14", Host.GuiTexts);
		Assert.Contains("Damper: 0.06", Host.GuiTexts);
		Click("Default", "RESTART", "MENU");
		Assert.Contains("Spring: 45", Host.GuiTexts);
		Assert.Contains("Damper: 0.10", Host.GuiTexts);
		Game.AssertNoExceptions();
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(0, 1)]
	[InlineData(2, 2)]
	public void VSyncTogglesOnlyZeroAndOne(int before, int after)
	{
		Game.Start();
		QualitySettings.vSyncCount = before;
		// The label shows the current count, and clicking toggles 1 and 0. A count of 2 is left as
		// it is.
		Click("MENU", "VSync" + before);
		Assert.Equal(after, QualitySettings.vSyncCount);
		Host.RunFrames(1);
		Assert.Contains("VSync" + after, Host.GuiTexts);
		Game.AssertNoExceptions();
	}

	// StoreObjects keeps the boxes where they lie for the next start; ResetObjects drops that.
	[Fact]
	public void StoredBoxesComeBackUntilReset()
	{
		Game.Start();
		Walk();
		Game.Find("Box0").transform.position = new Vector3(7, 1, 31);
		Click("StoreObjects");
		Game.Restart();
		Assert.Equal(new Vector3(7, 1, 31), Game.Find("Box0").transform.position);
		Walk();
		Click("ResetObjects");
		Game.Restart();
		// After ResetObjects the box is back at its start, (5, 100, 30), instead of the stored
		// place.
		Assert.Equal(new Vector3(5, 100, 30), Game.Find("Box0").transform.position);
		Game.AssertNoExceptions();
	}

	/// <summary>
	/// Leaves G released without a following frame; the next Click runs the frame.
	/// </summary>
	static void Walk()
	{
		Host.Press(KeyCode.G);
		Host.RunFrames(1);
		Host.Release(KeyCode.G);
	}

	[Fact]
	public void SpawnPickerRestartsAtTheChosenSpawn()
	{
		Game.Start();
		Click("MENU", "Set START position", "Spawn_Forest");
		Host.RunFrames(2);
		// Choosing Spawn_Forest stores index 3 and puts the bike on that point right away.
		Assert.Equal(3, PlayerPrefs.GetInt("spownpos"));
		Assert.Equal(Game.Find("Spawn_Forest").transform.position, Game.Find("BikeBody").transform.position);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void TabHidesHudAndSwapsLook()
	{
		Game.Start();
		var vb = Game.Get<VarBufferScr>();
		// A full press and release hides the HUD and clears CLock on all three buffers. The next
		// press, still held, brings both back.
		Host.Press(KeyCode.Tab); Host.RunFrames(1); Host.Release(KeyCode.Tab); Host.RunFrames(1);
		Assert.DoesNotContain("MENU", Host.GuiTexts);
		Assert.False(vb.CLock || vb.vb3.CLock || vb.vb4.CLock);
		Host.Press(KeyCode.Tab); Host.RunFrames(1);
		Assert.Contains("MENU", Host.GuiTexts);
		Assert.True(vb.CLock && vb.vb3.CLock && vb.vb4.CLock);
		Game.AssertNoExceptions();
	}

	// In the replay's movie mode each key slows time down to its floor; let go, time climbs back by 0.05 a frame.
	[Theory]
	[InlineData("C", 0.05f)]
	[InlineData("SlowMo2", 0.01f)]
	[InlineData("SlowMo3", 0.25f)]
	public void MovieModeSlowMotion(string key, float floor)
	{
		Game.Start();
		Click("REPLAY");
		Host.RunFrames(2);
		Assert.Contains("MOVIE MODE", Host.GuiTexts);
		if (key == "C") Host.Press(KeyCode.C); else Host.SetAxis(key, 1f);
		Host.RunFrames(200);
		Assert.Equal(floor, Time.timeScale, 3);
		if (key == "C") Host.Release(KeyCode.C); else Host.SetAxis(key, 0f);
		Host.RunFrames(2);
		// Two frames after release time climbs back by 0.05 a frame: for "C" that gives 0.05 + 0.1
		// = 0.15.
		Assert.Equal(floor + 0.1f, Time.timeScale, 3);
		Game.AssertNoExceptions();
	}
}
