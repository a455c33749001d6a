using UnityEngine;

/// <summary>
/// Tracks mouse monitor script.
/// This will monitor moving over thrigers and call funcions from MenuManager.
/// </summary>
public class TracksMouseMonitor : MonoBehaviour
{
	public GameObject mMenuGameObject;
	private MenuManager mMenuManager;
	
	public void Start(){
		mMenuManager = mMenuGameObject.GetComponent<MenuManager> ();
	}	

	void OnTriggerExit (Collider other)
	{
		// Leaving a track trigger reverts to the track saved from PlayerPrefs at the last play,
		// not the one just hovered.
		if (other.tag == "Cursor")
		{
            mMenuManager.selectLastTrack();
		}		
	}	
}
