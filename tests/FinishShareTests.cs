/*
 * Drives finishing a race, scoring, publishing and downloading rides against a ReplayServer that
 * each test creates and disposes. Play starts the game once per test instance, sets player prefs
 * and restarts so the new values are read, then points the fresh MultiLoader at the server. Every
 * reload makes a new MultiLoader, so the URL has to be set again afterwards, which FindPlayers
 * also does. Finish sets the race time and sends the board into the finish line, and ClickUntil
 * waits for real-time server answers while frames run.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Finish, results and ride sharing; scoring zones and stunts.</summary>
public class FinishShareTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own server and Dispose
	/// stops it.
	/// </summary>
	readonly ReplayServer server = new ReplayServer();
	/// <summary>
	/// Kept per instance, so the first Play in each test runs Game.Start and later calls only
	/// restart.
	/// </summary>
	bool started;

	public void Dispose() { server.Dispose(); }

	// Starts the game (again, same data folder) as a player the server knows, with this ride name.
	void Play(string player, string rideName = "Crazy Bike")
	{
		if (!started) Game.Start();
		started = true;
		PlayerPrefs.SetString("playerIndex", player);
		PlayerPrefs.SetInt("IndexIsGenerated", 1);
		PlayerPrefs.SetString("PlayerMain_Const_Name", rideName);
		Game.Restart();
		// The restart replaced the MultiLoader, so the URL is set on the new one.
		Game.Get<MultiLoader>().ServerUrl = server.Url;
	}

	// The board crosses the finish after that race time; then the player opens the stats.
	static void Finish(float time)
	{
		// The score is computed from timer1, so it must be set before the trigger fires.
		Game.Get<VarBufferScr>().timer1 = time;
		Game.Find("FinishLine").SendMessage("OnTriggerEnter", Game.Find("Cube_board").GetComponent<Collider>());
		Host.RunFrames(2);
		Host.Click("Press this button to look your stats.");
		Host.RunFrames(2);
	}

	// Clicks, then runs frames (the server answers in real time) until done holds.
	static void ClickUntil(string text, Func<bool> done)
	{
		Host.Click(text);
		// At most 2000 rounds with a 5 ms sleep each, about 10 s of real time plus the frames, for
		// the server's answer to reach the game.
		for (int i = 0; i < 2000 && !done(); i++) { Host.RunFrames(1); Thread.Sleep(5); }
		Assert.True(done(), "no answer after " + text);
		Host.RunFrames(3);
	}

	// Find players! downloads, then the level reloads.
	void FindPlayers()
	{
		MultiLoader before = Game.Get<MultiLoader>();
		// Unity makes a destroyed object compare equal to null, so the old MultiLoader reading
		// null means the level reloaded after the download.
		ClickUntil("Find players!", () => before == null);
		Game.Get<MultiLoader>().ServerUrl = server.Url;
	}

	static string Saved(string file) { return Path.Combine(Game.DataPath, "Saves", file); }

	[Fact]
	public void AFinishedRideIsPublishedFoundByARivalAndVotedFor()
	{
		Play("riderA");
		Finish(100);
		Assert.Contains("SCORE: 10  000", Host.GuiTexts);
		ClickUntil("PUBLISH MY RIDE", () => Host.GuiTexts.Contains("upload complete"));

		Play("riderB");
		Finish(300);
		FindPlayers();
		// The rival's ghost arrives byte for byte equal to SavedData.dat in the shared data
		// folder, the ride riderA published.
		Assert.Equal(File.ReadAllBytes(Saved("SavedData.dat")), File.ReadAllBytes(Saved("Player_01.dat")));
		Finish(300);
		// The published ride name has lost its space.
		Assert.Contains("CrazyBike", Host.GuiTexts);
		Host.Click("Vote for Player 1");
		Host.Click("Player 1 is INSANE!");
		// The votes go up in the background: look again until the server has counted both.
		FindPlayers();
		// Up to 100 rounds of a 20 ms wait, a finish and a fresh download, until both counts have
		// arrived.
		for (int i = 0; i < 100 && PlayerPrefs.GetInt("Player1_votes") + PlayerPrefs.GetInt("Player1_insane") < 2; i++) { Thread.Sleep(20); Finish(300); FindPlayers(); }
		Assert.Equal(1, PlayerPrefs.GetInt("Player1_votes"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player1_insane"));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ZonesScoreAndStuntsShowTheirMessages()
	{
		Game.Start();
		VarBufferScr vb = Game.Get<VarBufferScr>();
		Collider board = Game.Find("Cube_board").GetComponent<Collider>();
		Game.Find("PathScore1").SendMessage("OnTriggerEnter", board);
		Game.Find("PathScore2").SendMessage("OnTriggerEnter", board);
		Assert.Equal(new[] { 2, 1, 2, 3 }, new[] { vb.difficulty1, vb.secret1, vb.dividerx1, vb.multiplierx1 });

		Game.Find("BikeBody").GetComponent<Rigidbody>().velocity = new Vector3(80, 0, 0);
		Game.Find("WingsuitZone").SendMessage("OnTriggerEnter", board);
		Host.RunFrames(1);
		Assert.Contains(Host.GuiTexts, t => t.StartsWith("YOU MAD. Proximity: "));
		// OnCollisionEnter is sent with no argument, and BINGO! must then show.
		Game.Find("WingsuitZone").SendMessage("OnCollisionEnter");
		Game.Find("WarningZone").SendMessage("OnTriggerEnter", board);
		Host.RunFrames(1);
		Assert.Contains("BINGO!", Host.GuiTexts);
		Assert.Contains("DON'T DO it, Man!", Host.GuiTexts);
		Game.AssertNoExceptions();
	}

	// Score 1e10 / t^3, shown squared / 10000 (100 to 150000000) in groups of three; a level-up adds
	// 4 votes and 1 insane point per level gained on top of the finish's 1 and 0.5.
	[Theory]
	[InlineData(300f, "100", 1f, 0.5f)]
	[InlineData(100f, "10  000", 26.333f, 6.833f)]
	[InlineData(50f, "640  000", 213f, 53.5f)]
	[InlineData(20f, "150  000  000", 3333f, 833.5f)]
	public void ScoreIsShownGroupedAndLevelUpsReward(float time, string shown, float votes, float insane)
	{
		// Worked example for t 100: the score is 1e10/1e6 = 10000 and is shown as 10000²/10000 =
		// 10000. The level is (10000+1000)/1500 = 7.33, which is 6.33 above level 1, so votes are
		// 1 + 4·6.33 = 26.33 and insane is 0.5 + 6.33 = 6.83. At t 300 the score is about 370,
		// shown as about 13.7 raised to 100, and the level stays below 1, leaving only 1 and 0.5.
		// At t 20 the score is 1 250 000, shown as 156 250 000 capped at 150 000 000.
		Play("rider");
		Finish(time);
		Assert.Contains("SCORE: " + shown, Host.GuiTexts);
		Assert.Equal(votes, PlayerPrefs.GetFloat("votes_left"), 2);
		Assert.Equal(insane, PlayerPrefs.GetFloat("insane_left"), 2);
		// FilmDirector is set only for times under 200.
		Assert.Equal(time < 200 ? 1 : 0, Game.Get<VarBufferScr>().FilmDirector);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void TheReachedLevelIsKeptAtTheNextStart()
	{
		Play("rider");
		Assert.Contains(Host.GuiTexts, t => t.StartsWith("NOTE: You have Level 1"));
		Finish(100);
		Assert.Equal(7, PlayerPrefs.GetInt("Player_level"));   // (10000 + 1000) / 1500
		Assert.Equal(1.1f, PlayerPrefs.GetFloat("maxvelocity"));
		float votes = PlayerPrefs.GetFloat("votes_left");
		Play("rider");
		// The level-1 note appears only while no level has been saved.
		Assert.DoesNotContain(Host.GuiTexts, t => t.StartsWith("NOTE: You have Level 1"));
		Finish(100);
		Assert.Equal(votes + 1 + 4 * (11000f / 1500 - 7), PlayerPrefs.GetFloat("votes_left"), 2);   // the finish's vote and the gap above the kept level 7, not from level 1 again
		Game.AssertNoExceptions();
	}

	[Fact]
	public void AVoteIsSpentOnlyWhenOneIsLeft()
	{
		Play("rider");
		// A 300 s finish leaves exactly one vote, so the first click spends it and the second must
		// not drive it below zero; both the pref and VarBufferScr's copy must read 0.
		Finish(300);
		Host.Click("Vote for Player 1");
		Host.RunFrames(2);
		Host.Click("Vote for Player 1");
		Host.RunFrames(2);
		Assert.Equal(0f, PlayerPrefs.GetFloat("votes_left"));
		Assert.Equal(0, Game.Get<VarBufferScr>().votes_left);
		Game.AssertNoExceptions();
	}

	[Fact]
	public void AReplyTooShortForARivalLeavesItsSlotAlone()
	{
		// Binding to port 0 lets the system pick a free port; the probe is stopped so HttpListener
		// can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using var listener = new HttpListener();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		// Answers one request only, with seven space-separated tokens, too few for a rival entry.
		Task.Run(async () =>
		{
			HttpListenerContext c = await listener.GetContextAsync();
			c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("Me 1 2 3 4 5 lonefile"));
			c.Response.Close();
		});
		Play("rider");
		PlayerPrefs.SetString("Player1_replay", "kept");
		Game.Get<MultiLoader>().ServerUrl = url;
		Finish(100);
		MultiLoader before = Game.Get<MultiLoader>();
		ClickUntil("Find players!", () => before == null);
		// The main player's fields are still read from the reply; only the rival slot keeps its
		// old replay and gets no file.
		Assert.Equal("Me", PlayerPrefs.GetString("PlayerMain_name"));
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerMain_score"));
		Assert.Equal("kept", PlayerPrefs.GetString("Player1_replay"));
		Assert.False(File.Exists(Saved("Player_01.dat")));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void ARideNameIsSentWithoutItsSpaces()
	{
		// Two spaces in a row are dropped as well.
		Play("rider", "Crazy  Big Bike");
		Finish(100);
		ClickUntil("PUBLISH MY RIDE", () => Host.GuiTexts.Contains("upload complete"));
		FindPlayers();
		Assert.Equal("CrazyBigBike", PlayerPrefs.GetString("PlayerMain_name"));
		// The stored score is the raw 1e10/100³ = 10000.
		Assert.Equal(10000, PlayerPrefs.GetInt("PlayerMain_score"));
		Game.AssertNoExceptions();
	}

	[Fact]
	public void EachZoneScoresOnce()
	{
		Game.Start();
		VarBufferScr vb = Game.Get<VarBufferScr>();
		Collider board = Game.Find("Cube_board").GetComponent<Collider>();
		// Entering each zone twice must leave the same values as entering it once.
		foreach (string zone in new[] { "PathScore1", "PathScore2", "PathScore1", "PathScore2" })
			Game.Find(zone).SendMessage("OnTriggerEnter", board);
		Assert.Equal(new[] { 2, 1, 2, 3 }, new[] { vb.difficulty1, vb.secret1, vb.dividerx1, vb.multiplierx1 });
		Game.AssertNoExceptions();
	}
}
