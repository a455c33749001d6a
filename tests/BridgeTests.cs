/*
 * Tests the bike bridge end to end. StartWithReply writes a canned plugin reply to a temp file,
 * points the native JNIPLUGIN_REPLY variable at it and starts the game with the bike connection
 * on. The tests then read the controller's private fields by reflection. Phone sends a named
 * message to the GameBindings object, which is the route the phone's commands take, and
 * ProcessJSONUpdate carries a JSON array of typed commands. Every test shares the one reply file,
 * so each start overwrites it before Game.Start reads it.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

/// <summary>The exercise-bike bridge (config "On", native plugin, the bike's reply) and the phone's commands.</summary>
public class BridgeTests
{
	const string On = "<config><BikeConnection value=\"On\"/><ShowMenu value=\"Yes\"/></config>";

	// The plugin reads JNIPLUGIN_REPLY from the native environment, which Environment.SetEnvironmentVariable leaves alone.
	[DllImport("libc")] static extern int setenv(string name, string value, int overwrite);

	/// <summary>
	/// Created once for the class as an empty temp file; later writes replace its contents. One
	/// test writes "" after start to check what an empty reply does on later frames.
	/// </summary>
	static readonly string ReplyPath = Path.GetTempFileName();

	static bike_controller StartWithReply(string reply)
	{
		// The file and the variable must both be in place before Game.Start, or the bridge starts
		// without this reply; overwrite 1 replaces a path left by an earlier test.
		File.WriteAllText(ReplyPath, reply);
		setenv("JNIPLUGIN_REPLY", ReplyPath, 1);
		Game.Start(On);
		return Game.Get<bike_controller>();
	}

	/// <summary>
	/// force is spliced in as text so a test can pass "1.5" to check decimal parsing; pull holds
	/// the raw flag members of the newUserDistance call, placed after its distance of 12.5.
	/// </summary>
	static string Reply(string force, string pull) =>
		"{\"objects\":[{\"type\":\"core_bike_data\",\"force\":\"" + force + "\",\"brake_back_percentage\":\"30\",\"brake_front_percentage\":\"4\"," +
		"\"visual_steering_angle\":\"5\",\"tilt_angle\":\"0\"},{\"type\":\"Map\",\"call\":\"newUserDistance\",\"1\":\"12.5\"," + pull + "}]}";

	/// <summary>
	/// GetField returns null for a name that is not a non-public instance field, so a mistyped name
	/// fails with a NullReferenceException rather than a clear message; the cast throws if T does
	/// not match the field's type.
	/// </summary>
	static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

	/// <summary>
	/// arg stays null for commands that take no argument, such as PauseGame.
	/// </summary>
	static void Phone(string method, string arg = null) => Game.Find("GameBindings").SendMessage(method, arg);

	const string Rotate30 = "{\"type\":\"RotateCommand\",\"data\":{\"euler\":\"(0,30,0)\"}}";

	[Fact]
	public void BikeReplyDrivesTheBikeAndPhoneCommandsActThroughTheController()
	{
		bike_controller bc = StartWithReply(Reply("100", "\"2\":\"true\""));
		Host.Press(KeyCode.F1);
		Host.RunFrames(2);
		Assert.Contains("::CallBack : createMain: bike bridge started", Host.Log);
		Assert.Contains(Host.GuiTexts, t => t.StartsWith("f_forwardAccel: -1.00"));
		// The expected drags follow the reply: back 30 with brake_back_percentage 30, front 8 with
		// brake_front_percentage 4.
		Assert.Equal(30f, bc.g_BackWheelBodyPhx.angularDrag);
		Assert.Equal(8f, bc.g_FrontWheelBodyPhx.angularDrag);
		Assert.Equal(12.5f, Field<float>(bc, "i_pull_distance"));

		Phone("PauseGame");
		Assert.Equal(0f, Time.timeScale);
		Phone("ResumeGame");
		// Both commands sit in one array: force 10 goes to i_forwardForceFromBike, and euler
		// (0,30,0) turns the bike to yaw 30.
		Phone("ProcessJSONUpdate", "[{\"type\":\"ForceCommand\",\"data\":{\"force\":\"10\"}}," + Rotate30 + "]");
		Assert.Equal(10f, Field<float>(bc, "i_forwardForceFromBike"));
		Assert.Equal(30f, bc.transform.localEulerAngles.y, 3);
		Transform cam = bc.MainCamera.transform;
		Phone("SetCameraPosition", "(1,2,3)");
		Phone("SetCameraLookAt", "(11,2,3)");
		// Looking from (1,2,3) at (11,2,3) gives the direction (10,0,0), normalized to (1,0,0), so
		// forward dotted with Vector3.right must be 1.
		Assert.Equal(0f, Vector3.Distance(new Vector3(1, 2, 3), cam.position), 3);
		Assert.Equal(1f, Vector3.Dot(Vector3.right, cam.forward), 3);
		Phone("SetCameraRotation", "(0,45,0)");
		Assert.Equal(45f, cam.localEulerAngles.y, 1);
		Phone("ChangeTrack", "NoSuchTrack");
		// An unknown track name leaves the bike at the TUTORIAL object's position.
		Assert.Equal(Game.Find("TUTORIAL").transform.position, bc.transform.position);
		Host.RunFrames(1);
		// timeScale is checked only after a frame has run, so the test does not require ResumeGame
		// to restore it at once.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("NEW resumed...: True", Host.GuiTexts);
		Assert.Contains("NEW track: NoSuchTrack", Host.GuiTexts);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void UnknownCommandTypeIsSkipped()
	{
		bike_controller bc = StartWithReply("");
		// The unknown type comes first, so the rotation that follows proves the batch carries on
		// after the warning.
		Phone("ProcessJSONUpdate", "[{\"type\":\"JumpCommand\",\"data\":{}}," + Rotate30 + "]");
		Assert.Contains("Warning: Cannot create command of unknown type.", Host.Log);
		Assert.Equal(30f, bc.transform.localEulerAngles.y, 3);
		Game.AssertNoExceptions();
	}

	[Theory]
	[InlineData("{\"data\":{}}", "without the type")]
	[InlineData("{\"type\":\"RotateCommand\"}", "without parameters")]
	[InlineData("{\"type\":\"RotateCommand\",\"data\":\"(0,30,0)\"}", "with null parameters")]
	public void MissingTypeOrDataIsRefusedBeforeAnyCommandRuns(string bad, string message)
	{
		bike_controller bc = StartWithReply("");
		float heading = bc.transform.localEulerAngles.y;
		// The valid rotate comes before the bad entry, yet the heading must not change and exactly
		// one exception must be raised: the whole array is checked before any command runs. The
		// cases are a missing type, missing data, and data that is a string rather than an object.
		Phone("ProcessJSONUpdate", "[" + Rotate30 + "," + bad + "]");
		Assert.Contains(message, Assert.Single(Host.Exceptions).Message);
		Assert.Equal(heading, bc.transform.localEulerAngles.y);
	}

	[Fact]
	public void DotDecimalsReadTheSameUnderACommaLocaleAndABadVectorIsTheBindingsError()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so "1.5" read with the current culture would not
		// give 1.5; every value must come out as it would under a dot locale.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			bike_controller bc = StartWithReply(Reply("1.5", "\"2\":\"true\""));
			Assert.Equal(1.5f, Field<float>(bc, "i_forwardForceFromBike"));
			Assert.Equal(12.5f, Field<float>(bc, "i_pull_distance"));
			Phone("SetCameraPosition", "(1.5,2,3)");
			Assert.Equal(1.5f, bc.MainCamera.transform.position.x, 3);
			Phone("ProcessJSONUpdate", "[{\"type\":\"ForceCommand\",\"data\":{\"force\":\"2.5\"}}]");
			Assert.Equal(2.5f, Field<float>(bc, "i_forwardForceFromBike"));
			Game.AssertNoExceptions();
			// A vector with no parentheses and only two parts is refused as a UnityException
			// carrying the bindings message, the only exception raised so far.
			Phone("SetCameraPosition", "1,2");
			Assert.Equal("ANDROID-UNITY BINDINGS EXCEPTION", Assert.IsType<UnityException>(Assert.Single(Host.Exceptions)).Message);
		}
		finally
		{
			// Restored in finally so a failed assertion does not leave the comma locale in place
			// for later tests.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void EmptyReplyChangesNothing()
	{
		bike_controller bc = StartWithReply(Reply("50", "\"2\":\"true\""));
		// After the reply is emptied, the next frames must keep force 50, back drag 30 and pull
		// distance 12.5.
		File.WriteAllText(ReplyPath, "");
		Host.RunFrames(3);
		Assert.Equal(50f, Field<float>(bc, "i_forwardForceFromBike"));
		Assert.Equal(30f, bc.g_BackWheelBodyPhx.angularDrag);
		Assert.Equal(12.5f, Field<float>(bc, "i_pull_distance"));
		Game.AssertNoExceptions();
	}

	[Theory]
	[InlineData("\"2\":\"true\",\"3\":\"true\"", true, false, 12.5f)]
	[InlineData("\"2\":\"True\",\"3\":\"true\"", false, true, 0f)]
	[InlineData("\"2\":\"yes\",\"3\":\"1\"", false, false, 0f)]
	public void NewUserDistancePullsOnlyOnTrue(string flags, bool up, bool down, float distance)
	{
		// The expectations show a case-sensitive check: "True", "yes" and "1" do not count. "2"
		// set to true sets i_bikeUp and the 12.5 pull even when "3" is also true; "3" alone sets
		// i_bikeDown with distance 0.
		bike_controller bc = StartWithReply(Reply("0", flags));
		Assert.Equal(up, Field<bool>(bc, "i_bikeUp"));
		Assert.Equal(down, Field<bool>(bc, "i_bikeDown"));
		Assert.Equal(distance, Field<float>(bc, "i_pull_distance"));
		Game.AssertNoExceptions();
	}
}
