/*
 * Checks the shared utilities directly: the Events bus, UIDCreator, Log, Utils.Clamp and
 * UIComponent. Some tests build bare objects with new and need no game; others start the game to
 * get scene objects, Unity's log and physics. HeldIds reads the creator's private id table by
 * reflection, so a test can watch ids being held and then freed.
 */
using System;
using System.Reflection;
using Shared.Utils;
using UnityEngine;
using Xunit;

// The shared utilities (Events, UIDCreator, Log, Utils.Clamp, UIComponent) and their rules.
public class UtilsTests
{
	class Ping : GameEvent { }
	class LoudPing : Ping { }

	static Events EventsAt(string name, GameObject parent = null, float z = 0f)
	{
		// Each object gets an Events component and is placed on the z axis, so its distance from
		// the origin equals z.
		var go = new GameObject(name, typeof(BoxCollider), typeof(Events));
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(0, 0, z);
		return go.GetComponent<Events>();
	}

	// The ids the shared creator holds.
	static System.Collections.IDictionary HeldIds()
	{
		return (System.Collections.IDictionary)typeof(UIDCreator).GetField("m_activeUIDS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UIDCreator.Instance);
	}

	[Fact]
	public void EventsReachTheParentIdsAreUniqueAndLogReachesUnitysLog()
	{
		Game.Start();
		Events parent = EventsAt("Parent"), child = EventsAt("Child", parent.gameObject);
		int heard = 0;
		child.AddListener<Ping>(e => heard += 1);
		parent.AddListener<Ping>(e => heard += 10);
		// Raising on the child reaches the child's listener (1) and then the parent's (10): 11.
		child.Raise(new Ping(), child.gameObject);
		Assert.Equal(11, heard);
		// Two requests with the same name and owner still get different ids.
		Assert.NotEqual(UIDCreator.GetUID("Button", child), UIDCreator.GetUID("Button", child));
		Assert.StartsWith("Button", UIDCreator.GetUID("Button", child));
		// The shared bus and id creator are made with new, which compares equal to null: each is made once.
		Events.Instance.AddListener<Ping>(e => heard += 100);
		Events.Instance.Raise(new Ping());
		Assert.Equal(111, heard);
		string uid = UIDCreator.GetUID("Button", child);
		Assert.True(HeldIds().Contains(uid));
		Log.msg(LOGGING_CHANNEL.GAME, LOGGING_PRIORITY.LOW, "hello");
		Log.warn(LOGGING_CHANNEL.CORE, LOGGING_PRIORITY.HIGH, "careful");
		Log.assert(false, "broken");
		// Only the three newest log lines are compared; Unity's log type comes first, then the
		// channel or kind.
		Assert.Equal(new[] { "GAME: hello", "Warning: WARNING CORE: careful", "Error: ASSERT: broken" }, Host.Log.GetRange(Host.Log.Count - 3, 3));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ListenerAddedTwiceFiresOnceAndRemovingTheLastClearsTheType()
	{
		var events = new Events();
		int a = 0, b = 0;
		Events.EventDelegate<Ping> countA = e => a++, countB = e => b++;
		events.AddListener(countA);
		events.AddListener(countA);
		events.AddListener(countB);
		events.Raise(new Ping());
		// Adding the same delegate twice counts it once, so each delegate fires once. After both
		// are removed, raising calls nothing, and adding again works.
		Assert.Equal((1, 1), (a, b));
		events.RemoveListener(countA);
		events.RemoveListener(countB);
		events.Raise(new Ping());
		Assert.Equal((1, 1), (a, b));
		events.AddListener(countA);
		events.Raise(new Ping());
		Assert.Equal((2, 1), (a, b));
	}

	[Fact]
	public void SubclassEventDoesNotReachBaseListeners()
	{
		var events = new Events();
		int heard = 0;
		events.AddListener<Ping>(e => heard++);
		// Listeners are keyed by the exact event type: a LoudPing does not reach a Ping listener.
		events.Raise(new LoudPing());
		Assert.Equal(0, heard);
	}

	[Fact]
	public void RadiusRaiseReachesOtherEventsInsideTheSphereOnly()
	{
		Game.Start();
		Events source = EventsAt("Source"), near = EventsAt("Near", null, 3f), far = EventsAt("Far", null, 30f);
		string heard = "";
		source.AddListener<Ping>(e => heard += "source ");
		near.AddListener<Ping>(e => heard += "near ");
		far.AddListener<Ping>(e => heard += "far ");
		// A radius of 5 reaches the object at 3 but not the one at 30, and the sender's own
		// listener is not called.
		source.Raise(new Ping(), source.gameObject, 5f);
		Assert.Equal("near ", heard);
		Game.AssertNoExceptions();
	}

	[Theory]
	[InlineData(5, 3, 1, 3)]
	[InlineData(0, 3, 1, 1)]
	[InlineData(2, 3, 1, 2)]
	[InlineData(2, 1, 3, 3)]
	public void ClampTakesValueMaxMin(int value, int max, int min, int expected)
	{
		// Arguments run value, max, min. When min is above max, min wins: 2 capped to 1 and then
		// raised to 3 gives 3.
		Assert.Equal(expected, Utils.Clamp(value, max, min));
	}

	[Fact]
	public void UIComponentRefusesAnEmptyNameAndTakesItsIdFromTheScenesCreator()
	{
		Assert.Throws<InvalidOperationException>(() => new UIComponent(""));
		// Host.Reset empties the scene, and a new creator is added so that the component takes its
		// id from that creator.
		Host.Reset();
		new GameObject("UIDs", typeof(UIDCreator));
		string uid = NamedComponentsUid();
		Assert.StartsWith("Speed", uid);
		var held = HeldIds();
		Assert.True(held.Contains(uid));
		GC.Collect();
		GC.WaitForPendingFinalizers();
		// The owner has been collected, and after 10001 frames its id must be gone from the same
		// table object.
		Host.RunFrames(10001);   // a physics step a frame: the creator frees unused ids after 10000 steps
		Assert.False(held.Contains(uid), "the collected owner's id is freed");
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	static string NamedComponentsUid() { return new UIComponent("Speed").UID; }

	[Fact]
	public void LogPassesLevelPlusPriorityUpToTheChannelLevel()
	{
		Game.Start();
		new Log(LOGGING_LEVEL.WARN_MED);
		Host.Log.Clear();
		Log.warn(LOGGING_CHANNEL.SHARED, LOGGING_PRIORITY.MED, "med");
		Log.warn(LOGGING_CHANNEL.SHARED, LOGGING_PRIORITY.LOW, "low");
		Log.err(LOGGING_CHANNEL.SHARED, LOGGING_PRIORITY.LOW, "err");
		Log.msg(LOGGING_CHANNEL.SHARED, LOGGING_PRIORITY.HIGH, "msg");
		Log.fatal(LOGGING_CHANNEL.SHARED, "fatal");
		// At WARN_MED a MED warning and any error pass and fatal always passes, while a LOW
		// warning and a HIGH message are dropped.
		Assert.Equal(new[] { "Warning: WARNING SHARED: med", "Error: ERROR SHARED: err", "Error: FATAL ERROR in SHARED: fatal" }, Host.Log);
		Game.AssertNoExceptions();
	}
}
