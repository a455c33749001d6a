/*
 * Asks the MenuManager on mMenuGameObject to scroll the track list up.
 */
using UnityEngine;

public class ScrollUpButtonAction : ButtonAction {
	
	public GameObject mMenuGameObject;

	public override void Run () {
	
		MenuManager manager = mMenuGameObject.GetComponent<MenuManager>();
		manager.scrollTracksUp();
	}
}
