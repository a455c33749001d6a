/*
 * Drives the in-world track menu. On Awake it reads config.xml from the game data folder and may
 * hide the menu. On Start it registers play and pause with GeneralManager, adds a TrackSelector
 * and selects the track id saved in PlayerPrefs. Selecting a track moves the menu root and camera
 * target to that track, then starts the TrackSelector coroutine that swaps terrain and respawns
 * the bike. play hides the menu and resets the bike and recorder, and pause shows the menu again.
 * Track groups scroll in a loop, showing one group at a time.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
	private const string CONFIG_XML_FILENAME = "config.xml";
	// The spawn that Interface reads: a track's spawn point is the track's id.
	private const string LAST_SELECTED_TRACK_ID = "spownpos";

	public GameObject mRootMenuObject;

	public GameObject mMenuGameObject;
	public GameObject mTrackSelectionGameObject;
	public GameObject mSpawnPointsGameObject;
	public GameObject mHighlights;
	public GameObject mCursor;
    public CameraMotor mCameraMotor;
	
    private MenuOptions mOptions;
	private TrackSelector mTrackSelector;
	/// <summary>
	/// Id of the track last chosen in the menu; play writes it to PlayerPrefs.
	/// </summary>
	private int mLastSelectedTrackId;


    public List<GameObject> mTrackGroups;

    /// <summary>
    /// Index into mTrackGroups of the one visible group; it starts at 0.
    /// </summary>
    private int mActiveTrackGroup;

	/**
	 * Called by unity when initializing object.
	 **/
	void Awake ()
	{
		readMenuConfig();
	}
	
	/**
	 * Called by unity when GameObject is initialized.
	 **/
	void Start ()
	{
		init ();
	}

	/**
	 * Hides the menu and starts riding on the last selected track.
	 **/
	public void play ()
	{
		mMenuGameObject.SetActive (false);
		mCursor.SetActive (false);
		saveLastSelectedTrackId (mLastSelectedTrackId);
		PlayerManager.getInstance ().respawnBike ();
		// Needs an active object named BikeRecorderController carrying ScrRecord, or these lines
		// fail.
		GameObject bikeRecorderGameObject = GameObject.Find ("BikeRecorderController");
		ScrRecord bikeRecorder = bikeRecorderGameObject.GetComponent<ScrRecord> ();
		bikeRecorder.setDefault ();
	}

	/**
	 * Shows the menu again.
	 **/
	public void pause ()
	{
		mMenuGameObject.SetActive (true);
		mCursor.SetActive (true);
	}

	private void init ()
	{
		GeneralManager.registerPlayLevelDelegate (play);
		GeneralManager.registerPauseGameDelegate (pause);
		mTrackSelector = gameObject.AddComponent<TrackSelector> ();
		// The last-selected id is read from PlayerPrefs here and again below; both reads give the
		// same value.
		mTrackSelector.init (mTrackSelectionGameObject, mSpawnPointsGameObject, mHighlights, loadLastSelectedTrack ());
		mOptions = new MenuOptions ();
		trackSelected (loadLastSelectedTrack ());
	}

	public void selectLastTrack ()
	{
		trackSelected (loadLastSelectedTrack ());
	}

	public void trackSelected (int trackId)
	{
		mLastSelectedTrackId = trackId;
		// The menu moves before the coroutine starts, so replaceMenu still sees the old track as
		// current when it computes its fallback offset.
		replaceMenu (trackId);
		// Run as a coroutine because setSelectedTrack waits a frame before turning off the old
		// terrain.
		StartCoroutine (mTrackSelector.setSelectedTrack (trackId));
	}

	private void saveLastSelectedTrackId (int trackSelectedId)
	{
		mLastSelectedTrackId = trackSelectedId;
		PlayerPrefs.SetInt (LAST_SELECTED_TRACK_ID, trackSelectedId);
	}

	public int loadLastSelectedTrack ()
	{
		// PlayerPrefs returns 0 when the key was never saved, so the first run starts on track 0; a
		// custom spawn (100) is no track, and the menu then starts on track 0 too.
		mLastSelectedTrackId = PlayerPrefs.GetInt (LAST_SELECTED_TRACK_ID);
		if (mLastSelectedTrackId == 100)
			mLastSelectedTrackId = 0;
		return mLastSelectedTrackId;
	}

	/**
	 * Moves the menu (and the menu camera target) to the given track.
	 **/
	public void replaceMenu (int trackId)
	{
		Transform menuTransform = mTrackSelector.getSpawnMenuTransform (trackId);
		if (menuTransform != null) {
			mRootMenuObject.transform.position = menuTransform.position;
			mRootMenuObject.transform.rotation = menuTransform.rotation;
		} else {
			// Without a MenuPosition child, the menu shifts by the gap between the two spawn
			// points; for example, a current spawn at (0,0,0) and a new one at (10,0,5) move the
			// menu by (10,0,5).
			mRootMenuObject.transform.position = mRootMenuObject.transform.position + (mTrackSelector.getSpawnPointPos (trackId) - mTrackSelector.getCurrentSpawnPointPos ());
		}

		Transform cameraTransform = mTrackSelector.getCameraMenuTransform (trackId);
		if (cameraTransform != null) {
			// Without a MenuHelperCamera child, the camera keeps its previous target.
			mCameraMotor.TargetTransform = cameraTransform;
		}
	}

	public void OnDestroy ()
	{
		// The delegates are static and outlive this component, so removing the handlers keeps
		// later play or pause events from reaching a destroyed menu.
		GeneralManager.unRegisterPlayLevelDelegate (play);
		GeneralManager.unregisterPauseGameDelegate (pause);
	}

	public void addTrackGroup (GameObject trackGroup)
	{
		mTrackGroups.Add (trackGroup);
	}

	public void scrollTracksDown ()
	{
		// Needs at least one group, since indexing an empty list throws.
		mTrackGroups [mActiveTrackGroup].SetActive (false);
		// Wraps around: with 3 groups, index 2 goes to 0.
		if (mActiveTrackGroup == mTrackGroups.Count - 1) {
			mActiveTrackGroup = 0;
		} else {
			mActiveTrackGroup++;
		}
		mTrackGroups [mActiveTrackGroup].SetActive (true);
	}

	public void scrollTracksUp ()
	{
		mTrackGroups [mActiveTrackGroup].SetActive (false);
		// Wraps the other way: with 3 groups, index 0 goes to 2.
		if (mActiveTrackGroup == 0) {
			mActiveTrackGroup = mTrackGroups.Count - 1;
		} else {
			mActiveTrackGroup--;
		}
		mTrackGroups [mActiveTrackGroup].SetActive (true);
	}

	private void readMenuConfig ()
	{
		Debug.Log ("readMenuConfig, data path: " + Application.dataPath);
		try {
			using XmlReader xmlReader = XmlReader.Create (Application.dataPath + "/" + CONFIG_XML_FILENAME);
			XmlDocument xmlDocument = new XmlDocument ();
			xmlDocument.Load (xmlReader);
			XmlNodeList menuNode = xmlDocument.GetElementsByTagName ("ShowMenu");

			// Only a single ShowMenu element is read; with none or with several, the menu stays
			// shown.
			if (menuNode.Count == 1) {
				// The comparison is case-sensitive, so only "No" hides the menu; a missing value
				// attribute throws and is caught below.
				if (menuNode.Item(0).Attributes["value"].Value == "No") {
					Debug.Log ("Found ShowMenu node is off");
					// Because this runs from Awake, Unity does not call Start while the object is
					// inactive, so init waits until the object is active again.
					hideMenu ();
				}
			} else {
				Debug.Log ("Found ShowMenu node is on");
			}
		
			xmlReader.Close ();
		} catch (Exception ex) {
			Debug.Log (ex.StackTrace);
		}
	}

	private void hideMenu ()
	{
		gameObject.SetActive (false);
	}
}
