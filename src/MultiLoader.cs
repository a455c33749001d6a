/*
 * Scores a finished ride, keeps the player's level and vote allowances in PlayerPrefs, and swaps
 * rides with a web server. Start restores the stored state. On first run it makes a random player
 * index and registers it with an upload. OnGUI scores a ride once when finishtrig is raised, then
 * draws a hiscores panel whose buttons start coroutines. These coroutines upload the saved ride,
 * spend a vote, or download up to four other players' replays into Application.dataPath/Saves
 * before loading scene 1. A level-up goes through SetMaxvelocityAndAchivments, which stores the
 * speed cap and unlocks badges.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections;

public class MultiLoader : MonoBehaviour
{
	/// <summary>
	/// The displayed score as text: scorex1 squared, divided by 10000 and held between 100 and
	/// 150000000. scorex3 holds the same digits split into groups of three by double spaces.
	/// </summary>
	public string scorex2 = string.Empty;
	private string scorex3 = string.Empty;
	/// <summary>
	/// Caption and tooltip of the publish button, chosen in OnGUI by whether the ride was finished
	/// or crashed.
	/// </summary>
	private string PublishRide = string.Empty;
	private string PublishTooltip = string.Empty;
	/// <summary>
	/// Fetched from ScrRecord1_Obj in Start. Its Dump is called before publishing and in
	/// ReplayDump.
	/// </summary>
	ScrRecord ScrRecord1;

	public GameObject ScrRecord1_Obj;
    public GUIStyle BigFontStyle;
    public GUIStyle GREENFontStyle;

    public GUIStyle GUIStyle1;
    public GUIStyle GUIStyle2;
    public GUIStyle GUIStyle3;
    public GUIStyle GUIStyle4;
    public GUIStyle GUIStyle5;
    public GUIStyle GUIStyle6;
    /// <summary>
    /// finishtrig set to 1 triggers the one-time scoring in OnGUI. nofinish set to 1 marks a
    /// crashed ride, which scores nothing and is offered for publishing as insane.
    /// </summary>
    public int finishtrig = 0;
    public int nofinish = 0;

    public int score = 0;
    public int scorex1 = 0;
    /// <summary>
    /// Race time in seconds. The score is 1e10 divided by its cube, so halving the time multiplies
    /// the score by eight.
    /// </summary>
    public float timer1 = 0;
    /// <summary>
    /// Mirrors the stored flag. 0, which is also what a missing key reads as, means the player
    /// index has not been made yet.
    /// </summary>
    private int IndexIsGenerated = 0;

    /// <summary>
    /// 14-character random id, sent with the ride upload and the three download requests.
    /// </summary>
    public string playerIndex = "newIndex"; 
	public string ServerUrl = "http://replays.example";

	/// <summary>
	/// Floats because each finish adds half an insane vote and level-ups can grant fractional
	/// amounts. A vote or insane vote is sent only while its allowance is above 0.
	/// </summary>
	public float votes_left = 0;
	public float insane_left = 0;

	public int Playertotalvotes; 
	public int Playertotalinsane; 

	/// <summary>
	/// Stats of the player's best ride and vote totals, taken from the first six tokens of a
	/// download reply and read back in Start.
	/// </summary>
	public int PlayerMain_votes; 
	public int PlayerMain_insane; 
	public int PlayerMain_score; 
	public int PlayerMain_allvotes; 
	public int PlayerMain_allinsane; 
	/// <summary>
	/// Set to 1 by SetMaxvelocityAndAchivments when a level unlocks them. They show badges in the
	/// panel.
	/// </summary>
	public int SkyWalker = 0; 
	public int FilmDirector = 0;


	public string PlayerMain_name = "Player";
	/// <summary>
	/// Bike speed cap for the current level, stored under "maxvelocity".
	/// </summary>
	public float maxvelocity = 1; 

	float pong1 = 0f; 
	float d_pong1 = 1f; 
	float sweep = 0f; 
	/// <summary>
	/// DisplayHiscores shows the panel. DisplayHiscores_show records that the current finish has
	/// been scored. DisplayHiscoresExt is the public request to open the panel, and
	/// DisplayHiscoresExtOn latches that request.
	/// </summary>
	bool DisplayHiscores = false;
	bool DisplayHiscores_show = false;
	public bool DisplayHiscoresExt = false;  
	bool DisplayHiscoresExtOn = false;
	bool LogedIn = true;
	/// <summary>
	/// Each flag stays true until its button is pressed, so each action can be started once for as
	/// long as this component lives.
	/// </summary>
	bool FIPbuttonShow = true;
	bool FNPbuttonShow = true;
	bool PRbuttonShow = true;
	bool FBPbuttonShow = true;
	bool published = false;
	bool altPlayersDownloaded = false;
	/// <summary>
	/// Status line drawn at (10,385) and changed by the coroutines as they progress.
	/// </summary>
	String myText = " ";
	string rideName= "NewPlayer";
    string rideNameCheck = "NewPlayer";

	/// <summary>
	/// Picks which of the downloaded players a vote targets, through the key "Player" + vote1 +
	/// "_replay"; for example, 2 gives "Player2_replay".
	/// </summary>
	public int vote1 = 0;

    public float ScreenScale = 0.7f;


	/// <summary>
	/// Stored as "Player_level". A level-up clamps it to the range 1 to 20.
	/// </summary>
	public int current_Player_level = 1;
	void Start()
	{
        	
		// Widths from 1200 to 1500 keep the initial 0.7. For example, a 1366-pixel screen draws
		// the GUI at 70 percent.
		if (Screen.width < 1200)
		{
			ScreenScale = 0.8f;
		}
		if (Screen.width > 1500)
		{
			ScreenScale = 1.0f;
		}

		// GetInt returns 0 for a missing key, so a fresh install takes the first branch.
		IndexIsGenerated = PlayerPrefs.GetInt("IndexIsGenerated");
		if (IndexIsGenerated == 0)
		{
			string str_1 = System.IO.Path.GetRandomFileName();
			string str_2 = System.IO.Path.GetRandomFileName();

	    	// GetRandomFileName gives eight random characters, a dot and three more. The first
	    	// seven of each name come from the random part, so the index has 14 characters.
	    	playerIndex = str_1.Substring(0, 7) + str_2.Substring(0, 7); 
			PlayerPrefs.SetString("playerIndex", playerIndex);

			PlayerPrefs.SetInt("IndexIsGenerated", 1);

			// The new index is registered at once. StartCoroutine runs UploadLevel up to its first
			// yield, so the form is built during this call.
			StartUpload ();
		}


		else
		{
			playerIndex = PlayerPrefs.GetString("playerIndex");     
		}

       
		// ScrRecord1_Obj must carry a ScrRecord component.
		ScrRecord1 = ScrRecord1_Obj.GetComponent<ScrRecord>();

		// Missing allowances read as 0, so a new player cannot vote before finishing a ride.
		votes_left = PlayerPrefs.GetFloat ("votes_left");
		insane_left = PlayerPrefs.GetFloat ("insane_left");
		// Falls back to the field's value of 1 when no level has been stored.
		current_Player_level = PlayerPrefs.GetInt ("Player_level", current_Player_level);

		// These keys are written by the download coroutines. Before the first download the name
		// reads as empty and the numbers as 0.
		PlayerMain_name = PlayerPrefs.GetString("PlayerMain_name");
		PlayerMain_votes = PlayerPrefs.GetInt("PlayerMain_votes");
		PlayerMain_insane = PlayerPrefs.GetInt("PlayerMain_insane");
		PlayerMain_score = PlayerPrefs.GetInt("PlayerMain_score");
		PlayerMain_allvotes = PlayerPrefs.GetInt("PlayerMain_allvotes");
		PlayerMain_allinsane = PlayerPrefs.GetInt("PlayerMain_allinsane");
		SkyWalker = PlayerPrefs.GetInt("SkyWalker");
		FilmDirector = PlayerPrefs.GetInt("FilmDirector");

		// With no stored ride name, a random "name surname" pair is proposed. rideNameCheck keeps the
		// starting value so that only a name the player edits is saved.
		if (PlayerPrefs.GetString("PlayerMain_Const_Name") == string.Empty) 
		{
			string[] names = {"Bill",  "John",  "Robert",  "Henry","Crazy",  "Mad",  "Brian",  "JACK","Insane",  "MARTIN",  "Incredible",  "Awesome",  "Ultra",  "Unbelievable",  "Casimir",  "Extreme",  "Mister",  "Lord",  "Big",  "Strange"};
			string[] surnames = {"Bike", "Insane", "Arbuz", "Ride", "Freeride","Table",  "Internet",  "CyberMegaAss", "SIMPSON",  "Crazy",  "Pepper",  "Box",  "Whell",  "RICHARDSON",  "BUTLER",  "THOMAS",  "Flyer", "Superman", "Spiderman",  "Chicken"};
			rideName =  names [UnityEngine.Random.Range(0, names.Length)] +" "+ surnames [UnityEngine.Random.Range(0, surnames.Length)];
		} else 
		{
			rideName = PlayerPrefs.GetString("PlayerMain_Const_Name");
		}
        rideNameCheck = rideName;
	}
	/// <summary>
	/// Drives the GUI animations. pong1 moves between about 0.2 and 1 at one unit per second and is
	/// used as a pulsing alpha. sweep climbs from 0 to 20 in one second, then wraps, so a sweep
	/// crosses the marker rows once a second.
	/// </summary>
	void Update() 
	{

		pong1 += d_pong1 * Time.deltaTime;
		if (pong1 < 0.2f) { d_pong1 = 1.0f; }
		if (pong1 > 1) { d_pong1 = -1.0f; }

		sweep += 20* Time.deltaTime;
		if (sweep > 20) { sweep = 0f; }
	}
	
    /// <summary>
    /// Thin wrappers around StartCoroutine. Each coroutine runs at once up to its first yield, so
    /// its request is built in the calling frame.
    /// </summary>
    void StartUpload()
    {
		StartCoroutine(UploadLevel());
    }
	void StartDownload()
	{
		StartCoroutine(DownloadLevel());
	}
	void InsaneDownload()
	{
		StartCoroutine(DownloadInsane());
	}
    void StartDownloadBest()
    {
		StartCoroutine(DownloadBest());
    }

/// <summary>
/// Spends one vote on the replay chosen by vote1. UploadInsane does the same with an insane vote.
/// </summary>
public void UploadVote()
	{
		StartCoroutine(UploadVoteE());
	}
	public void UploadInsane()
	{
		StartCoroutine(UploadInsaneE());
	}

	/// <summary>
	/// Asks the server to delete new players. The reply and any error are printed to the console.
	/// </summary>
	public void Delete()
	{ 
		StartCoroutine(DeleteNewPlayers());
	}





	/// <summary>
	/// Dumps the recording only when "IsReplayDump" reads 0, which a missing key also gives. It
	/// then stores "ReplayDump" as 1 and loads scene index 1.
	/// </summary>
	public void ReplayDump()
    {
		if (PlayerPrefs.GetInt("IsReplayDump") == 0) 
		{
			ScrRecord1.Dump ();
		}

        PlayerPrefs.SetInt("ReplayDump", 1);
        Application.LoadLevel(1);
    }

	/// <summary>
	/// Posts scorex1 and playerIndex to GETreplays.php; it is the only download that sends the
	/// score. It then stores the returned stats and replays and switches to scene 1.
	/// </summary>
	IEnumerator DownloadLevel()
	{
		
		WWWForm form1 = new WWWForm();
		form1.AddField("score", scorex1);
		form1.AddField("playerIndex", playerIndex);
		form1.AddField("name", "value");
		var headers1 = form1.headers;
		byte[] rawData1 = form1.data;
		// HTTP Basic authorization: the ASCII "name:password" pair in base64 is added to the
		// form's headers. Every request in this class builds the same header.
		headers1["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
		WWW w1 = new WWW(ServerUrl + "/unity/GETreplays.php", rawData1, headers1);
	    // Yielding the WWW object suspends the coroutine until the response has fully arrived.
	    yield return w1;
		// The reply is one space-separated line. Tokens 0 to 5 are the best ride's name, votes,
		// insane votes and score, then total votes and total insane votes. From token 6 come
		// four-token groups for Player1 to Player4: replay file, name, votes, insane votes. A name
		// with a space would shift every later token; UploadLevel strips spaces from the ride name
		// it sends.
		string [] replays_path = w1.text.Split ( new Char [] {' '});

		// A non-numeric token makes Int32.Parse throw, which ends the coroutine before any file is
		// written or the scene changes.
		if (replays_path.Length > 1)
		{
            PlayerPrefs.SetString("PlayerMain_name", replays_path[0]);
			
			PlayerPrefs.SetInt("PlayerMain_votes", Int32.Parse(replays_path[1]));
			PlayerPrefs.SetInt("PlayerMain_insane", Int32.Parse(replays_path[2]));
			PlayerPrefs.SetInt("PlayerMain_score", Int32.Parse(replays_path[3]));
			PlayerPrefs.SetInt("PlayerMain_allvotes", Int32.Parse(replays_path[4]));
			PlayerPrefs.SetInt("PlayerMain_allinsane", Int32.Parse(replays_path[5]));
		}
		if (replays_path.Length > 7)
		{
			PlayerPrefs.SetString ("Player1_replay", replays_path [6]);
			PlayerPrefs.SetString("Player1_name", replays_path[7]);
			PlayerPrefs.SetInt("Player1_votes", Int32.Parse(replays_path[8]));
			PlayerPrefs.SetInt("Player1_insane", Int32.Parse(replays_path[9]));

		}
		// Player2's group sits at tokens 10 to 13. A 14-token reply fills the main stats, Player1
		// and Player2, and leaves the Player3 and Player4 keys as earlier downloads wrote them.
		if (replays_path.Length > 11)
		{
			PlayerPrefs.SetString ("Player2_replay", replays_path [10]);
			PlayerPrefs.SetString("Player2_name", replays_path[11]);
			PlayerPrefs.SetInt("Player2_votes", Int32.Parse(replays_path[12]));
			PlayerPrefs.SetInt("Player2_insane", Int32.Parse(replays_path[13]));
		}
		if (replays_path.Length > 15)
		{
			PlayerPrefs.SetString ("Player3_replay", replays_path[14]);
			PlayerPrefs.SetString("Player3_name", replays_path[15]);
			PlayerPrefs.SetInt("Player3_votes", Int32.Parse(replays_path[16]));
			PlayerPrefs.SetInt("Player3_insane", Int32.Parse(replays_path[17]));
		}
		if (replays_path.Length > 19)
		{
			PlayerPrefs.SetString ("Player4_replay", replays_path[18]);
			PlayerPrefs.SetString("Player4_name", replays_path[19]);
			PlayerPrefs.SetInt("Player4_votes", Int32.Parse(replays_path[20]));
			PlayerPrefs.SetInt("Player4_insane", Int32.Parse(replays_path[21]));
		}

		myText = "download";

		 
		// Slot i reads its replay name from token i*4+6 and saves it as Player_0(i+1).dat. For
		// example, i = 1 reads token 10 into Player_02.dat. Files are fetched one after another,
		// each waiting for the previous one.
		for (int i = 0; i <= 3; i++)
		{
			if (replays_path.Length > (i * 4) + 6 + 1) 
			{ 
				// Shows 3, 2, 1, 0 as the files are fetched. It counts files, not clock time.
				myText = "Please, wait "+(3 - i)+" seconds...";
				string download_replay_url = ServerUrl + "/replays/" + replays_path [i * 4 + 6];
				WWWForm form = new WWWForm ();
				form.AddField ("name", "value");
				var headers = form.headers;
				byte[] rawData = form.data;
				headers ["Authorization"] = "Basic " + System.Convert.ToBase64String (System.Text.Encoding.ASCII.GetBytes ("USERNAME:PASSWORD"));
				WWW hs_get = new WWW (download_replay_url, rawData, headers);
				yield return hs_get;
				byte[] levelData = hs_get.bytes;
				// An existing file is overwritten, and a slot the reply does not reach keeps its
				// old file. The Saves folder must already exist, since File.WriteAllBytes does not
				// create directories.
				string datapath = Application.dataPath + "/Saves/Player_0" + (i + 1).ToString () + ".dat";
				File.WriteAllBytes (datapath, levelData);
			} else
			{
				myText = "download canceled";
			}
				
			
		}		
		myText = "upload complete";


		myText = "Successful!";
		// The scene changes only after every write has finished, so the new scene starts with the
		// files in place.
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Same parsing and saving as DownloadLevel but posts only playerIndex to GETreplaysInsane.php.
	/// A change to the reply format has to be made in all three download coroutines.
	/// </summary>
	IEnumerator DownloadInsane()
	{ 
		WWWForm form1 = new WWWForm();
		form1.AddField("playerIndex", playerIndex);
		form1.AddField("name", "value");
		var headers1 = form1.headers;
		byte[] rawData1 = form1.data;
		headers1["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
		WWW w1 = new WWW(ServerUrl + "/unity/GETreplaysInsane.php", rawData1, headers1);
		yield return w1;
		string [] replays_path = w1.text.Split ( new Char [] {' '});

		if (replays_path.Length > 1)
		{
			PlayerPrefs.SetString("PlayerMain_name", replays_path[0]);

			PlayerPrefs.SetInt("PlayerMain_votes", Int32.Parse(replays_path[1]));
			PlayerPrefs.SetInt("PlayerMain_insane", Int32.Parse(replays_path[2]));
			PlayerPrefs.SetInt("PlayerMain_score", Int32.Parse(replays_path[3]));
			PlayerPrefs.SetInt("PlayerMain_allvotes", Int32.Parse(replays_path[4]));
			PlayerPrefs.SetInt("PlayerMain_allinsane", Int32.Parse(replays_path[5]));
		}
		if (replays_path.Length > 7)
		{
			PlayerPrefs.SetString ("Player1_replay", replays_path [6]);
			PlayerPrefs.SetString("Player1_name", replays_path[7]);
			PlayerPrefs.SetInt("Player1_votes", Int32.Parse(replays_path[8]));
			PlayerPrefs.SetInt("Player1_insane", Int32.Parse(replays_path[9]));

		}
		if (replays_path.Length > 11)
		{
			PlayerPrefs.SetString ("Player2_replay", replays_path [10]);
			PlayerPrefs.SetString("Player2_name", replays_path[11]);
			PlayerPrefs.SetInt("Player2_votes", Int32.Parse(replays_path[12]));
			PlayerPrefs.SetInt("Player2_insane", Int32.Parse(replays_path[13]));
		}
		if (replays_path.Length > 15)
		{
			PlayerPrefs.SetString ("Player3_replay", replays_path[14]);
			PlayerPrefs.SetString("Player3_name", replays_path[15]);
			PlayerPrefs.SetInt("Player3_votes", Int32.Parse(replays_path[16]));
			PlayerPrefs.SetInt("Player3_insane", Int32.Parse(replays_path[17]));
		}
		if (replays_path.Length > 19)
		{
			PlayerPrefs.SetString ("Player4_replay", replays_path[18]);
			PlayerPrefs.SetString("Player4_name", replays_path[19]);
			PlayerPrefs.SetInt("Player4_votes", Int32.Parse(replays_path[20]));
			PlayerPrefs.SetInt("Player4_insane", Int32.Parse(replays_path[21]));
		}


		myText = "download";
		for (int i = 0; i <= 3; i++) {
			if (replays_path.Length > (i * 4) + 6 + 1) { 
				myText = "Please, wait "+(3 - i)+" seconds...";

				string download_replay_url = ServerUrl + "/replays/" + replays_path [i * 4 + 6];

				WWWForm form = new WWWForm ();
				form.AddField ("name", "value");
				var headers = form.headers;
				byte[] rawData = form.data;
				headers ["Authorization"] = "Basic " + System.Convert.ToBase64String (System.Text.Encoding.ASCII.GetBytes ("USERNAME:PASSWORD"));
				WWW hs_get = new WWW (download_replay_url, rawData, headers);
				yield return hs_get;
				byte[] levelData = hs_get.bytes;
				string datapath = Application.dataPath + "/Saves/Player_0" + (i + 1).ToString () + ".dat";
				File.WriteAllBytes (datapath, levelData);
			} else {
				myText = "download canceled";
			}
		} 	 

		myText = "Successful!";
		Application.LoadLevel(1);
	}

    /// <summary>
    /// Same flow as DownloadInsane, against GETreplaysBest.php.
    /// </summary>
    IEnumerator DownloadBest()
    {
        WWWForm form1 = new WWWForm();
        form1.AddField("playerIndex", playerIndex);
        form1.AddField("name", "value");
        var headers1 = form1.headers;
        byte[] rawData1 = form1.data;
        headers1["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
        WWW w1 = new WWW(ServerUrl + "/unity/GETreplaysBest.php", rawData1, headers1);
        yield return w1;
        string[] replays_path = w1.text.Split(new Char[] { ' ' });

		if (replays_path.Length > 1)
		{
			
            PlayerPrefs.SetString("PlayerMain_name", replays_path[0]);

			PlayerPrefs.SetInt("PlayerMain_votes", Int32.Parse(replays_path[1]));
			PlayerPrefs.SetInt("PlayerMain_insane", Int32.Parse(replays_path[2]));
			PlayerPrefs.SetInt("PlayerMain_score", Int32.Parse(replays_path[3]));
			PlayerPrefs.SetInt("PlayerMain_allvotes", Int32.Parse(replays_path[4]));
			PlayerPrefs.SetInt("PlayerMain_allinsane", Int32.Parse(replays_path[5]));
		}
		if (replays_path.Length > 7)
		{
			PlayerPrefs.SetString ("Player1_replay", replays_path [6]);
			PlayerPrefs.SetString("Player1_name", replays_path[7]);
			PlayerPrefs.SetInt("Player1_votes", Int32.Parse(replays_path[8]));
			PlayerPrefs.SetInt("Player1_insane", Int32.Parse(replays_path[9]));

		}
		if (replays_path.Length > 11)
		{
			PlayerPrefs.SetString ("Player2_replay", replays_path [10]);
			PlayerPrefs.SetString("Player2_name", replays_path[11]);
			PlayerPrefs.SetInt("Player2_votes", Int32.Parse(replays_path[12]));
			PlayerPrefs.SetInt("Player2_insane", Int32.Parse(replays_path[13]));
		}
		if (replays_path.Length > 15)
		{
			PlayerPrefs.SetString ("Player3_replay", replays_path[14]);
			PlayerPrefs.SetString("Player3_name", replays_path[15]);
			PlayerPrefs.SetInt("Player3_votes", Int32.Parse(replays_path[16]));
			PlayerPrefs.SetInt("Player3_insane", Int32.Parse(replays_path[17]));
		}
		if (replays_path.Length > 19)
		{
			PlayerPrefs.SetString ("Player4_replay", replays_path[18]);
			PlayerPrefs.SetString("Player4_name", replays_path[19]);
			PlayerPrefs.SetInt("Player4_votes", Int32.Parse(replays_path[20]));
			PlayerPrefs.SetInt("Player4_insane", Int32.Parse(replays_path[21]));
		}

		myText = "download";
		for (int i = 0; i <= 3; i++) {
			if (replays_path.Length > (i * 4) + 6 + 1) {
				myText = "Please, wait "+(3 - i)+" seconds...";
				string download_replay_url = ServerUrl + "/replays/" + replays_path [i * 4 + 6];

				WWWForm form = new WWWForm ();
				form.AddField ("name", "value");
				var headers = form.headers;
				byte[] rawData = form.data;
				headers ["Authorization"] = "Basic " + System.Convert.ToBase64String (System.Text.Encoding.ASCII.GetBytes ("USERNAME:PASSWORD"));
				WWW hs_get = new WWW (download_replay_url, rawData, headers);
				yield return hs_get;
				byte[] levelData = hs_get.bytes;
				string datapath = Application.dataPath + "/Saves/Player_0" + (i + 1).ToString () + ".dat";
				File.WriteAllBytes (datapath, levelData);
			} else {
				myText = "download canceled";
			}


		}		
		myText = "upload complete";


		myText = "Successful!";
		Application.LoadLevel(1);
    }




	/// <summary>
	/// Sends the saved ride with the score, the space-free ride name and the player index to
	/// upload2.php.
	/// </summary>
	IEnumerator UploadLevel()
	{
		
		string datapath = Application.dataPath + "/Saves/SavedData.dat"; 
		// The first start registers the player before any ride is saved: an empty ride is sent then.
		byte[] levelData = File.Exists(datapath) ? File.ReadAllBytes(datapath) : new byte[0];
		
		// A fresh 14-character name for every upload, built the same way as the player index.
		string fileName = System.IO.Path.GetRandomFileName();
		string fileName_add = System.IO.Path.GetRandomFileName();
		fileName = fileName.Substring(0, 7) + fileName_add.Substring(0, 7); 

		WWWForm form = new WWWForm();
		form.AddField("action", "level upload");
		form.AddField("file", "file");
		// The raw time-based scorex1 is sent, not the squared display score.
		form.AddField("score", scorex1);
		form.AddField("replayName", fileName);

		// Splitting on spaces and joining the pieces again removes every space from the ride name
		// before it is sent. "Crazy Bike" becomes "CrazyBike", and rideName itself is left changed.
		String[] names = rideName.Split (new Char [] {' '});
		rideName = string.Empty;
		for (int i = 0; i < names.Length; i++) 
		{
			if (names[i] != " ")
			{
				rideName += names[i];
			}
		}

		form.AddField("playerName", rideName);
		form.AddField("playerIndex", playerIndex);
		// The ride goes as a binary part named "file" with the random file name and type text/xml,
		// next to the plain "file" field added above.
		form.AddBinaryData("file", levelData, fileName, "text/xml");


		form.AddField("name", "value");
        var headers = form.headers;
        byte[] rawData = form.data;
        headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
        WWW w = new WWW(ServerUrl + "/unity/upload2.php", rawData, headers);
        yield return w;
		// Set once the request ends, whatever its outcome; w.error is not checked here.
		myText = "upload complete";
	}

    /// <summary>
    /// The allowance is decreased and saved before the request is sent, so it is spent even if the
    /// request fails.
    /// </summary>
    IEnumerator UploadVoteE()
    {
        if (votes_left > 0)
        {
		votes_left--;
            PlayerPrefs.SetFloat("votes_left", votes_left);
			WWWForm form = new WWWForm();
            form.AddField("action", "vote upload");
            form.AddField("file", "file");
            form.AddField("replayName", PlayerPrefs.GetString("Player"+vote1.ToString()+"_replay"));
            form.AddField("name", "value");
            var headers = form.headers;
            byte[] rawData = form.data;
            headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
            WWW w = new WWW(ServerUrl + "/unity/uploadvote.php", rawData, headers);
            yield return w;
        }
    }

	/// <summary>
	/// Fractional allowances still allow a send: 0.5 passes the check and leaves -0.5, and then
	/// nothing more can be sent until finishes raise it above 0.
	/// </summary>
	IEnumerator UploadInsaneE()
	{
		if (insane_left > 0)
		{
			insane_left--;
			PlayerPrefs.SetFloat("insane_left", insane_left);
			WWWForm form = new WWWForm();
			form.AddField("action", "insane upload");
			form.AddField("file", "file");
			form.AddField("replayName", PlayerPrefs.GetString("Player"+vote1.ToString()+"_replay"));
			form.AddField("name", "value");
			var headers = form.headers;
			byte[] rawData = form.data;
			headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
			WWW w = new WWW(ServerUrl + "/unity/uploadinsane.php", rawData, headers);
			yield return w;
		}
	}

	/// <summary>
	/// Sends no player index, only the action and the authorization header.
	/// </summary>
	IEnumerator DeleteNewPlayers()
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "delete new players");
		form.AddField("file", "file");
		form.AddField("name", "value");
		var headers = form.headers;
		byte[] rawData = form.data;
		headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
		WWW w = new WWW(ServerUrl + "/unity/delete_newplayers.php", rawData, headers);
		yield return w;
		print(w.text);
		print(w.error);
	}
	
	

	
	





	/// <summary>
	/// Unity calls OnGUI several times per frame, for layout and for repaint. That is why the
	/// scoring block below is latched by DisplayHiscores_show.
	/// </summary>
	void OnGUI() { 
        
		// Every following Rect, including the Screen.height-based ones, is multiplied by
		// ScreenScale. At 0.8, an x of 650 lands at pixel 520.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ScreenScale, ScreenScale, 1.0f));

        // Scores once per finish, when finishtrig is 1, and never while the stored "spownpos"
        // equals 100.
        if (finishtrig == 1 && !DisplayHiscores && !DisplayHiscores_show && PlayerPrefs.GetInt("spownpos") != 100)
        {

          

          scorex1 = 0;
            if (nofinish == 0)
            {
				// For example, 100 seconds gives 1e10 / 1e6 = 10000. Each finish also adds one
				// vote and half an insane vote.
				scorex1 =  Mathf.RoundToInt(10000000000.0f / (timer1 * timer1 * timer1));
				PublishRide = "PUBLISH MY RIDE";
				PublishTooltip = "You can store 4 rides. If publish more, new publish will override previous, but you votes will remain";

				votes_left++;
				insane_left = insane_left + 0.5f;
                PlayerPrefs.SetFloat("votes_left", votes_left);
				PlayerPrefs.SetFloat("insane_left", insane_left);
            }


			// 10000 points gives 11000 / 1500 = 7.33. From level 1 that grants 6.33 * 4 = 25.33
			// votes and 6.33 insane votes, and the level becomes 7. A crash scores 0, which gives
			// 0.67 and never levels up.
			float Player_Level = (scorex1 + 1000) / 1500f;
				if (Player_Level > current_Player_level)
				{
					votes_left = votes_left + ((Player_Level - current_Player_level)*4);
					insane_left = insane_left + ((Player_Level - current_Player_level)*1);
					// The grants use the unclamped value, while the stored level is clamped to 1
					// to 20 and truncated.
					current_Player_level = (int)Mathf.Clamp (Player_Level, 1, 20);
					SetMaxvelocityAndAchivments();
					PlayerPrefs.SetInt ("Player_level", current_Player_level);
					PlayerPrefs.SetFloat ("votes_left", votes_left);
					PlayerPrefs.SetFloat ("insane_left", insane_left);
				}
				// Computed in long, because scorex1 squared can exceed the int range. For example,
				// 10000 becomes 10000 * 10000 / 10000 = 10000.
				scorex2 = Math.Max(100L, Math.Min((long)scorex1 * scorex1 / 10000, 150000000L)).ToString();
				// Groups the digits from the right with double spaces: "10000" becomes "10  000"
				// and "1234567" becomes "1  234  567". The clamp keeps the length between 3 and 9,
				// so only three-digit scores reach the else branch unchanged.
				if (scorex2.Length == 6)
				{
					scorex3 = scorex2.Substring(0, 3) + "  " + scorex2.Substring(3, 3);
				} else if (scorex2.Length == 5)
				{
					scorex3 = scorex2.Substring(0, 2) + "  " + scorex2.Substring(2, 3);
				} else if (scorex2.Length == 4)
				{
					scorex3 = scorex2.Substring(0, 1) + "  " + scorex2.Substring(1, 3);
				} else if (scorex2.Length == 7)
				{
					scorex3 = scorex2.Substring(0, 1) + "  " + scorex2.Substring(1, 3) + "  " + scorex2.Substring(4, 3);
				} else if (scorex2.Length == 8)
				{
					scorex3 = scorex2.Substring(0, 2) + "  " + scorex2.Substring(2, 3) + "  " + scorex2.Substring(5, 3);
				} else if (scorex2.Length == 9)
				{
					scorex3 = scorex2.Substring(0, 3) + "  " + scorex2.Substring(3, 3) + "  " + scorex2.Substring(6, 3);
				} else
				{
					scorex3 = scorex2;
				}

				if (nofinish == 1)
				{
					scorex3 = "no finish";
					PublishRide = "PUBLISH RIDE as INSANE";
					PublishTooltip = "Please, dont publish simple crashes. If publish more 4 rides, new publish will override previous.";
				}
				// Latches the scoring for this finish. Closing the panel does not clear it, so the
				// same finish is never scored twice.
				DisplayHiscores_show = true;
        }
        // Opens the panel once per request. The latch keeps the close button working while
        // DisplayHiscoresExt stays true.
        if (DisplayHiscoresExt && !DisplayHiscoresExtOn)
        {
            DisplayHiscoresExtOn = true;
            DisplayHiscores = true;
        }
		if (DisplayHiscores)
		{
			GUI.Box(new Rect(645,28,408,550),string.Empty, GUIStyle4);
			if (nofinish == 1){
				GUILayout.BeginArea (new Rect (650, Screen.height * 0.052f, 200, 200));
				GUI.Box(new Rect(0,0,200,100),string.Empty );
				GUI.color = Color.red;
				GUILayout.Label (scorex3, GUI.skin.box); 
				GUI.color = Color.white;
				GUILayout.EndArea ();
			}
			if (nofinish == 0){



				GUILayout.BeginArea (new Rect (650, Screen.height * 0.052f, 200, 200));
				GUI.Box(new Rect(0,0,200,100),string.Empty );
				GUILayout.Label ("FINISH: race time "+timer1.ToString("F")+"sec", GUI.skin.box); 
				GUI.color = Color.green;
				GUILayout.Label ("SCORE: " + scorex3, GUI.skin.box); 
				GUI.color = Color.white;
				GUILayout.EndArea ();



			}
                        if (PRbuttonShow == true)
                        {
							GUI.Label(new Rect(650, 180, 250, 30), "Enter Ride name");
							// The ride name is limited to 46 characters.
							rideName = GUI.TextField(new Rect(650, 200, 250, 30), rideName, 46);
							// The button is drawn and its click handled before the name is
							// checked, so a click with an empty name does nothing and the button
							// stays.
							if (GUI.Button(new Rect(650, 240, 200, 50), new GUIContent(PublishRide, PublishTooltip), GUIStyle6) && rideName != string.Empty)
							{
                                PRbuttonShow = false;
                                if (rideNameCheck != rideName)
                                {
                                    PlayerPrefs.SetString("PlayerMain_Const_Name", rideName);
                                }

								// Dump runs before StartUpload. UploadLevel reads SavedData.dat
								// during the StartUpload call itself, so this order decides which
								// ride is sent.
								ScrRecord1.Dump ();
							myText = "Please, wait...";
		                    	StartUpload();
							}
                        }

			GUI.color = Color.green;
			GUI.depth = 1;
			GUI.Box(new Rect(650,145,250,30), string.Empty, GUIStyle5);
			// The bar's width is level * 250 / 20 in integer maths; level 7 fills 87 of the 250
			// units.
			GUI.Button(new Rect(650,145, Mathf.Clamp(current_Player_level, 1, 20) * 250 / 20,30), string.Empty, GUIStyle4);
			GUI.Label(new Rect(650,150,250,30), "                   level " +Mathf.Clamp(current_Player_level, 1, 20));
			GUI.color = Color.white;
			GUI.Label(new Rect(10,385,100,40),myText);

			if (SkyWalker == 1){ 
				GUI.Box(new Rect(650, 480, 200, 30), new GUIContent("Skywalker", "press shift to superman run!"), GUIStyle4);
			}
			if (FilmDirector == 1){ 
				GUI.Box(new Rect(650, 510, 200, 30), new GUIContent("Film Director", "You can move cameras in walk mode. Simply drag them with the mouse."),  GUIStyle4);
			}
			// Bike labels by level: 5 to 6 beginner, 7 to 10 improved, 11 to 12 advanced, 13 to 14
			// extreme, 15 and up ultra. Levels up to 4 show none. All of them share one rectangle.
			if (6 >= current_Player_level && current_Player_level > 4){ 
				GUI.Box(new Rect(850, 480, 200, 30), new GUIContent("beginner bike", "Enjoy of beginner bike)"),  GUIStyle4);
			}
			if (10 >= current_Player_level && current_Player_level > 6){ 
				GUI.Box(new Rect(850, 480, 200, 30), new GUIContent("improved bike", "Medium velocity"), GUIStyle4);
			}
			if (12 >= current_Player_level && current_Player_level > 10){ 
				GUI.Box(new Rect(850, 480, 200, 30), new GUIContent("advanced bike", "High movement"), GUIStyle4);
			}
			if (14 >= current_Player_level && current_Player_level > 12){ 
				GUI.Box(new Rect(850, 480, 200, 30), new GUIContent("extreme bike", "Extreme movement! Be careful!"), GUIStyle4);
			}
			if (current_Player_level > 14){ 
				GUI.Box(new Rect(850, 480, 200, 30), new GUIContent("ultra bike", "Ultra movement! Be careful!"), GUIStyle4);
			}


			GUI.Box(new Rect(650,350,400,40), "Your achievements:", GUIStyle4);
			
			GUI.Box(new Rect(650,390,200,20), "Total Votes:"+PlayerMain_allvotes.ToString(), GUIStyle5);
			GUI.Box(new Rect(850,390,200,20), "Total Insane:"+PlayerMain_allinsane.ToString(), GUIStyle5);

			GUI.Box(new Rect(650,410,400,20), "BEST ride: ", GUIStyle4);
			GUI.Box(new Rect(650,430,400,25), PlayerMain_name, GUIStyle5);
			GUI.Box(new Rect(650,455,200,20), "Votes:"+PlayerMain_votes.ToString(), GUIStyle5);
			GUI.Box(new Rect(850,455,200,20), "Insane:"+PlayerMain_insane.ToString(), GUIStyle5);



			GUILayout.BeginArea (new Rect (650, 385, 700, 400));
			GUILayout.BeginHorizontal();

			// One icon per fourth root of the total votes, rounded: 81 votes give 3 icons. The cap
			// of 20 is reached at 160000 votes.
			int Playertotalvotes = Mathf.RoundToInt(Mathf.Clamp(Mathf.Sqrt(Mathf.Sqrt(PlayerMain_allvotes)), 0, 20));

			for (int i = 0; i < Playertotalvotes; i++)
			{
				// The last icon pulses with pong1 and the rest are dimmed to 0.4 alpha. The sweep
				// sweep then lights one icon fully. The colour is reset after each box so later
				// GUI is not tinted.
				if (i == Playertotalvotes - 1)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, pong1); 
				} else
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
				}

				if (Mathf.RoundToInt(sweep) == i)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}

				GUILayout.Box(new GUIContent(string.Empty, "Votes: " + PlayerMain_allvotes),GUIStyle1, GUILayout.Width(12), GUILayout.Height(12));
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f); 
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();


	
			GUILayout.BeginArea (new Rect (850, 385, 200, 20));
			GUILayout.BeginHorizontal();

			// The insane row doubles the fourth root, so 16 insane votes give 4 icons and 10000
			// reach the cap of 20.
			int Playertotalinsane = Mathf.RoundToInt(Mathf.Clamp(Mathf.Sqrt(Mathf.Sqrt(PlayerMain_allinsane)) * 2, 0, 20));

			for (int i = 0; i < Playertotalinsane; i++)
			{
				if (i == Playertotalinsane - 1)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, pong1);
				} else
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
				}

				if (Mathf.RoundToInt(sweep) == i)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}

				GUILayout.Box(new GUIContent(string.Empty, "Insane rate: " + PlayerMain_allinsane), GUIStyle3, GUILayout.Width(12), GUILayout.Height(12));
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f); 
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();

			// Draws the same two rows a second time, beside the best-ride stats at y 450, with
			// counts computed the same way.
			GUILayout.BeginArea(new Rect(650, 450, 700, 400));
			GUILayout.BeginHorizontal();

			int Playertotalvotes2 = Mathf.RoundToInt(Mathf.Clamp(Mathf.Sqrt(Mathf.Sqrt(PlayerMain_allvotes)), 0, 20));

			for (int i = 0; i < Playertotalvotes2; i++)
			{
				if (i == Playertotalvotes2 - 1)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, pong1);
				} else
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
				}

				if (Mathf.RoundToInt(sweep) == i)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}

				GUILayout.Box(new GUIContent(string.Empty, "Votes: " + PlayerMain_allvotes), GUIStyle1, GUILayout.Width(12), GUILayout.Height(12));
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f); 
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();



			GUILayout.BeginArea(new Rect(850, 450, 200, 20));
			GUILayout.BeginHorizontal();

			int Playertotalinsane2 = Mathf.RoundToInt(Mathf.Clamp(Mathf.Sqrt(Mathf.Sqrt(PlayerMain_allinsane)) * 2, 0, 20));

			for (int i = 0; i < Playertotalinsane2; i++)
			{
				if (i == Playertotalinsane2 - 1)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, pong1);
				} else
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
				}

				if (Mathf.RoundToInt(sweep) == i)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}

				GUILayout.Box(new GUIContent(string.Empty, "Insane rate: " + PlayerMain_allinsane), GUIStyle3, GUILayout.Width(12), GUILayout.Height(12));
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f); 
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();


			// Each find button works once. INSANE players needs a level above 5 and Find BEST a
			// level above 11. Every download ends by loading scene 1.
			if (FNPbuttonShow == true)
			{
				if (GUI.Button(new Rect(650, 300, 150, 50), new GUIContent("Find players!", "Find new players with Level like your"), GUIStyle6))
				{
					FNPbuttonShow = false;
					StartDownload();
				}
			}

			if (current_Player_level > 5)
			{
				if (FIPbuttonShow == true)
				{
					if (GUI.Button(new Rect(800, 300, 150, 50), new GUIContent("INSANE Players", "Find random Insane players"), GUIStyle6))
					{
						FIPbuttonShow = false;
						InsaneDownload();
					}
				}
			}

			if (current_Player_level > 11)
			{
				if (FBPbuttonShow == true)
				{
					if (GUI.Button(new Rect(850, 240, 100, 50), new GUIContent("Find BEST!", "Find BEST players!"), GUIStyle6))
					{
						FBPbuttonShow = false;
						StartDownloadBest();
					}
				}
			}
			
            // Only hides the panel. Scoring state and button flags stay as they are.
            if (GUI.Button(new Rect(870, 40, 75, 20), new GUIContent("close", "hide hiscores menu")))
            {
                DisplayHiscores = false;
            }
		}

        // Shown at level 1 whether or not the panel is open.
        if (current_Player_level < 2)
        {
			GUI.Box(new Rect(10, Screen.height - 85, 850, 40), "NOTE: You have Level 1 and you move very slow. Finish your first ride to improve max bike speed. Each LevelUp increase max speed.", GUIStyle5);
        }

        // GUI.tooltip holds the tooltip of the control under the mouse. It is drawn last, at the
        // same spot as the status text.
        GUI.Label(new Rect(10, 385, 400, 80), GUI.tooltip);
	}
	/// <summary>
	/// Later checks override earlier ones, so the highest passed threshold decides the speed: level
	/// 1 gives 0.75, 3 and 4 give 0.8, 7 gives 1.1, 13 and 14 give 1.5, and 20 gives 1.7. Film
	/// Director unlocks above level 4 and Skywalker above 8. Both are stored, and nothing here
	/// clears them.
	/// </summary>
	public void SetMaxvelocityAndAchivments()
	{
		if (current_Player_level == 0)
		{
			maxvelocity = 0.7f;
		}
		if (current_Player_level > 0)
		{
			maxvelocity = 0.75f;
		}
		if (current_Player_level > 1)
		{
			maxvelocity = 0.8f;
		}
		if (current_Player_level > 4)
		{
			maxvelocity = 0.9f;
		}
		if (current_Player_level > 5)
		{
			maxvelocity = 0.95f;
		}
		if (current_Player_level > 6)
		{
			maxvelocity = 1.1f;
		}
		if (current_Player_level > 7)
		{
			maxvelocity = 1.15f;
		}
		if (current_Player_level > 8)
		{
			maxvelocity = 1.18f;
		}
		if (current_Player_level > 9)
		{
			maxvelocity = 1.2f;
		}
		if (current_Player_level > 10)
		{
			maxvelocity = 1.25f;
		}
		if (current_Player_level > 11)
		{
			maxvelocity = 1.3f;
		}
		if (current_Player_level > 12)
		{
			maxvelocity = 1.5f;
		}
		if (current_Player_level > 14)
		{
			maxvelocity = 1.55f;
		}
		if (current_Player_level > 17)
		{
			maxvelocity = 1.57f;
		}
		if (current_Player_level > 18)
		{
			maxvelocity = 1.62f;
		}
		if (current_Player_level > 19)
		{
			maxvelocity = 1.7f;
		}

		PlayerPrefs.SetFloat("maxvelocity", maxvelocity);


		if (current_Player_level > 4)
		{
			PlayerPrefs.SetInt("FilmDirector", 1);
			FilmDirector = 1;
		}
		if (current_Player_level > 8)
		{
			PlayerPrefs.SetInt("SkyWalker", 1);
			SkyWalker = 1;
		}
	}
}
