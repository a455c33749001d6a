using UnityEngine;

/// <summary>
/// Track slection button.
/// </summary>
public class TrackSlectionButton : ButtonAction {
	
	public int trackToRun;

	public GameObject mMenuGameObject;

	/// <summary>
	/// Ons the hover.
	/// </summary>
	public override void onHover() {
		// Hovering selects the track; clicking then plays the selected level.
		MenuManager manager = mMenuGameObject.GetComponent<MenuManager>();
		manager.trackSelected (trackToRun);
	}
	/// <summary>
	/// Run this instance.
	/// </summary>
	public override void Run () {
		
		GeneralManager.getInstance().playLevel();
	}
}
